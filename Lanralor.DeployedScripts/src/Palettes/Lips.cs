// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// The class changes the specific variant only: it sets tone presets on the configuration and
/// supplies its own mark list for Oklch.
/// </summary>
public class Lips : BitonalGradientPalette<DummyScriptConfiguration>
{
    protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        // The presets below change the base configuration in place, so the base has to be built
        // first.
        var conf = base.GetSpecificConfiguration(fc, paletteContext);

        var colorModel = paletteContext.OC.ColorModel.Value;

        if (PX.OC.PaletteVariant == PaletteVariant.Specific)
        {
            // Tone presets are applied only for the Specific variant, so other variants keep the
            // base configuration tones.
            conf.PassionTone1(colorModel);
            conf.TawnyTone2(colorModel);
        }

        return conf;
    }

    protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
    {
        var colorModel = PX.OC.ColorModel.Value;
        var lipstickHue1 = 0;
        var lipstickHue2 = 650;
        // Each edge and tint value is the configured override when one is set, and otherwise a
        // literal default. For example, with no EdgesLightness set, both end marks get lightness
        // 0.
        var edgesSaturation = BGPC.OC.EdgesSaturation ?? 10000;
        var edgesLightness = BGPC.OC.EdgesLightness ?? 0;
        var tintSaturation = BGPC.OC.TintSaturation ?? 10000;
        var tintLightness = BGPC.OC.TintLightness ?? 10000;

        // Each mark is position, hue, saturation, lightness and a flag that is true only at the
        // 0.50 tint mark. Hue 0 covers positions 0 to 0.50 and hue 650 covers 0.65 to 1.00.
        if (colorModel == ColorModelName.Oklch)
            return new BitonalGradientPaletteVariant(
                fc,
                PX,
                BGPC,
                new BitonalGradientPaletteToneMarkDatas
                {
                    { 0.00, lipstickHue1, edgesSaturation, edgesLightness, false },
                    { 0.05, lipstickHue1, 10000,  950, false },
                    { 0.20, lipstickHue1, 10000, 2800, false },
                    { 0.35, lipstickHue1,  5300, 5400, false },
                    { 0.50, lipstickHue1,  tintSaturation, tintLightness, true  },
                    { 0.65, lipstickHue2, 10000, 6800, false },
                    { 0.80, lipstickHue2,  6800, 4600, false },
                    { 0.95, lipstickHue2, 10000, 1100, false },
                    { 1.00, lipstickHue2, edgesSaturation, edgesLightness, false },
                }
            ).ToMarkList();

        // Every model other than Oklch ends here.
        throw new InvalidOperationException($"Unhandled color model \"{colorModel}\"");
    }
}
