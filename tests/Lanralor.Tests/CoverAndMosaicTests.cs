/*
 * Tests how covers, galleries, thumbnails and mosaics are written, both through a full engine run
 * and by calling the saver directly on a solid or blank image. Engine builds a 64-pixel-wide
 * render whose cover, gallery and thumbnail files are checked at widths 48, 32 and 16. Save writes
 * every output into one folder and uses numbered name patterns for the mosaics. The signature font
 * file is given per call, so a missing file can be tested. Each test works in its own temporary
 * folder and deletes it at the end.
 */
using Lanralor.Processing;
using Lanralor.Processing.ImageProcessing;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.Tests;

public class CoverAndMosaicTests
{
    /// <summary>
    /// Debian's fonts-dejavu-core.
    /// </summary>
    public const string FontFilePath = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

    /// <summary>
    /// The landscape signature font size is 10 percent of the render width.
    /// </summary>
    private static SignatureWriterConfiguration Signature(string fontFilePath) => new() { FontFilePath = fontFilePath, LandscapeFontSizePercentageFromRenderWidth = 10.0 };

    private static FluonEngine Engine(FluonConfiguration fc, NoEngineHost host, string genartAutoSaveFolder, string fontFilePath) => new FluonEngine(host, Fake.Context(fc), 64, new List<int>(), new List<int>(), 48, 32, 16, 40, new List<int>(), true, true, false, false, false, false,
        Signature(fontFilePath), "Wave.flc", genartAutoSaveFolder, "", "", false, "", "", "", "", false, false, "", "", "", "", "", "", "", new ProcessingProgress(null), new FluonGenerationLog(), null);

    private static void Save(Image<Rgb48> image, string folder, int coverWidth, IList<int> mosaicColumns, IList<int> mosaicRows, int numberOfMosaicsForEachGridSize, string fontFilePath, bool generateMosaics)
    {
        var swc = Signature(fontFilePath);
        // The signature colours are computed from the image first and handed to the saver together
        // with the same signature configuration.
        var signatureColors = SignatureWriter.GetColors(image, null, swc, 0, null, "Jane Doe", false);
        string P(string name) => Path.Combine(folder, name);
        // The mosaic name patterns take the mosaic number as {0:00}, so the files become Mosaic
        // 01, Mosaic 02 and so on.
        ImageSaver.SaveMasterImageAndCoverAndGalleryAndThumbnail(image, coverWidth, 50, 20, 50, "", "Project", "Jane Doe", P("Master.png"), P("Cover.png"), P("Gallery.jpg"), P("Thumbnail.jpg"), generateMosaics,
            P("Mosaic {0:00}.png"), P("Mosaic {0:00}.jpg"), P("Mosaic NCP {0:00}.jpg"), P("Mosaic cover.png"), P("Mosaic gallery.jpg"), P("Mosaic thumbnail.jpg"), P("Mosaic {0:00}.moc"),
            mosaicColumns, mosaicRows, numberOfMosaicsForEachGridSize, new AreaAverageColor(null), swc, signatureColors, null);
    }

    [Fact]
    public void LargeImageWithCoverAndMosaicsWritesEachFileAtItsWidth()
    {
        // One mosaic of 5 columns is requested, and the rows are given as 0. The expected 60 x 36
        // mosaic matches the 3 derived rows worked out below: tiles 12 pixels wide, 5 × 12 = 60
        // and 3 × 12 = 36.
        var fc = new FluonConfiguration { StratumWidth = 2.0, Author = "Jane Doe", Project = "Project", MosaicColumnsList = "5", MosaicRowsList = "0", NumberOfMosaicsForEachGridSize = 1 };
        var autoSaveFolder = Fake.TempFolder();
        var host = new NoEngineHost();
        using var engine = Engine(fc, host, autoSaveFolder, FontFilePath);

        engine.StartFluonGeneration();

        Assert.True(host.Completed.WaitOne(30000));
        Assert.Null(host.Exception);
        // The 64 x 36 render in 5 columns and round(5 * 36 / 64) = 3 rows gives a 60 x 36 mosaic.
        var folder = Path.Combine(autoSaveFolder, "Genarts", "Wave", "Image", "Wave");
        // .moc files map to 0 because they are not images. Keys are relative to the image folder,
        // so the MOCs subfolder appears in its key.
        var widths = Directory.GetFiles(folder, "*", SearchOption.AllDirectories).ToDictionary(x => x.Substring(folder.Length + 1), x => x.EndsWith(".moc") ? 0 : Image.Identify(x).Width);
        // Sorting both sides makes the comparison independent of file enumeration order, and the
        // full list makes any extra or missing file fail the test too.
        Assert.Equal(new SortedDictionary<string, int>
        {
            ["Master - Wave.png"] = 64,
            ["image_cover_wave.png"] = 48, ["image_cover_wave.jpg"] = 48, ["image_gallery_wave.jpg"] = 32, ["image_thumbnail_wave.jpg"] = 16,
            ["Mosaic 01 - Wave.png"] = 60, ["Mosaic 01 - Wave.jpg"] = 60, ["Mosaic NCP 01 - Wave.jpg"] = 60, [Path.Combine("MOCs", "Mosaic 01 - Wave.moc")] = 0,
            ["mosaic_cover_wave.png"] = 48, ["mosaic_cover_wave.jpg"] = 48, ["mosaic_gallery_wave.jpg"] = 32, ["mosaic_thumbnail_wave.jpg"] = 16,
        }, new SortedDictionary<string, int>(widths));
        Directory.Delete(autoSaveFolder, true);
    }

