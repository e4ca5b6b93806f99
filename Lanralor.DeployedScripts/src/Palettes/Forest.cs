// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Caramel paired with a forest tone. It also supplies its own hand-tuned marks for Hcl.
/// </summary>
public class Forest : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    // The VAlt variant sets no tones, so it keeps whatever the base configuration gave. Every
    // other variant takes the default case.
    switch( PX.OC.PaletteVariant )
    {
      default:
        bgpc.ForestTone1( cm );
        bgpc.CaramelTone2( cm );
        break;
      case PaletteVariant.VAlt:
        break;
    }

    return bgpc;
  }

  protected override IGradientPaletteMarkList GetSpecificVariantMarks( IFluonConfiguration fc )
  {
    // Only Hcl is handled, and any other model throws. Positions rise from 0 to 1, and both ends
    // have lightness 0.
    var cm = PX.OC.ColorModel.Value;
    switch( cm )
    {
      case ColorModelName.Hcl:
        // The marks are written as fractions 0..1 with hue, saturation and lightness on a 0..10000
        // scale. The mark at 0.6000 is the one flagged true.
        return new BitonalGradientPaletteVariant( fc, PX, BGPC,
          new BitonalGradientPaletteToneMarkDatas
          {
            { 0.0000, 2800, 10000,    0, false },
            { 0.1000, 2800, 10000,  650, false },
            { 0.2167, 2800, 10000, 3050, false },
            { 0.3333, 2800, 10000, 7600, false },
            { 0.4500, 2800, 10000, 9100, false },
            { 0.6000, 1050, 10000,10000, true },
            { 0.7500, 1050, 10000, 7100, false },
            { 0.8167,  950,  9000, 5200, false },
            { 0.8833,  850, 10000, 3200, false },
            { 0.9500,  750, 10000, 1600, false },
            { 1.0000,  750, 10000,    0, false },
          }, true ).ToMarkList();
      default:
        throw new InvalidOperationException( $"Unhandled color model \"{cm}\"" );
    }
    ;
  }
}
