/*
 * Four HSL marks, placed from position 0 to 1. Both end marks are hue 0, saturation 0 and
 * lightness 10000, so the gradient starts and ends at the same color. Only the mark at 0.6725 is
 * flagged true.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Ultrafractal2 palette.
    /// </summary>
    public class Ultrafractal2 : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
        {
            var gm = new GradientPaletteMarkList();
            gm.Add(this.Hsl(0.0, 0, 0, 10000, false));
            gm.Add(this.Hsl(0.425, 9000, 5300, 2100, false));
            gm.Add(this.Hsl(0.6725, 5700, 4400, 3100, true));
            gm.Add(this.Hsl(1, 0, 0, 10000, false));
            return gm;
        }
    }
}
