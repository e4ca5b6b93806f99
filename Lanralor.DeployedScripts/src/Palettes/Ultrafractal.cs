/*
 * Six HSL marks for the gradient base class, placed from position 0 to 1. Both end marks have all
 * components at zero, so the gradient starts and ends at the same color. Only the mark at 0.55 is
 * flagged true in its last argument.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Ultrafractal palette.
    /// </summary>
    public class Ultrafractal : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            var gm = new GradientPaletteMarkList();
            gm.Add(this.Hsl(0.0, 0, 0, 0, false));
            gm.Add(this.Hsl(0.15, 6700, 10000, 2000, false));
            gm.Add(this.Hsl(0.3, 6700, 7100, 4700, false));
            gm.Add(this.Hsl(0.55, 1050, 10000, 9700, true));
            gm.Add(this.Hsl(0.8, 1050, 10000, 5200, false));
            gm.Add(this.Hsl(1, 0, 0, 0, false));
            return gm;
        }
    }
}
