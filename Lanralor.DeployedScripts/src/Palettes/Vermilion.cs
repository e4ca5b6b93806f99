/*
 * A monotonal gradient palette whose tone hue is 300 for every color model; the base class builds
 * the rest.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Vermilion palette.
    /// </summary>
    public class Vermilion : MonotonalGradientPalette<DummyScriptConfiguration>
    {
        protected override int ToneHue(ColorModelName colorModel)
        {
            return 300;
        }
    }
}
