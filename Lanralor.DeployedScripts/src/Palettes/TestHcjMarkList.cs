/*
 * Supplies nine fixed Hcj marks to the gradient base class, which builds the palette from them.
 * Positions rise from 0 to 1. The first four marks share hue 2000 and climb in lightness. The mark
 * at 0.5 reaches lightness 10000. The last four share hue 7250 and fall back to lightness 0.
 * Components are integers, in the same form the other mark lists pass to
 * GetFixedMarkFromTypeableColor.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test HCJ gradient.
    /// </summary>
    public class TestHcjMarkList : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        /// <summary>
        /// Fallback hue, used when the overriding configuration has no first or second tone hue.
        /// </summary>
        protected int H => 8000;
        protected int C => 2000;

        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : H;

            int realHue2 = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue2.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue2.Value : H;

            var gm = new GradientPaletteMarkList();
            // Both end marks have lightness 0, so the gradient starts and ends dark even though
            // their hue and saturation differ.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.0, h: 2000, s: 10000, l: 0, ColorModelName.Hcj, isTint: false)); //black
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.02, h: 2000, s: 1000, l: 96, ColorModelName.Hcj, isTint: false)); //very dark blue
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.1, h: 2000, s: 1000, l: 320, ColorModelName.Hcj, isTint: false)); //strong blue
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.2, h: 2000, s: 1000, l: 440, ColorModelName.Hcj, isTint: false)); //intense purple
            // Position 0.5 separates the hue-2000 marks from the hue-7250 marks, and it is the
            // only mark in the list with isTint set to true.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.5, h: 1200, s: 10000, l: 10000, ColorModelName.Hcj, isTint: true)); //white red
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.6, h: 7250, s: 10000, l: 560, ColorModelName.Hcj, isTint: false)); //orange
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.7, h: 7250, s: 10000, l: 360, ColorModelName.Hcj, isTint: false)); //yellow
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 0.85, h: 7250, s: 1800, l: 160, ColorModelName.Hcj, isTint: false)); //greenish yellow
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(inflection: 1, h: 7250, s: 10000, l: 0, ColorModelName.Hcj, isTint: false)); //black
            return gm;
        }
    }
}
