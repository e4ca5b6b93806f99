// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Two-tone gradient with Ruby as the first tone and Caramel as the second, drawn with the
/// CaramelLava variant.
/// </summary>
public class CaramelLava : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
  {
    // The base configuration is built first, and only the variant is changed. Every other setting
    // is kept as the base returned it.
    var paletteConfiguration = base.GetPaletteConfiguration( fc );
    paletteConfiguration.PaletteVariant = PaletteVariant.CaramelLava;
    return paletteConfiguration;
  }

  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    // The colour model is read from the palette context, so each tone is chosen for the model that
    // is active.
    var cm = paletteContext.OC.ColorModel.Value;
    bgpc.RubyTone1( cm );
    bgpc.CaramelTone2( cm );

    return bgpc;
  }
}
