// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Unlike CaramelLava, it does not override GetPaletteConfiguration, so the base palette variant
/// stays as it is.
/// </summary>
public class CaramelSapphire : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    // Caramel becomes the first tone and Sapphire the second, both resolved for the context's
    // color model.
    bgpc.CaramelTone1( cm );
    bgpc.SapphireTone2( cm );

    return bgpc;
  }
}
