/*
 * Gives the single-tone gradient base a hue of 3600, whatever the color model.
 */
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes;

public class Emerald : MonotonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override int ToneHue( ColorModelName colorModel )
  {
    return 3600;
  }
}