    [Fact]
    public void SignatureChangesTheCoverOnlyInItsCorner()
    {
        var folder = Fake.TempFolder();
        // A uniform image means that every pixel where cover and master differ comes from the
        // signature.
        using var image = new Image<Rgb48>(200, 100, new Rgb48(30000, 20000, 10000));

        // The cover width equals the image width, so cover and master can be compared pixel for
        // pixel. No mosaics are generated.
        Save(image, folder, 200, new List<int>(), new List<int>(), 1, FontFilePath, false);

        using var master = Image.Load<Rgb48>(Path.Combine(folder, "Master.png"));
        using var cover = Image.Load<Rgb48>(Path.Combine(folder, "Cover.png"));
        var changed = new List<(int X, int Y)>();
        for (var y = 0; y < 100; y++)
            for (var x = 0; x < 200; x++)
                if (master[x, y] != cover[x, y])
                    changed.Add((x, y));
        Assert.NotEmpty(changed);
        // Every changed pixel must lie in the bottom right quarter of the 200 x 100 image: x from
        // 100 and y from 50.
        Assert.All(changed, p => Assert.True(p.X >= 100 && p.Y >= 50, $"{p} is outside the bottom right corner"));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void MissingFontFileIsReportedWhenTheSignatureColorsAreComputed()
    {
        var autoSaveFolder = Fake.TempFolder();
        var missingFontFilePath = Path.Combine(autoSaveFolder, "Missing.ttf");
        var host = new NoEngineHost();
        using var engine = Engine(new FluonConfiguration { StratumWidth = 2.0, Author = "Jane Doe" }, host, autoSaveFolder, missingFontFilePath);

        engine.StartFluonGeneration();

        // The failure is reported through the host, so the wait still completes, and the message
        // must name the missing file.
        Assert.True(host.Completed.WaitOne(30000));
        Assert.Contains("Missing.ttf", host.Exception!.Message);
        Directory.Delete(autoSaveFolder, true);
    }

    [Fact]
    public void SecondaryMosaicOf2By3TilesHasTheAlignedSize()
    {
        var folder = Fake.TempFolder();
        using var image = new Image<Rgb48>(100, 61);

        // Cover width 0, a single grid of 3 columns by 2 rows with two mosaics for it, and no font
        // file.
        Save(image, folder, 0, new List<int> { 3 }, new List<int> { 2 }, 2, "", true);

        // Tiles of 33 x 30: the first mosaic keeps them, the second is aligned to whole tiles of
        // 16 x round(16 * 30 / 33) = 15 near the width of 50, where a plain resize gives 50 x 30.
        var mosaic = Image.Identify(Path.Combine(folder, "Mosaic 01.png"));
        var secondaryMosaic = Image.Identify(Path.Combine(folder, "Mosaic 02.jpg"));
        // 100 / 3 and 61 / 2 give tiles of 33 x 30, with the remainder dropped, so the first
        // mosaic is 3 × 33 by 2 × 30.
        Assert.Equal((99, 60), (mosaic.Width, mosaic.Height));
        Assert.Equal(MosaicGenerator.GetAlignedSize(image, 2, 3, 50), (secondaryMosaic.Width, secondaryMosaic.Height));
        // 48 x 30 is 3 tiles of 16 across and 2 tiles of 15 down.
        Assert.Equal((48, 30), (secondaryMosaic.Width, secondaryMosaic.Height));
        var mosaicConfiguration = MosaicConfiguration.Load(Path.Combine(folder, "Mosaic 02.moc"));
        // The second mosaic's configuration records 2 rows, 3 columns and one tile per cell, 2 × 3
        // = 6.
        Assert.Equal((2, 3, 6), (mosaicConfiguration.Rows, mosaicConfiguration.Columns, mosaicConfiguration.Tiles.Count));
        Directory.Delete(folder, true);
    }
}
