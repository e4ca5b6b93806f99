/*
 * Builds a lightness ramp in the HSL model. Hue comes from the overriding configuration's first
 * tone, or from H when unset. Saturation is S / 10000 = 0.8, and lightness is scalar × L / 10000.
 * Unlike the Hcl-based ramps, this conversion takes no color space or gamut setting from the
 * configuration.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the lightness component of the Hsl color model.
    /// </summary>
    public class TestHslLightness : Palette<DummyScriptConfiguration>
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
            double sa = S / step;
            // With L at 10000, a scalar of 0 gives lightness 0 and a scalar of 1 gives lightness
            // 1.
            double li = scalar * L / step;

            var rgb = Rgb16Bits.FromRgbScalar(HslConverter.ToRgb(new Hsl(hu, sa, li), false));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }

        /// <summary>
        /// The default hue of 500 becomes 0.05 after division by 10000.
        /// </summary>
        protected int H { get; } = 500;
        protected int S { get; } = 8000;
        protected int L { get; } = 10000;
    }
}
