/*
 * Monotonal gradient palette whose only tone hue is 750 for every color model.
 */
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes
{
    public class Caramel : MonotonalGradientPalette<DummyScriptConfiguration>
    {
        protected override int ToneHue(ColorModelName colorModel)
        {
            return 750;
        }
    }
}
