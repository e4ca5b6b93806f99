/*
 * Turns the bitonal gradient palette into one with a single hue. A derived class supplies ToneHue
 * for each color model. GetSpecificConfiguration copies that hue into the edge, first-tone and
 * tint hue fields and fills the optional saturation, lightness and shift fields, then calls
 * MakeMonotonal. GetPaletteConfiguration sets the palette variant, which defaults to Specific. The
 * block of overwrites is skipped only when the class reports its own variant marks and the variant
 * read through PX.OC is Specific; in that case the base configuration is returned unchanged.
 */
using ColorManagement;
using Lanralor.Dependz.Configuration;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Represents a monotonal gradient palette with a specific overall hue.
    /// </summary>
    /// <remarks>A bitonal gradient comprises two different gradients, one below an inflection point I, and one above.</remarks>
    /// <typeparam name="TScriptConfiguration">Type of the used script configuration.</typeparam>
    public abstract class MonotonalGradientPalette<TScriptConfiguration> : BitonalGradientPalette<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        protected abstract int                    ToneHue( ColorModelName colorModel );
        protected virtual bool                    HasSpecificVariantMarks => false;
        protected virtual PaletteVariant          PaletteVariant => PaletteVariant.Specific;
        /// <summary>
        /// These optional values return null by default, and null is assigned to the configuration
        /// unchanged.
        /// </summary>
        protected virtual int?                    EdgesSaturation( ColorModelName colorModel ) => null;
        protected virtual int?                    EdgesLightness( ColorModelName colorModel ) => null;
        protected virtual int?                    ToneHueEndShift( ColorModelName colorModel ) => null;
        protected virtual int?                    ToneLightnessStart( ColorModelName colorModel ) => null;
        protected virtual int?                    TintSaturation( ColorModelName colorModel ) => null;
        protected virtual int?                    TintLightness( ColorModelName colorModel ) => null;

        protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
        {
            IPaletteConfiguration pc = base.GetPaletteConfiguration( fc );

            pc.PaletteVariant = PaletteVariant;

            return pc;
        }

        protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
        {
            IBitonalGradientPaletteConfiguration pc = base.GetSpecificConfiguration( fc, paletteContext );

            ColorModelName colorModel = paletteContext.OC.ColorModel.Value;
            
            // With the default HasSpecificVariantMarks of false, the condition is always true and
            // the overwrite always runs. If a derived class returns true and the variant is
            // Specific, both tests fail and the block is skipped. The variant here is read from
            // PX.OC, not from the paletteContext parameter.
            if( !HasSpecificVariantMarks || PX.OC.PaletteVariant != PaletteVariant.Specific )
            {
                // The hue is read once and reused for the edges, the first tone and the tint, so
                // all three share exactly one hue.
                int hue = ToneHue( colorModel );

                pc.EdgesHue = hue;
                pc.EdgesSaturation = EdgesSaturation( colorModel );
                pc.EdgesLightness = EdgesLightness( colorModel );

                pc.ToneHue1 = hue;
                pc.ToneHue1EndShift = ToneHueEndShift( colorModel );
                pc.ToneLightness1Start = ToneLightnessStart( colorModel );

                pc.TintHue = hue;
                pc.TintSaturation = TintSaturation( colorModel );
                pc.TintLightness = TintLightness( colorModel );

                // MakeMonotonal is called last so that it sees every field assigned above.
                pc.MakeMonotonal();
            }

            return pc;
        }
    }
}
