using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace ColorManagement.Tests;

public class CieConversionTests
{
    /// <summary>
    /// 0.02 for sRGB and 0.05 for Rec2020 lie in the linear segment (0.02 / 12.92, 0.05 / 4.5).
    /// Negative input keeps its sign, and DciP3 decodes like sRGB here.
    /// </summary>
    [Theory]
    [InlineData(ColorSpaceName.Srgb, 0.5, 0.21404114048223255)]
    [InlineData(ColorSpaceName.Srgb, 0.02, 0.0015479876160990713)]
    [InlineData(ColorSpaceName.Srgb, -0.5, -0.21404114048223255)]
    [InlineData(ColorSpaceName.DciP3, 0.5, 0.21404114048223255)]
    [InlineData(ColorSpaceName.Argb, 0.5, 0.21775552814439456)]
    [InlineData(ColorSpaceName.Rec2020, 0.5, 0.2597194371011775)]
    [InlineData(ColorSpaceName.Rec2020, 0.05, 0.011111111111111112)]
    public void GammaDecodesKnownValuesAndEncodesBack(ColorSpaceName space, double encoded, double linear)
    {
        Assert.Equal(linear, GammaConverter.ToLinear(encoded, space), 1e-9);
        Assert.Equal(encoded, GammaConverter.FromLinear(linear, space), 1e-9);
    }

    [Fact]
    public void LinearRgbConvertsEachChannelOnItsOwn()
    {
        var linear = LinearRgbConverter.ToLinear(new RgbScalar(0.5, 0.02, 1), ColorSpaceName.Srgb);
        Near.Equal((0.21404114048223255, 0.0015479876160990713, 1), (linear.R, linear.G, linear.B), 1e-9);

        var encoded = LinearRgbConverter.FromLinear(linear, ColorSpaceName.Srgb);
        Near.Equal((0.5, 0.02, 1), (encoded.R, encoded.G, encoded.B), 1e-9);
    }

    [Theory]
    [InlineData(ColorSpaceName.Srgb)]
    [InlineData(ColorSpaceName.DciP3)]
    [InlineData(ColorSpaceName.Argb)]
    [InlineData(ColorSpaceName.Rec2020)]
    public void XyzOfWhiteIsD65AndColoursRoundTrip(ColorSpaceName space)
    {
        // White maps to the D65 white point for every space, to within 1e-3.
        var white = XyzConverter.FromRgb(new RgbScalar(1, 1, 1), space);
        Near.Equal((0.95047, 1, 1.08883), (white.X, white.Y, white.Z), 1e-3);

        var rgb = XyzConverter.ToRgb(XyzConverter.FromRgb(new RgbScalar(0.9, 0.3, 0.1), space), space, false);
        Near.Equal((0.9, 0.3, 0.1), (rgb.R, rgb.G, rgb.B), 1e-6);
    }

    [Fact]
    public void BringingInGamutDimsTheColourUntilEveryChannelFits()
    {
        // This XYZ lies outside sRGB. The colour is dimmed rather than clipped, so the strongest
        // channel stays at the top of the range.
        var rgb = XyzConverter.ToRgb(new Xyz(0.9, 1.2, 0.3), ColorSpaceName.Srgb, true);

        Assert.All(new[] { rgb.R, rgb.G, rgb.B }, c => Assert.InRange(c, 0, 1));
        Assert.True(rgb.G > 0.99);
    }

    [Fact]
    public void ChromaticAdaptationTakesD65WhiteToD50AndBack()
    {
        var d50 = XyzConverter.D65_D50(XyzConverter.D65);
        Near.Equal((0.96422, 1, 0.82521), (d50.X, d50.Y, d50.Z), 1e-3);

        // The forward values are checked only to 1e-3, but the return trip must match to 1e-6.
        var d65 = XyzConverter.D50_D65(d50);
        Near.Equal((0.95047, 1, 1.08883), (d65.X, d65.Y, d65.Z), 1e-6);
    }

