/*
 * Supplies nine HSL marks to the gradient base class, all sharing one hue and saturation 10000.
 * Lightness mirrors around position 0.5. It rises through 0, 2500, 3800 and 6000 to 10000 at 0.5,
 * then steps back down the same values to 0 at position 1. The hue is the overriding
 * configuration's first tone hue when set, and Hue1 otherwise, so one override recolors every
 * mark.
 */
using ColorManagement.ColorModels;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the HSL color model with mark lists.
    /// </summary>
    public class TestHslMarkList : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Fallback hue for all marks, used when ToneHue1 has no value.
        /// </summary>
        protected int Hue1 => 7400;
        protected int Hue2 => 6900;
        protected int Saturation1 => 10000;
        /// <summary>
        /// Saturation2 and Saturation3 follow Saturation1, so editing Saturation1 changes all
        /// three.
        /// </summary>
        protected int Saturation2 => Saturation1;
        protected int Saturation3 => Saturation1;
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : Hue1;

            var gm = new GradientPaletteMarkList();
            // The ascending positions start at 0 and end at 1, and both end marks use lightness 0.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.0, h: realHue, s: Saturation1, l: 0, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.1, h: realHue, s: Saturation1, l: 2500, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.2, h: realHue, s: Saturation1, l: 3800, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.35, h: realHue, s: Saturation1, l: 6000, ColorModelName.Hsl, isTint: false));
            // The lightness-10000 mark at the midpoint is the only one flagged as a tint.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.5, h: realHue, s: Saturation1, l: 10000, ColorModelName.Hsl, isTint: true));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.65, h: realHue, s: Saturation1, l: 6000, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.8, h: realHue, s: Saturation1, l: 3800, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.9, h: realHue, s: Saturation1, l: 2500, ColorModelName.Hsl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 1, h: realHue, s: Saturation1, l: 0, ColorModelName.Hsl, isTint: false));

            return gm;
        }
    }
}
