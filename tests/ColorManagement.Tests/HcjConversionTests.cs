using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace ColorManagement.Tests;

public class HcjConversionTests
{
    /// <summary>
    /// CIECAM02 values for average surround, La 4.07 and Yb 20; with incomplete adaptation white
    /// keeps a little chroma.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 1, 210.690 / 360, 0.03163, 1)]
    [InlineData(0.9, 0.3, 0.1, 38.994 / 360, 0.79893, 0.46708)]
    public void HcjMatchesKnownValues(double r, double g, double b, double h, double c, double j)
    {
        var hcj = HcjConverter.FromRgb(new RgbScalar(r, g, b));
        // The tolerance of 2e-3 is looser than in the other conversions.
        Near.Equal((h, c, j), (hcj.H, hcj.C, hcj.J), 2e-3);
    }

    [Theory]
    [InlineData(0.2, 0.6, 0.4)]
    [InlineData(0.9, 0.3, 0.1)]
    [InlineData(0.3, 0.2, 0.8)]
    [InlineData(0.5, 0.5, 0.5)]
    public void HcjAndJabRoundTripThroughRgb(double r, double g, double b)
    {
        // A round trip through the appearance model is expected only to 5e-4.
        var hcj = HcjConverter.ToRgb(HcjConverter.FromRgb(new RgbScalar(r, g, b)), ColorSpaceName.Srgb, false);
        Near.Equal((r, g, b), (hcj.R, hcj.G, hcj.B), 5e-4);

        var jab = HcjConverter.JabToRgb(HcjConverter.JabFromRgb(new RgbScalar(r, g, b)), ColorSpaceName.Srgb, false);
        Near.Equal((r, g, b), (jab.R, jab.G, jab.B), 5e-4);
    }

    [Fact]
    public void FullChromaIsBroughtIntoTheSrgbGamut()
    {
        // Chroma 1 lies outside sRGB. The result must fit, yet keep chroma above 0.1 rather than
        // fall to grey.
        var rgb = HcjConverter.ToRgb(new Hcj(0.3, 1, 0.6));
        foreach (double channel in new[] { rgb.R, rgb.G, rgb.B })
        {
            Assert.InRange(channel, -0.001, 1.001);
        }
        Assert.True(HcjConverter.FromRgb(rgb).C > 0.1);
    }
}
