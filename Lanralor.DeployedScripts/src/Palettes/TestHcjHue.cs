/*
 * Computes each color on demand by moving an HCJ hue linearly from tone hue 1 to tone hue 2 as the
 * scalar goes from 0 to 1, at a fixed lightness. The hues and chroma come from the bitonal
 * overriding configuration when set, and otherwise from the property defaults. The HCJ color is
 * converted to RGB using the configured HCL color space and gamut setting.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes;

public class TestHcjHue : Palette<DummyScriptConfiguration>
{
#pragma warning disable SA1623 // (not my fault)
    protected int H1
        { get; }
            = 2200;
    protected int H2 { get; } = 4000;
    protected int C { get; } = 10000;
    protected int J { get; } = 7000;

    public override int FullSize
        => 65536;

    public override int QuickSize
        => 256;

    protected override void InitializeCache(IFluonConfiguration fc) { }

    protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
    {
        // Each null override falls back to its property default.
        var hue1 = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1 ?? H1;
        var hue2 = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue2 ?? H2;
        var c = fc.BitonalGradientPaletteOverridingConfiguration.ToneSaturation1 ?? C;

        const double RATIO = 10000.0d;
        // Dividing by 10000 turns the integer values into fractions. For example, with the
        // defaults 2200 and 4000 and a scalar of 0.5, the hue is (2200 + 900) / 10000 = 0.31, the
        // chroma is 1.0 and the lightness is 0.7.
        var hue = (hue1 + (scalar * (hue2 - hue1))) / RATIO;
        var chroma = c / RATIO;
        var lightness = J / RATIO;
        var rgb = ColorManagement.ColorModels.Rgb16Bits.FromRgbScalar(
            ColorManagement.Conversions.HcjConverter.ToRgb(
                new ColorManagement.ColorModels.Hcj(hue, chroma, lightness),
                fc.HclColorSpace,
                fc.BringHclInGamutOfColorSpace));

        // The converted color is passed on as 16-bit RGB channels.
        return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
    }
#pragma warning restore SA1623
}
