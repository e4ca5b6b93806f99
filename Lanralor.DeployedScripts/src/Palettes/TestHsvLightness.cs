/*
 * Builds an HSV ramp in which both saturation and value move with the scalar. Hue comes from the
 * overriding configuration's first tone, or from H when unset. Saturation falls linearly from S /
 * 10000 at scalar 0 to 0 at scalar 1. Value equals V / 10000 from scalar 0.5 upward and is shaped
 * by PowA below that.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the lightness component of the Hsv color model.
    /// </summary>
    public class TestHsvLightness : Palette<DummyScriptConfiguration>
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
            // With S at 10000, a scalar of 0.25 gives saturation 0.75 × 10000 / 10000 = 0.75.
            double sa = ((1.0 - scalar)) * S / step;
            // For scalar 0.5 and above the factor is 1, so value is V / 10000 = 1. Below 0.5, PowA
            // receives 2 × scalar, which runs from 0 up to 1.
            double v = ((scalar < 0.5 ? Got.Libraries.MathLib.PowA(2.0 * scalar,0.25) : 1)) * V / step;

            var rgb = Rgb16Bits.FromRgbScalar(HsvConverter.ToRgb(new Hsv(hu, sa, v)));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }

        protected int H { get; } = 800;
        protected int S { get; } = 10000;
        protected int V { get; } = 10000;
    }
}
