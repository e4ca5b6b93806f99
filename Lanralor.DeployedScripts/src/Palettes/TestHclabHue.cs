/*
 * Sweeps the hue of the Hclab model across the palette. The scalar becomes the hue directly,
 * chroma stays at 1 and lightness stays at 0.5. Each color is converted through the configured HCL
 * color space and gamut setting to 16-bit RGB.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes
{
    /// <summary>
    /// Test the hue component of the Hclab color model.
    /// </summary>
    public class TestHclabHue : Palette<DummyScriptConfiguration>
    {
        public override int FullSize
        {
            get
            {
                return 10000;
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
            // The scalar is used as the hue without any scaling, so it is checked before use.
            Got.Libraries.MathLib.ValidateUnitaryScalar(scalar);

            double hu = scalar;
            // Chroma and lightness stay the same for every entry, so only the hue changes.
            int sa = 1;
            double li = 0.5;

            var rgb = Rgb16Bits.FromRgbScalar(HclabConverter.ToRgb(new Hcl(hu, sa, li), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace));

            return PixelRgbColor.FromRgb16Bits(rgb.R, rgb.G, rgb.B);
        }
    }
}
