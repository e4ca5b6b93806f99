/*
 * Adds a bitonal-specific configuration layer and mark selection on top of the monotone cubic
 * gradient palette. Context setup runs the base step first, which assigns PX, and then builds BGPC
 * from defaults, merged with the overriding configuration when its flag is set. GetMarks reads
 * both PX and BGPC, so it depends on InitializeContext having run.
 */
namespace Lanralor.Dependz;

public abstract class BitonalGradientPalette<TScriptConfiguration> : MonotoneCubicGradientPalette<TScriptConfiguration>
    where TScriptConfiguration : class, IScriptConfiguration
{
    protected BitonalGradientPaletteContext BGPC;

    public override void Validate(IFluonConfiguration fc)
    {
        base.Validate(fc);
        // The bitonal overriding configuration is validated even when
        // UseBitonalGradientPaletteOverridingConfiguration is off.
        fc.BitonalGradientPaletteOverridingConfiguration.Validate();
    }

    protected override void InitializeContext(IFluonConfiguration fc)
    {
        base.InitializeContext(fc);
        // PX is passed in here, so base.InitializeContext must run first, because it is what
        // assigns PX.
        BGPC = InitializeSpecificContext(fc, PX);
    }

    protected BitonalGradientPaletteContext InitializeSpecificContext(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        var bitonalGradientPaletteContext = new BitonalGradientPaletteContext();
        var configurationFromDefaults = GetSpecificConfiguration(fc, paletteContext);
        // When overriding is off, the defaults are cloned rather than stored directly.
        bitonalGradientPaletteContext.OverriddenConfiguration = fc.UseBitonalGradientPaletteOverridingConfiguration
            ? configurationFromDefaults.Override(fc.BitonalGradientPaletteOverridingConfiguration)
            : configurationFromDefaults.Clone();
        return bitonalGradientPaletteContext;
    }

    /// <summary>
    /// The base version ignores both arguments; subclasses can use them to derive their own
    /// defaults.
    /// </summary>
    protected virtual IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        return BitonalGradientPaletteConfiguration.GetInitializedDefault();
    }

    protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
    {
        // Subclass marks are used only for the Specific variant and only when they are non-null;
        // otherwise the generic variant logic builds the marks.
        if (PX.OC.PaletteVariant is PaletteVariant.Specific)
        {
            var marksFromSpecificVariant = GetSpecificVariantMarks(fc);
            if (marksFromSpecificVariant is not null)
            {
                return marksFromSpecificVariant;
            }
        }

        return BitonalGradientPaletteVariant.GetMarksWithVariant(fc, PX, BGPC);
    }

    /// <summary>
    /// Returning null means no specific marks, which sends GetMarks to the generic variant path.
    /// </summary>
    protected virtual IGradientPaletteMarkList? GetSpecificVariantMarks(IFluonConfiguration fc) => null;
}
