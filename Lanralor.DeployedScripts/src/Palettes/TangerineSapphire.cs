/*
 * Bitonal gradient palette whose hues depend on the color model: 650 or 1400 for tone 1, and 6000
 * or 7100 for tone 2.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class TangerineSapphire : BitonalGradientPaletteWithHues<DummyScriptConfiguration>
{
    protected override int ToneHue1(ColorModelName colorModel)
        => colorModel.SelectForColorModel(650, 1400);

    protected override int ToneHue2(ColorModelName colorModel)
        => colorModel.SelectForColorModel(6000, 7100);
}
