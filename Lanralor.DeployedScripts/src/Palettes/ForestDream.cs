// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.DeployedScripts.Libraries;
using Got.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

public class ForestDream : BitonalGradientPalette<Dependz.Configuration.DummyScriptConfiguration>
{
  /// <summary>
  /// Runs the base checks first, then rejects an overriding PaletteS1 below 0, above 10000 or with
  /// a fractional part; a null PaletteS1 passes because the type pattern does not match.
  /// </summary>
  public override void Validate( IFluonConfiguration fc )
  {
    base.Validate( fc );

    var psc = fc.PaletteOverridingConfiguration;
    if( psc.PaletteS1 is double d &&
       ( d < 0 || d > 10000 || !d.IsInteger() ) )
      throw new ArgumentException( $"{nameof( ForestDream )}: PaletteS1 < 0 || PaletteS1 > {10000}|| !IsInteger( PaletteS1 )" );
  }

  protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
  {
    var paletteConfiguration = base.GetPaletteConfiguration( fc );
    // This 7700.0 later becomes the saturation of the 0.8167 mark through the int cast in
    // GetSpecificVariantMarks.
    paletteConfiguration.PaletteS1 = 7700.0;
    return paletteConfiguration;
  }

  protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
  {
    var bgpc = base.GetSpecificConfiguration( fc, paletteContext );
    var cm = paletteContext.OC.ColorModel.Value;
    // Variant VAlt leaves the base tones untouched; every other variant sets the forest tone first
    // and lavender second.
    switch( PX.OC.PaletteVariant )
    {
      default:
        bgpc.ForestTone1( cm );
        bgpc.LavenderTone2( cm );
        break;
      case PaletteVariant.VAlt:
        break;
    }

    return bgpc;
  }

  protected override IGradientPaletteMarkList GetSpecificVariantMarks( IFluonConfiguration fc )
  {
    var cm = PX.OC.ColorModel.Value;
    int h1 = 2800;
    int h2 = 7400;
    // Unset values fall back to 10000, 0, 10000 and 9800; the edge pair feeds the 0.0000 and
    // 1.0000 marks, and the tint pair feeds the 0.4900 mark.
    var es = BGPC.OC.EdgesSaturation.GetValueOrDefault( 10000 );
    var el = BGPC.OC.EdgesLightness.GetValueOrDefault( 0 );
    var ts = BGPC.OC.TintSaturation.GetValueOrDefault( 10000 );
    var tl = BGPC.OC.TintLightness.GetValueOrDefault( 9800 );
    // Value throws if PaletteS1 is null; the cast truncates, so 7700.0 gives 7700.
    int markSaturation = (int)PX.OC.PaletteS1!.Value;
    // Only Hcl is supported. The marks switch from hue h1 to h2 between 0.6000 and 0.7500.
    switch( cm )
    {
      case ColorModelName.Hcl:
        return new BitonalGradientPaletteVariant( fc, PX, BGPC,
          new BitonalGradientPaletteToneMarkDatas
          {
            { 0.0000, h1,   es,  el, false },
            { 0.1000, h1, 10000, 650, false },
            { 0.2167, h1, 10000, 3050, false },
            { 0.3333, h1, 10000, 7600, false },
            { 0.4900, h1,   ts, tl, true },
            { 0.6000, h1, 10000, 5200, false },
            { 0.7500, h2, 10000, 7100, false },
            { 0.8167, h2, markSaturation, 5200, false },
            { 0.8833, h2, 10000, 3200, false },
            { 0.9500, h2, 10000, 1600, false },
            { 1.0000, h2,   es,  el, false },
          }, true ).ToMarkList();
      // Any model other than Hcl ends here, with the model's name in the message.
      default:
        throw new InvalidOperationException( $"Unhandled color model \"{cm}\"" );
    }
    ;
  }
}
