/*
 * Monotonal gradient palette fixed to the Grayscale20 variant, with tone hue 850 for every color
 * model.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class TangerineLight : MonotonalGradientPalette<DummyScriptConfiguration>
{
    protected override PaletteVariant PaletteVariant
        => PaletteVariant.Grayscale20;

    protected override int ToneHue(ColorModelName colorModel)
        => 850;
}
