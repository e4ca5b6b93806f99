// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Mellow caramel and Sapphire with the ChocolateEclipse variant. This is the same tone pair as
/// ChocolateDusk.
/// </summary>
public class ChocolateEclipse : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
  {
    // Only the variant changes here. The rest of the base configuration is left as it was.
    var paletteConfiguration = base.GetPaletteConfiguration( fc );
    paletteConfiguration.PaletteVariant = PaletteVariant.ChocolateEclipse;
    return paletteConfiguration;
  }

  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    bgpc.MellowCaramelTone1( cm );
    bgpc.SapphireTone2( cm );

    return bgpc;
  }
}
