/*
 * Tests the fluon engine and the helpers it colours with. One test runs a full generation that
 * shows and saves an image; another recolours stored reduced values. Others check the choice of
 * colour reducer by range, frequency with and without mirroring, and the default bounds for images
 * and animations. The rest check that the kaleidoscope agrees with gradient marks, the frame
 * storage layout, and antialiasing. Engine builds an 8-pixel-wide engine with the optional outputs
 * off, and most tests call the reducer helpers or frame types directly without starting it.
 * Configurations are passed through Fake.Context.
 */
using System.Drawing;
using ColorManagement.ColorModels;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Processing;

namespace Lanralor.Tests;

public class EngineTests
{
    /// <summary>
    /// The host defaults to a fresh NoEngineHost. A test passes its own host when it needs to wait
    /// on completion or read the result.
    /// </summary>
    private static FluonEngine Engine(FluonContext fluonContext, NoEngineHost? host = null, string fluonConfigurationFilePath = "", string genartAutoSaveFolder = "") => new FluonEngine(host ?? new NoEngineHost(), fluonContext, 8, new List<int>(), new List<int>(), 0, 0, 0, 0, new List<int>(), false, false, false, false, false, false,
        new Processing.ImageProcessing.SignatureWriterConfiguration(), fluonConfigurationFilePath, genartAutoSaveFolder, "", "", false, "", "", "", "", false, false, "", "", "", "", "", "", "", new ProcessingProgress(null), new FluonGenerationLog(), null);

    [Fact]
    public void GeneratedImageIsShownAndSavedWithItsDuplicate()
    {
        var fc = new FluonConfiguration { StratumWidth = 2.0 };
        var autoSaveFolder = Fake.TempFolder();
        var host = new NoEngineHost();
        // Giving a configuration file name and an auto-save folder makes the engine save its
        // output, and the saved names are derived from Wave.flc.
        using var engine = Engine(Fake.Context(fc), host, "Wave.flc", autoSaveFolder);

        engine.StartFluonGeneration();

        // StartFluonGeneration does not block until the work ends, so the test waits up to 30
        // seconds on the host's Completed handle before reading the result.
        Assert.True(host.Completed.WaitOne(30000));
        Assert.Null(host.Exception);
        using var image = (Bitmap)host.FluonResult!.ImageToDisplay!;
        // The stratum runs from -1 to 1 across the 8 columns: computed bounds make the left
        // column black and the right one white. The height follows the default 0.5625 ratio.
        Assert.Equal((8, 5, 0, 255), (image.Width, image.Height, (int)image.GetPixel(0, 2).R, (int)image.GetPixel(7, 2).R));
        // The master image goes under Genarts/Wave/Image/Wave, named after the configuration file,
        // with a duplicate Wave.png under Duplicates.
        var masterImageFilePath = Path.Combine(autoSaveFolder, "Genarts", "Wave", "Image", "Wave", "Master - Wave.png");
        using var savedImage = SixLabors.ImageSharp.Image.Load(masterImageFilePath);
        // 8 × 0.5625 = 4.5, which becomes 5 rows in both the displayed and the saved image.
        Assert.Equal((8, 5), (savedImage.Width, savedImage.Height));
        Assert.True(File.Exists(Path.Combine(autoSaveFolder, "Duplicates", "Wave.png")));
        Directory.Delete(autoSaveFolder, true);
    }

