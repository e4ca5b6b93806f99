/*
 * Gives the single-tone gradient base a hue of 550, whatever the color model.
 */
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes;

public class Coral : MonotonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override int ToneHue( ColorModelName colorModel )
  {
    return 550;
  }
}
