using System;
using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Monotone cubic gradient of seven marks that passes through three hues. Only Hcl and Hcj are
/// supported.
/// </summary>
public class EarthAndSky : MonotoneCubicGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  /// <summary>
  /// In SelectForColorModel the first value is for Hsl/Hcl and the second for Hcj, matching the order
  /// labelled in EmeraldFuchsia.
  /// </summary>
  protected int Hue1( ColorModelName colorModel )
  {
    return PaletteExtensions.SelectForColorModel( colorModel, 1200, 1800 );
  }
  protected int Hue2( ColorModelName colorModel )
  {
    return PaletteExtensions.SelectForColorModel( colorModel, 0000, 0700 );
  }
  protected int Hue3( ColorModelName colorModel )
  {
    return PaletteExtensions.SelectForColorModel( colorModel, 7400, 8200 );
  }

  protected override IGradientPaletteMarkList GetMarks( IFluonConfiguration fc )
  {
    // Each case lists positions rising from 0.00 to 1.00. Both end marks have saturation 0 and
    // lightness 10000, and one mark carries true.
    var cm = PX.OC.ColorModel.Value;
    switch( cm )
    {
      // These literal hues 1200, 0000 and 7400 are the Hcl results of Hue1, Hue2 and Hue3. Change
      // both places together.
      case ColorModelName.Hcl:
        return new GradientPaletteMarkList
        {
          Hsl( 0.00, 1200, 0000, 10000, false ),
          Hsl( 0.15, 1200, 10000, 6000, false ),
          Hsl( 0.35, 0000, 10000, 4000, false ),
          Hsl( 0.65, 7400, 10000, 5000, true ),
          Hsl( 0.80, 7400, 10000, 7000, false ),
          Hsl( 0.90, 7400, 10000, 8000, false ),
          Hsl( 1.00, 7400, 0000, 10000, false ),
        };
      // The Hcj marks go through the hue helpers. They keep the Hcl positions but use different
      // lightness values.
      case ColorModelName.Hcj:
        return new GradientPaletteMarkList
        {
          Hcj( 0.00, Hue1( cm ), 0000, 10000, false ),
          Hcj( 0.15, Hue1( cm ), 10000, 7000, false ),
          Hcj( 0.35, Hue2( cm ), 10000, 3000, false ),
          Hcj( 0.65, Hue3( cm ), 10000, 2900, true ),
          Hcj( 0.80, Hue3( cm ), 10000, 4800, false ),
          Hcj( 0.90, Hue3( cm ), 10000, 6300, false ),
          Hcj( 1.00, Hue3( cm ), 0000, 10000, false ),
        };
      // Any other colour model fails when the marks are built.
      default:
        throw new InvalidOperationException( $"Unhandled color model \"{cm}\"" );
    }
    ;
  }
}
