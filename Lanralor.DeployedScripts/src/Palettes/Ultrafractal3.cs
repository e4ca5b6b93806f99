/*
 * Five HSL marks, placed from position 0 to 1. The first and last marks are identical (2700, 3800,
 * 1800), so the gradient returns to its starting color. Only the mark at 0.48 is flagged true.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Ultrafractal3 palette.
    /// </summary>
    public class Ultrafractal3 : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            var gm = new GradientPaletteMarkList();
            gm.Add(this.Hsl(0.0, 2700, 3800, 1800, false));
            gm.Add(this.Hsl(0.09, 2900, 5900, 2200, false));
            gm.Add(this.Hsl(0.48, 1250, 9800, 5700, true));
            gm.Add(this.Hsl(0.9, 8900, 10000, 1000, false));
            gm.Add(this.Hsl(1, 2700, 3800, 1800, false));
            return gm;
        }
    }
}
