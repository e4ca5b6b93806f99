// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Pairs a forest tone, given the extra arguments 250 and 0, with viridian, and hand-sets its own
/// marks for Hcl.
/// </summary>
public class ForestEnchanted : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    // Variant VAlt keeps whatever tones the base configuration has; all other variants set both
    // tones.
    switch( PX.OC.PaletteVariant )
    {
      default:
        bgpc.ForestTone1( cm, 250, 0 );
        bgpc.ViridianTone2( cm );
        break;
      case PaletteVariant.VAlt:
        break;
    }

    return bgpc;
  }

  protected override IGradientPaletteMarkList GetSpecificVariantMarks( IFluonConfiguration fc )
  {
    // Only Hcl is supported. The hue goes 2800, then 900, 4000 and 4300 across the gradient. Both
    // ends have lightness 0.
    var cm = PX.OC.ColorModel.Value;
    switch( cm )
    {
      case ColorModelName.Hcl:
        // Unlike ForestDream, every hue, saturation and lightness here is a literal, so the edge
        // and tint settings are not read; only the 0.4900 mark is flagged true.
        return new BitonalGradientPaletteVariant( fc, PX, BGPC,
          new BitonalGradientPaletteToneMarkDatas
          {
            { 0.0000, 2800, 10000,    0, false },
            { 0.1000, 2800, 10000,  650, false },
            { 0.2167, 2800, 10000, 3050, false },
            { 0.3333, 2800, 10000, 7600, false },
            { 0.4900, 2800, 10000, 9650, true },
            { 0.6000,  900, 10000, 5200, false },
            { 0.7500, 4000, 10000, 7100, false },
            { 0.8167, 4300,  7700, 5200, false },
            { 0.8833, 4300, 10000, 3200, false },
            { 0.9500, 4300, 10000, 1600, false },
            { 1.0000, 4300, 10000,    0, false },
          }, true ).ToMarkList();
      // Any model other than Hcl throws here with the model's name.
      default:
        throw new InvalidOperationException( $"Unhandled color model \"{cm}\"" );
    }
    ;
  }
}
