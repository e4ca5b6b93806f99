// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Sapphire and Caramel with the DragonFire variant. The Caramel tone gets an extra argument of
/// 300.
/// </summary>
public class DragonFire : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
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
    bgpc.SapphireTone1( cm );
    // The 300 is passed to CaramelTone2 in the same way in DragonLava and GoldenDragon.
    bgpc.CaramelTone2( cm, 300 );

    return bgpc;
  }
}