    [Fact]
    public void RecolorTurnsReducedMdnsIntoDisplayedColors()
    {
        var fc = new FluonConfiguration { UnescapedPixelRenderMode = UnescapedPixelRenderMode.Maximum };
        // A frame 3 pixels wide and 2 high. ReducedMdns is indexed as [row, column].
        var fluonFrame = new FluonFrame(fc, 3, 2, 1.0, 0.5);
        fluonFrame.ReducedMdns![0, 0] = new ReducedMdnPixelStore(0, 0, new ColorDeterminant(2.0), true, 1);
        fluonFrame.ReducedMdns[0, 1] = new ReducedMdnPixelStore(0, 0, new ColorDeterminant(3.0), true, 1);
        fluonFrame.ReducedMdns[0, 2] = new ReducedMdnPixelStore(0, 0, new ColorDeterminant(6.0), true, 1);
        fluonFrame.ReducedMdns[1, 0] = ReducedMdnPixelStore.GetWithError();
        // This pixel is marked unescaped. Under UnescapedPixelRenderMode.Maximum it gets 255
        // instead of the 128 its value 4 would give.
        fluonFrame.ReducedMdns[1, 1] = new ReducedMdnPixelStore(0, 0, new ColorDeterminant(4.0), false, 1);
        fluonFrame.ReducedMdns[1, 2] = new ReducedMdnPixelStore(0, 0, new ColorDeterminant(5.0), true, 1);
        var fluonContext = Fake.Context(fc);

        using var image = (Bitmap)Engine(fluonContext).RecolorFluon(fluonContext, fc, fluonFrame)!;

        // Computed bounds 2...6 with only the low range reducer active: the value's place in the
        // bounds becomes the gray level. The error pixel gets the skip-render color and the
        // unescaped one the end of the palette.
        var skip = PixelRgbColor.FromRgb16Bits(fc.ColorForSkipRenderAsRgb);
        // Traced with bounds 2 to 6: 2 gives 0, (3 − 2) / 4 = 0.25 gives 64, 6 gives 255, and (5 −
        // 2) / 4 = 0.75 gives 191.
        Assert.Equal(new[] { 0, 64, 255, skip.R8Bits, 255, 191 }, new[] { image.GetPixel(0, 0).R, image.GetPixel(1, 0).R, image.GetPixel(2, 0).R, image.GetPixel(0, 1).R, image.GetPixel(1, 1).R, image.GetPixel(2, 1).R }.Select(x => (int)x).ToArray());
        Assert.Equal(skip.G8Bits, image.GetPixel(0, 1).G);
        // RecolorFluon writes the computed bounds back to the frame.
        Assert.Equal((2.0, 4.0, 6.0), (fluonFrame.ComputedReducedScalarMin, fluonFrame.ComputedReducedScalarMid, fluonFrame.ComputedReducedScalarMax));
    }

    [Theory]
    [InlineData(0.25, true, true, AppliedColorReducer.Low, 0.5)]
    [InlineData(0.75, true, true, AppliedColorReducer.High, 0.5)]
    [InlineData(0.75, false, true, AppliedColorReducer.Low, 0.75)]
    [InlineData(1.5, true, true, AppliedColorReducer.Infinite, 0.5)]
    [InlineData(-0.25, true, true, AppliedColorReducer.Infinite, 0.25)]
    [InlineData(1.5, true, false, AppliedColorReducer.Boundary, 1.0)]
    [InlineData(-0.5, false, false, AppliedColorReducer.Boundary, 0.0)]
    public void ColorReducerIsChosenByRange(double reducedScalar, bool highIsActive, bool infiniteIsActive, AppliedColorReducer expectedReducer, double expectedReducedColor)
    {
        var fc = new FluonConfiguration { UseComputedReducedScalarMinMidMaxForImages = false };
        fc.HighRangeColorReducer.IsActive = highIsActive;
        fc.InfiniteRangeColorReducer.IsActive = infiniteIsActive;

        // With computed bounds off, the rows show a low range below 0.5, a high range from 0.5 to
        // 1, and an infinite range outside 0 to 1. In the low and high ranges, 0.25 and 0.75 both
        // become 0.5, each scaled within its half. With the high reducer off, 0.75 goes to the low
        // one and stays 0.75. With the infinite reducer off, values outside the range get
        // Boundary, giving 1 above and 0 below.
        var reducedColor = FluonEngineColorReducer.ApplyColorReducer(Fake.Context(fc), fc, null!, false, 0.0, 10.0, 0.5, reducedScalar, true, out var appliedColorReducer);

        Assert.Equal(expectedReducer, appliedColorReducer);
        Assert.Equal(expectedReducedColor, reducedColor, 12);
    }

    [Theory]
    [InlineData(false, 0.6)]
    [InlineData(true, 0.4)]
    public void FrequencyKeepsTheFractionalPartMirroredOrNot(bool mirror, double expectedReducedColor)
    {
        var fc = new FluonConfiguration { UseComputedReducedScalarMinMidMaxForImages = false, MirrorWhenReducedColorFrequencyAndOffset = mirror };
        // The two rows differ only in mirroring, which turns the plain result 0.6 into 0.4.
        fc.LowRangeColorReducer.Frequency = 4;

        var reducedColor = FluonEngineColorReducer.ApplyColorReducer(Fake.Context(fc), fc, null!, false, 0.0, 1.0, 0.5, 0.4, true, out _);

        Assert.Equal(expectedReducedColor, reducedColor, 12);
    }

    [Theory]
    [InlineData(false, true, 2.0, 4.0, 6.0)]
    [InlineData(true, false, 0.0, 0.5, 1.0)]
    public void ImagesUseComputedBoundsAndAnimationsManualOnesByDefault(bool isAnimation, bool expectedUseComputed, double expectedMin, double expectedMid, double expectedMax)
    {
        // For an image, the computed minimum and maximum 2 and 6 are used, with 4 halfway between
        // them. For an animation, the default configuration's manual 0, 0.5 and 1 are returned
        // instead.
        var bounds = FluonEngineColorReducer.GetReducedScalarBounds(new FluonConfiguration(), isAnimation, 2.0, 6.0);

        Assert.Equal((expectedUseComputed, expectedMin, expectedMid, expectedMax), bounds);
    }

