/*
 * Turns a pixel's color determinant into RGB by building an Hcj value from Support, a fixed 1 and
 * Main, then converting it.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Lanralor.DeployedScripts.ColorExtractors
{
    public class HcjLightnessHue : ColorExtractor<DummyScriptConfiguration>
    {
        public override string Description => "RGB( HCJ( rc.support, 1, rc.main ) )";

        public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            // With the middle component pinned at 1, only Support and Main vary the color; the
            // scalar RGB is wrapped as a PixelRgbColor.
            return new ExtractedColor(

                PixelRgbColor.FromRgbScalar
                (
                    HcjConverter.ToRgb(new Hcj(a.Support, 1, a.Main))
                )
            );
        }
    }
}
