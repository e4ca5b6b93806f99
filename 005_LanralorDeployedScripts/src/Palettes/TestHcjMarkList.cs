using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test HCJ gradient.
    /// </summary>
    public class TestHcjMarkList : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected int H => 8000;
        protected int C => 2000;

        /// <summary>
        /// Marks use a fixed hue of 2000 up to position 0.2, then 1200 at the centre and 7250 after
        /// it. The configured hue overrides are not used by these marks.
        /// </summary>
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : H;

            int realHue2 = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue2.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue2.Value : H;

            // Positions must rise from 0 to 1. Both ends have j = 0, so the gradient starts and
            // ends at zero lightness.
            var gm = new GradientPaletteMarkList();
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.0, h: 2000, c: 10000, j: 0, ColorModelName.Hcj, isHalfT: false)); //black
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.02, h: 2000, c: 1000, j: 96, ColorModelName.Hcj, isHalfT: false)); //very dark blue
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.1, h: 2000, c: 1000, j: 320, ColorModelName.Hcj, isHalfT: false)); //strong blue
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.2, h: 2000, c: 1000, j: 440, ColorModelName.Hcj, isHalfT: false)); //intense purple
            // This is the only mark with isHalfT set, and it is the single full-lightness peak at
            // 0.5.
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.5, h: 1200, c: 10000, j: 10000, ColorModelName.Hcj, isHalfT: true)); //white red
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.6, h: 7250, c: 10000, j: 560, ColorModelName.Hcj, isHalfT: false)); //orange
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.7, h: 7250, c: 10000, j: 360, ColorModelName.Hcj, isHalfT: false)); //yellow
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 0.85, h: 7250, c: 1800, j: 160, ColorModelName.Hcj, isHalfT: false)); //greenish yellow
            gm.Add(PaletteExtensions.GetFixedMarkFromTypeableColor(position: 1, h: 7250, c: 10000, j: 0, ColorModelName.Hcj, isHalfT: false)); //black
            return gm;
        }
    }
}
