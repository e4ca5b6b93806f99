/*
 * Monotonal gradient palette whose tone hue is 0 for every color model.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class Passion : MonotonalGradientPalette<DummyScriptConfiguration>
{
    protected override int ToneHue(ColorModelName colorModel)
        => 0;
}
