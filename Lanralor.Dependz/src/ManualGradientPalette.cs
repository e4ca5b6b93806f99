/*
 * Gradient palette whose marks are the active marks of the manual list held in fc, interpolated
 * however the monotone cubic base chooses.
 */
using Lanralor.Dependz.Configuration;

namespace Lanralor.Dependz
{
    public class ManualGradientPalette : MonotoneCubicGradientPalette<DummyScriptConfiguration>
    {
        protected override IGradientPaletteMarkList GetMarks(IFluonConfiguration fc)
            => PaletteExtensions.GetActiveMarks<GradientPaletteMarkList>(fc.ManualPaletteGradientMarks, false);
    }
}
