using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace ColorManagement.Tests;

public class HslConversionTests
{
    /// <summary>
    /// Hue is a fraction of a turn: orange at 30° is 1/12. Grey has no hue, and the test expects H
    /// 0 with S 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, 0, 1, 0.5)]
    [InlineData(1, 0.5, 0, 1 / 12.0, 1, 0.5)]
    [InlineData(0.2, 0.6, 0.4, 2.5 / 6, 0.5, 0.4)]
    [InlineData(0.25, 0.5, 0.75, 3.5 / 6, 0.5, 0.5)]
    [InlineData(0.6, 0.2, 0.4, 5.5 / 6, 0.5, 0.4)]
    [InlineData(0.5, 0.5, 0.5, 0, 0, 0.5)]
    public void HslMatchesKnownValuesBothWays(double r, double g, double b, double h, double s, double l)
    {
        var hsl = HslConverter.FromRgb(new RgbScalar(r, g, b));
        Near.Equal((h, s, l), (hsl.H, hsl.S, hsl.L), 1e-9);

        var rgb = HslConverter.ToRgb(new Hsl(h, s, l));
        Near.Equal((r, g, b), (rgb.R, rgb.G, rgb.B), 1e-9);
    }

    [Theory]
    [InlineData(1, 0.5, 0, 1 / 12.0, 1, 1)]
    [InlineData(0.2, 0.6, 0.4, 2.5 / 6, 2 / 3.0, 0.6)]
    [InlineData(0.25, 0.5, 0.75, 3.5 / 6, 2 / 3.0, 0.75)]
    [InlineData(0.6, 0.2, 0.4, 5.5 / 6, 2 / 3.0, 0.6)]
    [InlineData(0, 0, 0, 0, 0, 0)]
    public void HsvMatchesKnownValuesBothWays(double r, double g, double b, double h, double s, double v)
    {
        var hsv = HsvConverter.FromRgb(new RgbScalar(r, g, b));
        Near.Equal((h, s, v), (hsv.H, hsv.S, hsv.V), 1e-9);

        var rgb = HsvConverter.ToRgb(new Hsv(h, s, v));
        Near.Equal((r, g, b), (rgb.R, rgb.G, rgb.B), 1e-9);
    }

    [Fact]
    public void TypedHslAndHsvRejectComponentsAboveTheScale()
    {
        // The typed overloads take integer components. 5000 is accepted, while 10001 is past the
        // top of the scale and must throw.
        Assert.Throws<InvalidOperationException>(() => HslConverter.HslToRgb(0, 10001, 5000));
        Assert.Throws<InvalidOperationException>(() => HsvConverter.HsvToRgb(0, 5000, 10001));
    }
}
