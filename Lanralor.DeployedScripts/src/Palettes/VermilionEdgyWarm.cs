// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes
{
   /// <summary>
   /// Keeps the same hue and Hsv-only marks as the non-Warm palette. Here edges default to 9400,
   /// and lightness dips steeply just inside each edge.
   /// </summary>
   public class VermilionEdgyWarm : BitonalGradientPalette<DummyScriptConfiguration>
   {
      /// <summary>
      /// Follows the same flow as the non-Warm version. The Straight variant gets the base
      /// configuration untouched; any other variant has its edges, both vermilion tones and tint
      /// lightness overridden.
      /// </summary>
      protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc , IPaletteContext paletteContext )
      {
         var bgConfig = base.GetSpecificConfiguration( fc , paletteContext );
         var colorModel = paletteContext.OC.ColorModel.Value;
         if( PX.OC.PaletteVariant is not PaletteVariant.Straight )
         {
            // Edge lightness is 9400 or 9300 depending on the color model, and 9400 also matches
            // the fallback used when building marks.
            bgConfig.EdgesLightness = colorModel.SelectForColorModel( 9400 , 9300 );
            bgConfig.VermilionTone1( colorModel );
            bgConfig.VermilionTone2( colorModel );
            bgConfig.TintLightness = colorModel.SelectForColorModel( 6500 , 5500 );
         }
         return bgConfig;
      }

      /// <summary>
      /// Builds eleven marks mirrored around 0.5. For example, with edge lightness unset, lightness
      /// is 9400 at 0.0, drops to 1200 at 0.05, then rises through 3800, 7000 and 9500 to the
      /// centre mark. That centre mark uses the configured tint saturation and lightness, or 10000
      /// and 6500 when they are unset.
      /// </summary>
      protected override IGradientPaletteMarkList GetSpecificVariantMarks( IFluonConfiguration fc )
      {
         var colorModel = PX.OC.ColorModel.Value;
         var tintSaturation = 10000;
         var tintLightness = 6500;
         var edgesSaturation = BGPC.OC.EdgesSaturation.GetValueOrDefault( 10000 );
         var edgesLightness = BGPC.OC.EdgesLightness.GetValueOrDefault( 9400 );
         // Fixed hue for all marks, so only saturation and lightness shape the gradient.
         var hue = 300;

         switch( colorModel )
         {
            case ColorModelName.Hsv:
               var hsvVariant = new BitonalGradientPaletteVariant( fc , PX , BGPC , new BitonalGradientPaletteToneMarkDatas()
               {
                  { 0.0 , hue , edgesSaturation , edgesLightness },
                  { 0.05 , hue , tintSaturation , 1200 },
                  { 0.20 , hue , tintSaturation , 3800 },
                  { 0.35 , hue , tintSaturation , 7000 },
                  { 0.45 , hue , tintSaturation , 9500 },
                  { 0.50 , hue , BGPC.OC.TintSaturation.GetValueOrDefault( tintSaturation ) , BGPC.OC.TintLightness.GetValueOrDefault( tintLightness ) , true },
                  { 0.55 , hue , tintSaturation , 9500 },
                  { 0.65 , hue , tintSaturation , 7000 },
                  { 0.80 , hue , tintSaturation , 3800 },
                  { 0.95 , hue , tintSaturation , 1200 },
                  { 1.0 , hue , edgesSaturation , edgesLightness },
               } , true );

               return hsvVariant.ToMarkList();
            // Unsupported color models throw rather than falling back to Hsv marks.
            default:
               throw new InvalidOperationException( $"Unhandled color model \"{colorModel}\"" );
         }
      }
   }
}
