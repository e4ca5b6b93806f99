/*
 * Builds a lightness ramp in the Hclab model. Hue comes from the overriding configuration's first
 * tone, or from H when unset. Chroma is fixed at C / 10000 and has no override. Lightness is
 * scalar × L / 10000, and the result is converted through the configured HCL color space and gamut
 * setting to 16-bit RGB.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the lightness component of the Hclab color model.
    /// </summary>
    public class TestHclabLightness : Palette<DummyScriptConfiguration>
    {
        public override int FullSize
        {
            get
            {
                return 65536;
            }
        }

        public override int QuickSize
        {
            get
            {
                return 256;
            }
        }

        protected override void InitializeCache(IFluonConfiguration fc)
        {
        }

        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : H;

            double step = 10000.0;

            double hu = realHue / step;
            double sa = C / step;
            // With L at 10000, a scalar of 0.25 gives lightness 0.25. Lowering L compresses the
            // ramp: with L at 5000 the same scalar gives 0.125.
            double li = scalar * L / step;

            var rgb = Rgb16Bits.FromRgbScalar(HclabConverter.ToRgb(new Hcl(hu, sa, li), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }

        protected int H { get; } = 7600;
        protected int C { get; } = 10000;
        protected int L { get; } = 10000;
    }
}
