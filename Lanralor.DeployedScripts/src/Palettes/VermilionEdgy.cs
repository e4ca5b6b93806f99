// #lib PaletteToneExtensions
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes
{
   /// <summary>
   /// Builds a bitonal gradient from one fixed hue of 300 and lightness marks mirrored around the
   /// centre. Marks can only be built for the Hsv color model.
   /// </summary>
   public class VermilionEdgy : BitonalGradientPalette<DummyScriptConfiguration>
   {
      /// <summary>
      /// Starts from the base configuration. For any variant other than Straight, it overrides edge
      /// lightness, applies both vermilion tone extensions and sets tint lightness. A Straight
      /// variant gets the base configuration back unchanged.
      /// </summary>
      protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc , IPaletteContext paletteContext )
      {
         var bgConfig = base.GetSpecificConfiguration( fc , paletteContext );
         var colorModel = paletteContext.OC.ColorModel.Value;
         if( PX.OC.PaletteVariant is not PaletteVariant.Straight )
         {
            // Edges are pinned to 10000, the same value the mark list falls back to when edge
            // lightness is unset.
            bgConfig.EdgesLightness = 10000;
            bgConfig.VermilionTone1( colorModel );
            bgConfig.VermilionTone2( colorModel );
            // Picks 6500 or 5500 according to the color model.
            bgConfig.TintLightness = colorModel.SelectForColorModel( 6500 , 5500 );
         }
         return bgConfig;
      }

      /// <summary>
      /// Builds nine marks mirrored around 0.5, with lightness climbing 6500, 8300, 9500 toward the
      /// centre. The centre mark takes the configured tint saturation and lightness, or 10000 and
      /// 6500 when they are unset.
      /// </summary>
      protected override IGradientPaletteMarkList GetSpecificVariantMarks( IFluonConfiguration fc )
      {
         var colorModel = PX.OC.ColorModel.Value;
         var tintSaturation = 10000;
         var tintLightness = 6500;
         var edgesSaturation = BGPC.OC.EdgesSaturation.GetValueOrDefault( 10000 );
         var edgesLightness = BGPC.OC.EdgesLightness.GetValueOrDefault( 10000 );
         // Every mark shares this hue, so only saturation and lightness vary along the gradient.
         var hue = 300;

         switch( colorModel )
         {
            case ColorModelName.Hsv:
               var hsvVariant = new BitonalGradientPaletteVariant( fc , PX , BGPC , new BitonalGradientPaletteToneMarkDatas()
               {
                  { 0.0 , hue , edgesSaturation , edgesLightness },
                  { 0.15 , hue , tintSaturation , 6500 },
                  { 0.35 , hue , tintSaturation , 8300 },
                  { 0.45 , hue , tintSaturation , 9500 },
                  { 0.50 , hue , BGPC.OC.TintSaturation.GetValueOrDefault( tintSaturation ) , BGPC.OC.TintLightness.GetValueOrDefault( tintLightness ) , true },
                  { 0.55 , hue , tintSaturation , 9500 },
                  { 0.65 , hue , tintSaturation , 8300 },
                  { 0.85 , hue , tintSaturation , 6500 },
                  { 1.0 , hue , edgesSaturation , edgesLightness },
               } , true );

               return hsvVariant.ToMarkList();
            // Only Hsv has marks here; any other color model fails at mark-building time instead
            // of rendering.
            default:
               throw new InvalidOperationException( $"Unhandled color model \"{colorModel}\"" );
         }
      }
   }
}
