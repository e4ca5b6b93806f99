// #lib PaletteToneExtensions
using System;
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

public class MyDarkness : BitonalGradientPalette<DummyScriptConfiguration>
{
    /// <summary>
    /// The base validation runs first. PaletteS1 may be null, but when set it must be a whole
    /// number from 0 to 10000, or an ArgumentException is thrown.
    /// </summary>
    public override void Validate(IFluonConfiguration fc)
    {
        base.Validate(fc);

        var c = fc.PaletteOverridingConfiguration;

        if (c.PaletteS1 is not null && (c.PaletteS1 < 0 || c.PaletteS1 > 10000 || !c.PaletteS1.Value.IsInteger()))
            throw new ArgumentException($"{nameof(MyDarkness)}: PaletteS1 < 0 || PaletteS1 > {10000}|| !IsInteger( PaletteS1 )");
    }

    protected override IPaletteConfiguration GetPaletteConfiguration(IFluonConfiguration fc)
    {
        var conf = base.GetPaletteConfiguration(fc);

        // PaletteS1 is assigned 10000 on the palette configuration whatever the base produced.
        conf.PaletteS1 = 10000;

        return conf;
    }

    protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        var conf = base.GetSpecificConfiguration(fc, paletteContext);

        var colorModel = paletteContext.OC.ColorModel.Value;

        // For the Specific variant, tone 1 gets the Tangerine preset and then the configuration is
        // made monotonal. The presets are applied in that order.
        if (PX.OC.PaletteVariant == PaletteVariant.Specific)
        {
            conf.TangerineTone1(colorModel);
            conf.MakeMonotonal();
        }

        return conf;
    }

    /// <summary>
    /// Every mark uses hue 850. Edge and tint values fall back to literal defaults when no override
    /// is set, and with none set the end marks get lightness 0.
    /// </summary>
    protected override IGradientPaletteMarkList GetSpecificVariantMarks(IFluonConfiguration fc)
    {
        var colorModel = PX.OC.ColorModel.Value;
        var angle = 850;
        var edgesSaturation = BGPC.OC.EdgesSaturation ?? 10000;
        var edgesLightness = BGPC.OC.EdgesLightness ?? 0;
        var tintSaturation = BGPC.OC.TintSaturation ?? 10000;
        var tintLightness = BGPC.OC.TintLightness ?? 5000;
        // The null-forgiving read assumes PaletteS1 has a value at this point. Validate allows
        // only integers, so the cast drops no fraction. For example, a PaletteS1 of 7500 gives the
        // 0.60 mark saturation 7500.
        var markSaturation = (int)PX.OC.PaletteS1!.Value;

        if (colorModel == ColorModelName.Oklch)
            return new BitonalGradientPaletteVariant(
                fc,
                PX,
                BGPC,
                new BitonalGradientPaletteToneMarkDatas
                {
                    { 0.00, angle, edgesSaturation, edgesLightness, false },
                    { 0.37, angle, 10000, 7000, false },
                    { 0.50, angle, tintSaturation, tintLightness, true },
                    { 0.60, angle, markSaturation, 7000, false },
                    { 1.00, angle, edgesSaturation, edgesLightness, false },
                }
            ).ToMarkList();

        // Thrown for any model other than Oklch.
        throw new InvalidOperationException($"Unhandled color model \"{colorModel}\"");
    }
}
