/*
 * Colors a pixel through HSL, with hue from Support, full saturation and lightness from Main, then
 * converts the result to RGB.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Lanralor.DeployedScripts.ColorExtractors
{
    public class HslLightnessHue : ColorExtractor<DummyScriptConfiguration>
    {
        public override string Description => "RGB( HCJ( rc.support, 1, rc.main ) )";

        public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            // Only the order of Support and Main differs from HslHueLightness, and swapping them
            // changes which value drives hue.
            return new ExtractedColor(

                PixelRgbColor.FromRgbScalar
                (
                    HslConverter.ToRgb(new Hsl(a.Support, 1, a.Main))
                )
            );
        }
    }
}
