// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Lavender is the first tone and Fuchsia the second; the base palette variant is left as is.
/// </summary>
public class LavenderFuchsia : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );

    // The color model is read from the palette context passed in, and both tones are resolved for
    // it.
    var cm = paletteContext.OC.ColorModel.Value;

    bgpc.LavenderTone1( cm );
    bgpc.FuchsiaTone2( cm );

    return bgpc;
  }
}
