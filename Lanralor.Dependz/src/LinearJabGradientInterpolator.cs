/*
 * Interpolates gradient marks piecewise linearly in Jab. GetInterpolators converts each mark's
 * color to 16-bit RGB in fc's HCL color space and then to Jab, and builds one LinearInterpolation
 * per component with the mark inflections as x. It must run before ComputeColor, which reads the
 * three curves at the scalar and converts the Jab result back to a pixel.
 */
using System.Collections.Generic;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using ColorManagement.Interpolation;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    public class LinearJabGradientInterpolator : IGradientInterpolator
    {
        private LinearInterpolation JLi;
        private LinearInterpolation ALi;
        private LinearInterpolation BLi;

        public PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            // The J value travels in the Lab type's L slot, matching how JabFromRgb returned it.
            double l = JLi.GetInterpolatedY(scalar);
            double a = ALi.GetInterpolatedY(scalar);
            double b = BLi.GetInterpolatedY(scalar);

            return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(
                HcjConverter.JabToRgb(new Lab(l, a, b), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace)));
        }

        public void GetInterpolators(IFluonConfiguration fc,
                                     IPaletteContext paletteContext,
                                     IGradientPaletteMarkList marks)
        {
            var jCurvePoints = new List<CurvePoint>();
            var aCurvePoints = new List<CurvePoint>();
            var bCurvePoints = new List<CurvePoint>();

            // Every mark is used in list order, with no padding points beyond the ends, unlike the
            // monotone cubic Jab interpolator.
            for (var i = 0; i < marks.Count; i++)
            {
                var mark = marks[i];
                var rgb = mark.Color.ParseAnyIntoRgb16Bits(fc.HclColorSpace);
                var jab = HcjConverter.JabFromRgb(RgbScalar.FromRgb16Bits(rgb.R, rgb.G, rgb.B));

                jCurvePoints.Add(new CurvePoint(mark.Inflection, jab.L));
                aCurvePoints.Add(new CurvePoint(mark.Inflection, jab.A));
                bCurvePoints.Add(new CurvePoint(mark.Inflection, jab.B));
            }

            JLi = new LinearInterpolation(jCurvePoints);
            ALi = new LinearInterpolation(aCurvePoints);
            BLi = new LinearInterpolation(bCurvePoints);
        }
    }
}
