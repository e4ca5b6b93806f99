/*
 * Builds a lightness ramp in the Hcj model. ComputeColor keeps hue and saturation fixed, scales
 * lightness by the incoming scalar, and converts the result to 16-bit RGB using the configured HCL
 * color space and gamut setting. Hue and saturation come from the first tone of the overriding
 * configuration when it is set, and from H and C otherwise. All three integers are divided by
 * 10000 before use.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the lightness component of the Hcj color model.
    /// </summary>
    public class TestHcjLightness : Palette<DummyScriptConfiguration>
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

        /// <summary>
        /// Nothing is cached, so every entry is computed directly in ComputeColor.
        /// </summary>
        protected override void InitializeCache(IFluonConfiguration fc)
        {
        }

        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            int realHue = fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneHue1.Value : H;

            int realSatu = fc.BitonalGradientPaletteOverridingConfiguration.ToneSaturation1.HasValue ?
                fc.BitonalGradientPaletteOverridingConfiguration.ToneSaturation1.Value : C;

            double step = 10000.0;

            double hu = realHue / step;
            double sa = realSatu / step;
            // With J at 10000, a scalar of 0.5 gives 0.5 × 10000 / 10000 = 0.5, so lightness
            // follows the scalar one to one.
            double li = scalar * J / step;

            var rgb = Rgb16Bits.FromRgbScalar(HcjConverter.ToRgb(new Hcj(hu, sa, li), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }

        protected int H { get; } = 8000;
        protected int C { get; } = 10000;
        protected int J { get; } = 10000;
    }
}
