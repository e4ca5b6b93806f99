/*
 * Computes palette colors directly from HCJ values, with no cache. GetSegmentColor places a scalar
 * between two segment endpoints, interpolating hue linearly and chroma and J along
 * MathLib.ScaleUnitaryDoubleCurve with the configuration's shadow and highlight powers, and
 * GetPaletteColor converts the HCJ result to a pixel through 16-bit RGB in fc's HCL color space.
 */
using Lanralor.Dependz.Color;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.Dependz
{
    public abstract class HcjPalette<TScriptConfiguration> : Palette<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        protected static PixelRgbColor GetPaletteColor(IFluonConfiguration fc, IHcj hcj)
        {
            var rgb16Bits = Rgb16Bits.FromRgbScalar(HcjConverter.ToRgb(hcj, fc.HclColorSpace, fc.BringHclInGamutOfColorSpace));
            return PixelRgbColor.FromRgb16Bits(rgb16Bits.R, rgb16Bits.G, rgb16Bits.B);
        }

        /// <summary>
        /// q is the scalar's fraction of the way from x to y: x 0.2, y 0.6 and scalar 0.4 give q
        /// 0.5 and a hue midway between hx and hy; x and y must differ.
        /// </summary>
        protected static Hcj GetSegmentColor(IFluonConfiguration fc, BitonalHclPaletteConfiguration pc, double scalar, double x, double y, double hx, double hy, double cx, double cy, double jx, double jy)
        {
            // Odd Vars
            double q = (scalar - x) / (y - x);

            // SegmentColor
            double h = hx + (hy - hx) * q;

            // Equal endpoints skip the curve and return the endpoint as it is.
            double c = cx != cy ? cx + ((cy - cx) * MathLib.ScaleUnitaryDoubleCurve(q, pc.CShadowsPower, pc.CHighlightsPower)) : cx;
            double j = jx != jy ? jx + ((jy - jx) * MathLib.ScaleUnitaryDoubleCurve(q, pc.LShadowsPower, pc.LHighlightsPower)) : jx;

            // Results
            return new Hcj(h, c, j);
        }

        protected override void InitializeCache(IFluonConfiguration fc)
        {
            // No cache in this palette type            
        }
    }
}
