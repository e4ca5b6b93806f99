/*
 * Bitonal gradient palette whose hues depend on the color model: 0 or 700 for tone 1, and 650 or
 * 1400 for tone 2.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class PassionTawny : BitonalGradientPaletteWithHues<DummyScriptConfiguration>
{
    protected override int ToneHue1(ColorModelName colorModel)
        => colorModel.SelectForColorModel(0, 700);

    protected override int ToneHue2(ColorModelName colorModel)
        => colorModel.SelectForColorModel(650, 1400);
}
