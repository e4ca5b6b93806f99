// #lib PaletteToneExtensions
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes
{
    public class CaramelFuchsia : BitonalGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// For every palette variant, takes the base bitonal configuration and applies CaramelTone1
        /// to the first tone and FuchsiaTone2 to the second, both for the current color model.
        /// </summary>
        protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
        {
            IBitonalGradientPaletteConfiguration bgpConfig = base.GetSpecificConfiguration(fc, paletteContext);

            ColorModelName cm = paletteContext.OC.ColorModel.Value;

            bgpConfig.CaramelTone1(cm);
            bgpConfig.FuchsiaTone2(cm);

            return bgpConfig;
        }
    }
}
