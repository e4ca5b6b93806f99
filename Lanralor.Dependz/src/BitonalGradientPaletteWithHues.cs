/*
 * Lets a derived palette supply two tone hues for each color model and writes them into the
 * palette configurations. GetPaletteConfiguration sets the reduced-color kaleidoscope mode and the
 * palette variant. GetSpecificConfiguration sets the two tone hues and their end shifts, choosing
 * values by the color model in paletteContext.OC. Both overrides take the base result first and
 * then overwrite these fields, so whatever the base put there is replaced.
 */
using ColorManagement;
using System;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Represents a bitonal gradient palette with similar hues across the gamut.
    /// </summary>
    /// <remarks>A bitonal gradient comprises two different gradients, one below an inflection point I, and one above.</remarks>
    /// <typeparam name="TScriptConfiguration">Type of the used script configuration.</typeparam>
    public abstract class BitonalGradientPaletteWithHues<TScriptConfiguration> :
        BitonalGradientPalette<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Hue for the first tone, below the inflection point; the second hue covers the part above
        /// it.
        /// </summary>
        protected abstract int                    ToneHue1( ColorModelName colorModel );
        protected abstract int                    ToneHue2( ColorModelName colorModel );
        protected virtual ReducedColorKaleidoscopeMode ReducedColorKaleidoscope => ReducedColorKaleidoscopeMode.None;
        protected virtual PaletteVariant           PaletteVariant => PaletteVariant.EdgesDarkMiddleSoft;
        /// <summary>
        /// End shifts default to 0, so a derived class that overrides only the hues gets no shift.
        /// </summary>
        protected virtual int                      ToneHue1EndShift( ColorModelName colorModel ) => 0;
        protected virtual int                      ToneHue2EndShift( ColorModelName colorModel ) => 0;

        protected override IPaletteConfiguration GetPaletteConfiguration( IFluonConfiguration fc )
        {
            IPaletteConfiguration pc = base.GetPaletteConfiguration( fc );

            pc.ReducedColorKaleidoscope = ReducedColorKaleidoscope;
            pc.PaletteVariant = PaletteVariant;

            return pc;
        }

        protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration( IFluonConfiguration fc, IPaletteContext paletteContext )
        {
            IBitonalGradientPaletteConfiguration pc = base.GetSpecificConfiguration( fc, paletteContext );

            // Every hue callback below receives this same color model, so a derived class can
            // return different hues for each model.
            ColorModelName colorModel = paletteContext.OC.ColorModel.Value;

            pc.ToneHue1 = ToneHue1( colorModel );
            pc.ToneHue1EndShift = ToneHue1EndShift( colorModel );
            pc.ToneHue2 = ToneHue2( colorModel );
            pc.ToneHue2EndShift = ToneHue2EndShift( colorModel );

            return pc;
        }
    }
}