    [Theory]
    [InlineData(ReducedColorKaleidoscopeMode.ReverseAll)]
    [InlineData(ReducedColorKaleidoscopeMode.MirrorAll)]
    [InlineData(ReducedColorKaleidoscopeMode.ReverseHalves)]
    [InlineData(ReducedColorKaleidoscopeMode.MirrorHalves)]
    [InlineData(ReducedColorKaleidoscopeMode.ReverseHalvesMirrorHalves)]
    [InlineData(ReducedColorKaleidoscopeMode.ReverseAllMirrorHalves)]
    [InlineData(ReducedColorKaleidoscopeMode.ReverseAllReverseHalvesMirrorHalves)]
    public void KaleidoscopeOnReducedColorMatchesTheKaleidoscopeIntegratedInMarks(ReducedColorKaleidoscopeMode kaleidoscope)
    {
        var marks = new Processing.GradientPaletteMarkList();
        marks.AddMark(new Processing.GradientPaletteMark(true, 0.0, new TypeableColor("R0-G0-B0"), false));
        marks.AddMark(new Processing.GradientPaletteMark(true, 0.3, new TypeableColor("R10000-G0-B0"), true));
        marks.AddMark(new Processing.GradientPaletteMark(true, 0.6, new TypeableColor("R0-G10000-B0"), false));
        marks.AddMark(new Processing.GradientPaletteMark(true, 1.0, new TypeableColor("R0-G0-B10000"), false));
        // The four colours are distinct, so each integrated mark's colour leads back to the
        // inflection it started from.
        var originalInflections = marks.ToDictionary(x => x.Color.Value, x => x.Inflection);

        // The last ApplyKaleidoscope argument, 0.3, is the inflection of the only mark with its
        // last flag set. Passing each integrated inflection through ApplyKaleidoscope must give
        // back the original inflection of the same colour.
        var integratedMarks = Processing.Libraries.PaletteExtensions.IntegrateKaleidoscope(marks, kaleidoscope, 1);

        foreach (var mark in integratedMarks)
        {
            Assert.Equal(originalInflections[mark.Color.Value], FluonEngineColorReducer.ApplyKaleidoscope(mark.Inflection, kaleidoscope, 0.3), 9);
        }
    }

    [Fact]
    public void FluonFrameHoldsRowMajorStoresThatStartWithTheSkipRenderColor()
    {
        var fc = new FluonConfiguration();
        var fluonFrame = new FluonFrame(fc, 4, 2, 1.0, 0.5);

        // Storage is [row, column]: a frame 4 wide and 2 high gives 2 rows of 4.
        Assert.Equal((2, 4), (fluonFrame.ExtractedColors!.GetLength(0), fluonFrame.ExtractedColors.GetLength(1)));
        Assert.Equal(PixelRgbColor.FromRgb16Bits(fc.ColorForSkipRenderAsRgb), fluonFrame.ExtractedColors[1, 3].ExtractedColor.Color);
        // Clearing drops only the extracted colours; the reduced values remain.
        fluonFrame.ClearExtractedColors();
        Assert.Null(fluonFrame.ExtractedColors);
        Assert.NotNull(fluonFrame.ReducedMdns);
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(1, true)]
    public void AntialiasingKeepsAPixelOnlyWithEnoughCloseNeighbours(int skipWhenPixelsBelowColorDistance, bool expectedKept)
    {
        var gray = PixelRgbColor.FromRgbScalar(0.5, 0.5, 0.5);
        var red = PixelRgbColor.FromRgbScalar(1, 0, 0);
        // The grid is 4 wide and 3 high, all gray except red at row 1, columns 1 and 2. Pixel (1,
        // 1) is red, and its right-hand cell is its only red neighbour.
        var colors = new ExtractedColorPixelStore[3, 4];
        for (var row = 0; row < 3; row++)
            for (var column = 0; column < 4; column++)
                colors[row, column] = new ExtractedColorPixelStore(new ExtractedColor(column > 0 && row == 1 && column < 3 ? red : gray));
        var fc = new FluonConfiguration();
        fc.Antialiasing.SkipWhenPixelsBelowColorDistance = skipWhenPixelsBelowColorDistance;

        var color = new AntialiasingEngine(fc.Antialiasing, 4, 3, colors).ForPixel(1, 1);

        // With a threshold of 1, the single close neighbour is enough and the pixel keeps its red.
        // With a threshold of 2 the result is gray.
        Assert.Equal(expectedKept ? red : gray, color);
    }
}