    [Theory]
    [InlineData(1, 0, 0, 54.2905, 80.8150, 69.8932)]
    [InlineData(0.2, 0.6, 0.4, 56.4645, -39.8187, 17.9664)]
    [InlineData(1, 1, 1, 100, 0.0131, 0.0085)]
    public void LabMatchesKnownValuesAndRoundTrips(double r, double g, double b, double l, double a, double bb)
    {
        var lab = LabConverter.FromRgb(new RgbScalar(r, g, b), ColorSpaceName.Srgb);
        Near.Equal((l, a, bb), (lab.L, lab.A, lab.B), 1e-3);

        var rgb = LabConverter.ToRgb(lab, ColorSpaceName.Srgb, false);
        Near.Equal((r, g, b), (rgb.R, rgb.G, rgb.B), 1e-6);
    }

    [Theory]
    [InlineData(1, 0, 0, 54.2905, 175.0493, 25.9584)]
    [InlineData(0.2, 0.6, 0.4, 56.4645, -44.1629, 25.9521)]
    [InlineData(0.01, 0.005, 0.002, 0.4146, 0.2661, 0.1984)]
    public void LuvMatchesKnownValuesAndRoundTrips(double r, double g, double b, double l, double u, double v)
    {
        var luv = LuvConverter.FromRgb(new RgbScalar(r, g, b), ColorSpaceName.Srgb);
        Near.Equal((l, u, v), (luv.L, luv.U, luv.V), 1e-3);

        var rgb = LuvConverter.ToRgb(luv, ColorSpaceName.Srgb, false);
        Near.Equal((r, g, b), (rgb.R, rgb.G, rgb.B), 1e-6);
    }

    [Fact]
    public void HclIsThePolarFormOfLabAndLuv()
    {
        var fromLab = HclabConverter.FromLab(new Lab(50, 30, 40));
        var fromLuv = HcluvConverter.FromLuv(new Luv(50, 30, 40));
        // Hue is a fraction of a turn, so about 0.1476 here, and C and L are the Lab or Luv values
        // divided by 100.
        double turn = Math.Atan2(40, 30) / (2 * Math.PI);
        Near.Equal((turn, 0.5, 0.5), (fromLab.H, fromLab.C, fromLab.L), 1e-9);
        Near.Equal((turn, 0.5, 0.5), (fromLuv.H, fromLuv.C, fromLuv.L), 1e-9);

        // H 0.75 is three quarters of a turn, which gives a = 0 and b = -50 at chroma 50.
        var lab = HclabConverter.ToLab(new Hcl(0.75, 0.5, 0.5));
        Near.Equal((50, 0, -50), (lab.L, lab.A, lab.B), 1e-9);
        var luv = HcluvConverter.ToLuv(new Hcl(0.75, 0.5, 0.5));
        Near.Equal((50, 0, -50), (luv.L, luv.U, luv.V), 1e-9);
    }

    [Fact]
    public void HclOfAnInGamutColourRoundTripsThroughRgb()
    {
        var colour = new RgbScalar(0.2, 0.6, 0.4);

        var viaLuv = HcluvConverter.ToRgb(HcluvConverter.FromRgb(colour, ColorSpaceName.Srgb));
        Near.Equal((0.2, 0.6, 0.4), (viaLuv.R, viaLuv.G, viaLuv.B), 1e-6);

        // Bringing into gamut must leave a colour that already fits unchanged.
        var viaLab = HclabConverter.ToRgb(HclabConverter.FromRgb(colour, ColorSpaceName.Srgb), ColorSpaceName.Srgb, true);
        Near.Equal((0.2, 0.6, 0.4), (viaLab.R, viaLab.G, viaLab.B), 1e-6);
    }

    [Theory]
    [InlineData(ColorSpaceName.Srgb)]
    [InlineData(ColorSpaceName.Rec2020)]
    public void HclBeyondTheGamutLosesChromaUntilItFits(ColorSpaceName space)
    {
        // Only chroma shrinks: hue and lightness are kept exactly, and C falls from 3 into the
        // checked range.
        var hcl = HcluvConverter.BringInGamut(new Hcl(0.4, 3, 0.6), space);
        Assert.Equal(0.4, hcl.H);
        Assert.Equal(0.6, hcl.L);
        Assert.InRange(hcl.C, 0.1, 2.9);

        // ToRgb without a gamut flag still yields channels within 0.001 of the unit range.
        var rgb = HcluvConverter.ToRgb(new Hcl(0.4, 3, 0.6), space);
        foreach (double channel in new[] { rgb.R, rgb.G, rgb.B })
        {
            Assert.InRange(channel, -0.001, 1.001);
        }
    }
}
