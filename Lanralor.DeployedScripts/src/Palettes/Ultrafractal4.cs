/*
 * Five HSL marks, placed from position 0 to 1. The first and last marks are identical (8200,
 * 10000, 950), so the gradient wraps back to its start. Only the zero-saturation mark at 0.46 is
 * flagged true.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Ultrafractal4 palette.
    /// </summary>
    public class Ultrafractal4 : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            var gm = new GradientPaletteMarkList();
            gm.Add(this.Hsl(0.0, 8200, 10000, 950, false));
            gm.Add(this.Hsl(0.0725, 8200, 8100, 1000, false));
            gm.Add(this.Hsl(0.46, 8200, 0, 10000, true));
            gm.Add(this.Hsl(0.8675, 580, 5000, 4400, false));
            gm.Add(this.Hsl(1, 8200, 10000, 950, false));
            return gm;
        }
    }
}
