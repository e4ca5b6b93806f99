/*
 * Colors a pixel through HSL, with hue from Main, full saturation and lightness from Support, then
 * converts the result to RGB.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Lanralor.DeployedScripts.ColorExtractors
{
    public class HslHueLightness : ColorExtractor<DummyScriptConfiguration>
    {
        public override string Description => "RGB( HSL( rc.main, 1, rc.support ) )";

        public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            // Because saturation is pinned at 1, the two determinant values span only hue and
            // lightness.
            return new ExtractedColor(

                PixelRgbColor.FromRgbScalar
                (
                    HslConverter.ToRgb(new Hsl(a.Main, 1, a.Support))
                )
            );
        }
    }
}
