/*
 * Builds the pixel color in whichever model the palette override names: HSL, Hcj or Hcl. Each is
 * built with Support first, 1 in the middle and Main last, so extracted colors follow the
 * palette's model.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Lanralor.DeployedScripts.ColorExtractors
{
    public class HslLightnessHueForPaletteColorModel : ColorExtractor<DummyScriptConfiguration>
    {
        public override string Description => "RGB( HSL/HCJ/HCL( rc.support, 1, rc.main ) )";

        public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            PixelRgbColor color;

            // GetValueOrDefault turns an unset model into the enum's default value, which is then
            // matched like any explicit model.
            switch(fc.PaletteOverridingConfiguration.ColorModel.GetValueOrDefault())
            {
                case ColorModelName.Hsl:

                    color = PixelRgbColor.FromRgbScalar
                    (
                        HslConverter.ToRgb(new Hsl(a.Support, 1, a.Main))
                    );
                    break;

                case ColorModelName.Hcj:

                    color = PixelRgbColor.FromRgbScalar
                    (
                        HcjConverter.ToRgb(new Hcj(a.Support, 1, a.Main))
                    );
                    break;

                case ColorModelName.Hcl:

                    color = PixelRgbColor.FromRgbScalar
                    (
                        HcluvConverter.ToRgb(new Hcl(a.Support, 1, a.Main))
                    );
                    break;

                // Any model other than these three throws InvalidOperationException naming the
                // model, so a value added to ColorModelName needs its own case here.
                default: throw new InvalidOperationException($"Unhandled color model \"{fc.PaletteOverridingConfiguration.ColorModel.GetValueOrDefault()}\"");
            }

            return new ExtractedColor(color);
        }
    }
}
