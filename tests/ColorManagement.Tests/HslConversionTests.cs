using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace ColorManagement.Tests;

public class HslConversionTests
{
    [Fact]
    public void PureRedRoundTripsThroughHsl()
    {
        var hsl = HslConverter.FromRgb(new RgbScalar(1, 0, 0));
        var rgb = HslConverter.ToRgb(hsl);
        Assert.Equal(1, rgb.R, 6);
        Assert.Equal(0, rgb.G, 6);
    }
}
