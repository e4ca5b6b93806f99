/*
 * Monotonal gradient palette with tone hue 7750 and a hue end shift of -300 for every color model.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes;

public class Purple : MonotonalGradientPalette<DummyScriptConfiguration>
{
    protected override int ToneHue(ColorModelName colorModel)
        => 7750;

    protected override int? ToneHueEndShift(ColorModelName colorModel)
        => -300;
}
