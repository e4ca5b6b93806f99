// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

public class SeaOfCaramel : BitonalGradientPalette<DummyScriptConfiguration>
{
    protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        var conf = base.GetSpecificConfiguration(fc, paletteContext);

        var colorModel = paletteContext.OC.ColorModel.Value;

        // Only the Specific variant gets the Ruby preset for tone 1 and the Caramel preset for
        // tone 2. Other variants keep the base tones.
        if (PX.OC.PaletteVariant == PaletteVariant.Specific)
        {
            conf.RubyTone1(colorModel);
            conf.CaramelTone2(colorModel);
        }

        return conf;
    }

    /// <summary>
    /// Every mark here is a literal, so the edge and tint overrides are never read, unlike in the
    /// other bitonal palettes.
    /// </summary>
    protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
    {
        var colorModel = PX.OC.ColorModel.Value;

        // The tint mark flagged true sits at 0.600 rather than 0.50, with lightness 10000. Hue 100
        // covers the first four marks. After 0.7500, the hue steps down by 100 at each mark, from
        // 1050 to 750, and lightness falls to 0 at 1.000.
        if (colorModel == ColorModelName.Oklch)
            return new BitonalGradientPaletteVariant(
                fc,
                PX,
                BGPC,
                new BitonalGradientPaletteToneMarkDatas
                {
                    { 0.000,  100, 10000,    0, false },
                    { 0.100,  100, 10000,  650, false },
                    { 0.2167, 100, 10000, 3050, false },
                    { 0.3333, 100, 10000, 7600, false },
                    { 0.600, 1050, 10000, 10000, true },
                    { 0.7500, 1050, 10000, 7100, false },
                    { 0.8167,  950, 10000, 5200, false },
                    { 0.8833,  850, 10000, 3200, false },
                    { 0.9500,  750, 10000, 1600, false },
                    { 1.000,  750, 10000,    0, false },
                }
            ).ToMarkList();

        // Thrown for any model other than Oklch.
        throw new InvalidOperationException($"Unhandled color model \"{colorModel}\"");
    }
}
