// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

public class Lipstick : BitonalGradientPalette<DummyScriptConfiguration>
{
    protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        // The tone presets below change this base configuration in place.
        var conf = base.GetSpecificConfiguration(fc, paletteContext);

        var colorModel = paletteContext.OC.ColorModel.Value;

        // The presets apply only to the Specific variant, so other variants keep the base tones.
        if (PX.OC.PaletteVariant == PaletteVariant.Specific)
        {
            conf.VermilionTone1(colorModel);
            conf.TawnyTone2(colorModel);
        }

        return conf;
    }

    protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
    {
        var colorModel = PX.OC.ColorModel.Value;
        // Hue 300 is used for every mark except the 0.85 mark, which uses hue 650. The end mark at
        // 1.00 returns to hue 300.
        var lipstickHue1 = 300;
        var lipstickHue2 = 650;
        var edgesSaturation = BGPC.OC.EdgesSaturation ?? 10000;
        // With no overrides set, the edges default to lightness 10000 and the tint defaults to
        // 2300.
        var edgesLightness = BGPC.OC.EdgesLightness ?? 10000;
        var tintSaturation = BGPC.OC.TintSaturation ?? 10000;
        var tintLightness = BGPC.OC.TintLightness ?? 2300;

        // Lightness is symmetric around the 0.50 tint mark, at 9500 for 0.45 and 0.55 and 8300 for
        // 0.35 and 0.65. Only the 0.85 mark, at 3800, breaks the pattern.
        if (colorModel == ColorModelName.Oklch)
            return new BitonalGradientPaletteVariant(
                fc,
                PX,
                BGPC,
                new BitonalGradientPaletteToneMarkDatas
                {
                    { 0.00, lipstickHue1, edgesSaturation, edgesLightness, false },
                    { 0.15, lipstickHue1, 10000, 3500, false },
                    { 0.35, lipstickHue1, 10000, 8300, false },
                    { 0.45, lipstickHue1, 10000, 9500, false },
                    { 0.50, lipstickHue1, tintSaturation, tintLightness, true  },
                    { 0.55, lipstickHue1, 10000, 9500, false },
                    { 0.65, lipstickHue1, 10000, 8300, false },
                    { 0.85, lipstickHue2, 10000, 3800, false },
                    { 1.00, lipstickHue1, edgesSaturation, edgesLightness, false },
                }
            ).ToMarkList();

        // Thrown for any model other than Oklch.
        throw new InvalidOperationException($"Unhandled color model \"{colorModel}\"");
    }
}
