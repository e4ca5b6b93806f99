/*
 * Interpolates gradient marks in Jab with one monotone cubic curve per component. GetInterpolators
 * pads the marks with two extra points on each side, taken from the opposite end, so the curve
 * near 0 and 1 is shaped as if the gradient repeated; ComputeColor evaluates the curves at the
 * scalar and converts the Jab result back to a pixel.
 */
using System.Collections.Generic;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using ColorManagement.Interpolation;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    public class MonotoneCubicJabGradientInterpolator : MonotoneCubicGradientInterpolator
    {
        MonotoneCubicInterpolation JMci;
        MonotoneCubicInterpolation AMci;
        MonotoneCubicInterpolation BMci;

        /// <summary>
        /// The J value travels in the Lab type's L slot, matching how AddPoint stored it from
        /// JabFromRgb.
        /// </summary>
        public override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            double j = JMci.GetInterpolatedY(scalar);
            double a = AMci.GetInterpolatedY(scalar);
            double b = BMci.GetInterpolatedY(scalar);

            return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(
                HcjConverter.JabToRgb(new Lab(j, a, b), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace)));
        }

        public override void GetInterpolators(IFluonConfiguration fc,
                                              IPaletteContext paletteContext,
                                              IGradientPaletteMarkList marks)
        {
            PaletteContext = paletteContext;

            var jMarksPoints = new List<CurvePoint>();
            var aMarksPoints = new List<CurvePoint>();
            var bMarksPoints = new List<CurvePoint>();

            // With marks black at 0, gray at 0.5 and white at 1, the x values run -0.2 gray, -0.1
            // white, 0 black, 0.5 gray, 1 white, 1.1 black, 1.2 gray. At least two marks are
            // needed, and the x values stay in order only when the marks lie within 0 to 1 in
            // ascending order.
            AddPoint(fc, -0.2, marks[marks.Count - 2].Color, jMarksPoints, aMarksPoints, bMarksPoints);
            AddPoint(fc, -0.1, marks[marks.Count - 1].Color, jMarksPoints, aMarksPoints, bMarksPoints);

            foreach (var m in marks)
            {
                AddPoint(fc, m.Inflection, m.Color, jMarksPoints, aMarksPoints, bMarksPoints);
            }

            AddPoint(fc, 1.1, marks[0].Color, jMarksPoints, aMarksPoints, bMarksPoints);
            AddPoint(fc, 1.2, marks[1].Color, jMarksPoints, aMarksPoints, bMarksPoints);

            JMci = new MonotoneCubicInterpolation(jMarksPoints);
            AMci = new MonotoneCubicInterpolation(aMarksPoints);
            BMci = new MonotoneCubicInterpolation(bMarksPoints);
        }

        /// <summary>
        /// Converts one color through 16-bit RGB in fc's HCL color space to Jab and appends a point
        /// with the same x to each component list.
        /// </summary>
        void AddPoint(IFluonConfiguration fc, double markInflection, ITypeableColor markColor, List<CurvePoint> jCurvePoints, List<CurvePoint> aCurvePoints, List<CurvePoint> bCurvePoints)
        {
            var rgb = markColor.ParseAnyIntoRgb16Bits(fc.HclColorSpace);
            var jab = HcjConverter.JabFromRgb(RgbScalar.FromRgb16Bits(rgb.R, rgb.G, rgb.B));

            jCurvePoints.Add(new CurvePoint(markInflection, jab.L));
            aCurvePoints.Add(new CurvePoint(markInflection, jab.A));
            bCurvePoints.Add(new CurvePoint(markInflection, jab.B));
        }
    }
}
