/*
 * Fills the whole palette with one Hcj color. ComputeColor ignores the scalar and takes hue and
 * saturation from the overriding configuration's first tone, or from H and C when those are unset.
 * It fixes lightness at J and converts through the configured HCL color space and gamut setting to
 * 16-bit RGB.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test a solid color of the Hcj color model.
    /// </summary>
    public class TestHcjSolidHue : Palette<DummyScriptConfiguration>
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
        /// No cache is kept, and each entry is computed directly.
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
            // Lightness does not depend on the scalar: 500 / 10000 = 0.05 for every entry.
            double li = J / step;

            var rgb = Rgb16Bits.FromRgbScalar(HcjConverter.ToRgb(new Hcj(hu, sa, li), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }

        /// <summary>
        /// After division by 10000 in ComputeColor, these defaults give hue 0.22, saturation 0.5
        /// and lightness 0.05.
        /// </summary>
        protected int H { get; } = 2200;
        protected int C { get; } = 5000;
        protected int J { get; } = 500;
    }
}
