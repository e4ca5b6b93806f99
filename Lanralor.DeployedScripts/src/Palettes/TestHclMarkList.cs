/*
 * Supplies nine Hcl marks to the gradient base class, all sharing one hue and saturation 10000.
 * Lightness is mirrored around position 0.5. It rises through 0, 1531, 2607 and 4318 to 10000 at
 * 0.5, then falls back through the same values to 0 at position 1, so the gradient is symmetric.
 * The hue is the overriding configuration's first tone hue when set, and Hue1 otherwise.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test HCL gradient.
    /// </summary>
    public class TestHclMarkList : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Fallback hue, used only when ToneHue1 has no value.
        /// </summary>
        protected int Hue1 => 7700;
        protected int Hue2 => 6900;
        protected int Saturation1 => 10000;
        /// <summary>
        /// Saturation2 and Saturation3 are defined through Saturation1, so editing Saturation1
        /// changes all three.
        /// </summary>
        protected int Saturation2 => Saturation1;
        protected int Saturation3 => Saturation1;
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : Hue1;

            var gm = new GradientPaletteMarkList();
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.0, h: realHue, s: Saturation1, l: 0, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.1, h: realHue, s: Saturation1, l: 1531, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.2, h: realHue, s: Saturation1, l: 2607, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.35, h: realHue, s: Saturation1, l: 4318, ColorModelName.Hcl, isTint: false));
            // The lightness peak at the midpoint is the only mark flagged as a tint.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.5, h: realHue, s: Saturation1, l: 10000, ColorModelName.Hcl, isTint: true));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.65, h: realHue, s: Saturation1, l: 4318, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.8, h: realHue, s: Saturation1, l: 2607, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.9, h: realHue, s: Saturation1, l: 1531, ColorModelName.Hcl, isTint: false));
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 1, h: realHue, s: Saturation1, l: 0, ColorModelName.Hcl, isTint: false));

            return gm;
        }
    }
}
