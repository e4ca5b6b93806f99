/*
 * Tests for the mosaic generator, the area average color, rough color naming and color-profile
 * lookup. Each test builds its input in memory or as a path and checks the results directly.
 */
using Lanralor.Dependz.Color;
using Lanralor.Processing;
using Lanralor.Processing.ImageProcessing;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.Tests;

public class ImageProcessingTests
{
    [Fact]
    public void MosaicShufflesWholeTilesAndDropsTheRemainder()
    {
        // Each pixel encodes its own tile. R is x / 25 and G is y / 20, so pixel (60, 45) holds
        // (2, 2). The extra columns 100 to 102 and rows 60 and 61 fall outside the 4 × 3 grid of
        // 25 × 20 tiles.
        using var image = new Image<Rgb48>(103, 62);
        for (var y = 0; y < 62; y++)
            for (var x = 0; x < 103; x++)
                image[x, y] = new Rgb48((ushort)(x / 25), (ushort)(y / 20), 0);

        // The arguments ask for 3 rows and 4 columns. The expected 100 × 60 result means that 103
        // × 62 is cut down to whole 25 × 20 tiles.
        using var mosaic = MosaicGenerator.Generate(image, 3, 4, out var mosaicConfiguration);

        Assert.Equal((100, 60), (mosaic.Width, mosaic.Height));
        // Twelve distinct target positions for 3 × 4 tiles means that no two tiles land on the
        // same spot.
        Assert.Equal(12, mosaicConfiguration.Tiles.Select(x => (x.RandomRow, x.RandomColumn)).Distinct().Count());
        foreach (var tile in mosaicConfiguration.Tiles)
        {
            // Samples the bottom-right pixel of each placed tile (offsets 24 and 19). Its R and G
            // must still name the tile's source column and row, which shows the tile moved whole.
            var pixel = mosaic[tile.RandomColumn * 25 + 24, tile.RandomRow * 20 + 19];
            Assert.Equal((tile.OrderedColumn, tile.OrderedRow), ((int)pixel.R, (int)pixel.G));
        }
    }

    [Theory]
    [InlineData(50, 48, 30)]
    [InlineData(1000, 1000, 600)]
    public void AlignedMosaicSizeKeepsWholeTiles(int width, int expectedWidth, int expectedHeight)
    {
        using var image = new Image<Rgb48>(100, 60);

        // Both expected sizes split evenly into the grid: 48 and 1000 divide by 4 columns, and 30
        // and 600 divide by 3 rows.
        Assert.Equal((expectedWidth, expectedHeight), MosaicGenerator.GetAlignedSize(image, 3, 4, width));
    }

    [Fact]
    public void ChromaticAverageLeavesOutGrayPixels()
    {
        // Red, white and a darker red. The chromatic average leaves out white, giving (1 + 0.6) /
        // 2 = 0.8 red. The overall average gives (1 + 1 + 0.6) / 3 red and 1/3 green and blue.
        var areaAverageColor = new AreaAverageColor(null);
        areaAverageColor.AddPixelColor(PixelRgbColor.FromRgbScalar(1, 0, 0));
        areaAverageColor.AddPixelColor(PixelRgbColor.FromRgbScalar(1, 1, 1));
        areaAverageColor.AddPixelColor(PixelRgbColor.FromRgbScalar(0.6, 0, 0));

        Assert.Equal(PixelRgbColor.FromRgbScalar(0.8, 0, 0), areaAverageColor.GetChromaticPixelsAverageColor());
        Assert.Equal(PixelRgbColor.FromRgbScalar(2.6 / 3, 1 / 3.0, 1 / 3.0), areaAverageColor.GetAllPixelsAverageColor());
    }

    [Theory]
    [InlineData(1.0, 0.0, 0.0, "Red", "Medium")]
    [InlineData(0.95, 0.1, 0.5, "Rose", "Medium")]
    [InlineData(0.0, 0.2, 0.5, "Azure", "Dark")]
    [InlineData(0.9, 0.9, 0.88, "Gray", "Light")]
    public void RoughNamedColorNamesHueAndLightness(double r, double g, double b, string expectedHue, string expectedLightness)
    {
        var roughNamedColor = RoughNamedColor.Get(PixelRgbColor.FromRgbScalar(r, g, b));

        Assert.Equal((expectedHue, expectedLightness), (roughNamedColor.Hue, roughNamedColor.Lightness));
    }

    [Fact]
    public void ColorProfilesResolveByNameOrPath()
    {
        // A full path with a space in it, to show that a path is used as given.
        var profilePath = Path.Combine(Path.GetTempPath(), "my profile.icc");

        // The bare name "Srgb" resolves to srgb.icc in a ColorProfiles folder, while a full path
        // comes back unchanged.
        Assert.EndsWith(Path.Combine("ColorProfiles", "srgb.icc"), FileResources.GetColorProfileUri("Srgb").LocalPath);
        Assert.Equal(profilePath, FileResources.GetColorProfileUri(profilePath).LocalPath);
        // An empty name yields no profile.
        Assert.Null(FileResources.GetColorProfile(""));
    }
}
