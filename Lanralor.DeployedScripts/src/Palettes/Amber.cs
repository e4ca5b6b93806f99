/*
 * Monotonal gradient palette whose single tone hue is fixed at 1100, whatever the color model is.
 */
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes
{
    public class Amber : MonotonalGradientPalette<DummyScriptConfiguration>
    {
        protected override int ToneHue(ColorModelName colorModel)
        {
            return 1100;
        }
    }
}
