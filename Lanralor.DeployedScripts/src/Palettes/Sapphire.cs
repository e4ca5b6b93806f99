/*
 * Monotonal gradient palette whose tone hue is 6000 for every color model.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class Sapphire : MonotonalGradientPalette<DummyScriptConfiguration>
{
    protected override int ToneHue(ColorModelName colorModel)
        => 6000;
}
