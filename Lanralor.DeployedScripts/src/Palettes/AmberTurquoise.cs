/*
 * Bitonal gradient palette with hues: the first tone is 1100 or 2100 and the second 5300 or 6500,
 * each chosen per color model through SelectForColorModel.
 */
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes
{
    public class AmberTurquoise : BitonalGradientPaletteWithHues<DummyScriptConfiguration>
    {
        protected override int ToneHue1(ColorModelName colorModel)
        {
            return colorModel.SelectForColorModel(1100, 2100);
        }

        protected override int ToneHue2(ColorModelName colorModel)
        {
            return colorModel.SelectForColorModel(5300, 6500);
        }
    }
}
