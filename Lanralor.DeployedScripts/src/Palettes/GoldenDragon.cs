// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Amber and Caramel with the DragonFire variant. The Caramel tone gets the extra argument 300, as
/// in DragonFire.
/// </summary>
public class GoldenDragon : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
  {
    var paletteConfiguration = base.GetPaletteConfiguration( fc );
    paletteConfiguration.PaletteVariant = PaletteVariant.DragonFire;
    return paletteConfiguration;
  }

  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    bgpc.AmberTone1( cm );
    // The same 300 argument is used by DragonFire and DragonLava.
    bgpc.CaramelTone2( cm, 300 );

    return bgpc;
  }
}
