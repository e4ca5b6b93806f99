/*
 * Looks up a palette color from the determinant's Main value: the active palette maps it to an
 * index, and the result keeps both the value and the index.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;

namespace Lanralor.DeployedScripts.ColorExtractors
{
    public class Palette : ColorExtractor<DummyScriptConfiguration>
    {
        public override string Description => "Palette[ rc ]";

        public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            double x = a.Main;
            int i = fx.ActivePalette.GetColorIndex(x);
            return new ExtractedColor(fx.ActivePalette.GetColor(i), x, i);
        }
    }
}
