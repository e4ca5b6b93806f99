/*
 * Holds the bitonal palette configuration after defaults and overrides are merged.
 */
namespace Lanralor.Dependz;

public class BitonalGradientPaletteContext
{
    public IBitonalGradientPaletteConfiguration OverriddenConfiguration;
    public IBitonalGradientPaletteConfiguration OC => OverriddenConfiguration;
}
