/*
 * Interpolates a gradient in linear RGB, optionally steering luminance along a separate curve.
 * GetInterpolators turns each mark colour, padded with wrapped colours at both ends, into linear
 * R, G and B points, and into luminance points when ShouldAdjustRgbLuminance is set. It then
 * builds monotone cubic curves from those points. ComputeColor evaluates the curves at a scalar,
 * applies AdjustLuminance with the interpolated luminance if enabled, and re-encodes the linear
 * values in fc.HclColorSpace.
 */
using ColorManagement;
using ColorManagement.Interpolation;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public class MonotoneCubicRgbGradientInterpolator : MonotoneCubicGradientInterpolator
{
    private MonotoneCubicInterpolation? RMci;
    private MonotoneCubicInterpolation? GMci;
    private MonotoneCubicInterpolation? BMci;
    private MonotoneCubicInterpolation? LMci;
    
    /// <summary>
    /// Requires GetInterpolators to have run. ShouldAdjustRgbLuminance must read the same now as it
    /// did then, or LMci may be null when it is used.
    /// </summary>
    public override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
    {
        double r = RMci.GetInterpolatedY(scalar);
        double g = GMci.GetInterpolatedY(scalar);
        double b = BMci.GetInterpolatedY(scalar);
        // When luminance adjustment is off, l is a placeholder that is never read.
        double l = ShouldAdjustRgbLuminance ? LMci.GetInterpolatedY(scalar) : 0d;

        if (ShouldAdjustRgbLuminance)
        {
            (r, g, b) = AdjustLuminance(fc, RgbLuminanceAdjustmentForGradients, r, g, b, l);
        }
        
        // Channels are blended in linear light and converted back by FromLinear before becoming
        // 16-bit values.
        return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(LinearRgbConverter.FromLinear(RgbScalar.FromRgbScalar(r, g, b), fc.HclColorSpace)));         
    }

    public override void GetInterpolators(IFluonConfiguration fc, IPaletteContext paletteContext, IGradientPaletteMarkList marks)
    {
        PaletteContext = paletteContext;
        List<CurvePoint> rCurvePoints = new List<CurvePoint>();
        List<CurvePoint> gCurvePoints = new List<CurvePoint>();
        List<CurvePoint> bCurvePoints = new List<CurvePoint>();
        List<CurvePoint> lCurvePoints = new List<CurvePoint>();
        
        // Like the other padding, this needs at least two marks. Marks A at 0 and B at 1 yield x
        // -0.2 A, -0.1 B, 0 A, 1 B, 1.1 A, 1.2 B.
        AddPoint(fc, -0.2, marks[marks.Count - 2].Color, rCurvePoints, gCurvePoints, bCurvePoints, lCurvePoints);
        AddPoint(fc, -0.1, marks[marks.Count - 1].Color, rCurvePoints, gCurvePoints, bCurvePoints, lCurvePoints);
        
        foreach (IGradientPaletteMark mark in marks)
        {
            AddPoint(fc, mark.Inflection, mark.Color, rCurvePoints, gCurvePoints, bCurvePoints, lCurvePoints);
        }

        AddPoint(fc, 1.1, marks[0].Color, rCurvePoints, gCurvePoints, bCurvePoints, lCurvePoints);
        AddPoint(fc, 1.2, marks[1].Color, rCurvePoints, gCurvePoints, bCurvePoints, lCurvePoints);

        RMci = new MonotoneCubicInterpolation(rCurvePoints);
        GMci = new MonotoneCubicInterpolation(gCurvePoints);
        BMci = new MonotoneCubicInterpolation(bCurvePoints);
        // lCurvePoints is filled only when the flag is set, so the luminance curve is built only
        // in that case.
        LMci = ShouldAdjustRgbLuminance ? new MonotoneCubicInterpolation(lCurvePoints) : null;
    }

    private void AddPoint(IFluonConfiguration fc, double markInflection, ITypeableColor markColor, List<CurvePoint> rCurvePoints, List<CurvePoint> gCurvePoints, List<CurvePoint> bCurvePoints, List<CurvePoint> lCurvePoints)
    {
        IRgb16Bits markColorRgb = TypeableColorConverter.ParseAnyIntoRgb16Bits(markColor, fc.HclColorSpace);
        IRgbScalar markColorLinearRgb = LinearRgbConverter.ToLinear(RgbScalar.FromRgb16Bits(markColorRgb.R, markColorRgb.G, markColorRgb.B), fc.HclColorSpace);
        rCurvePoints.Add(new CurvePoint(markInflection, markColorLinearRgb.R));
        gCurvePoints.Add(new CurvePoint(markInflection, markColorLinearRgb.G));
        bCurvePoints.Add(new CurvePoint(markInflection, markColorLinearRgb.B));

        // Luminance is computed from the linear channels at the mark, so its curve passes through
        // each mark's own luminance.
        if (ShouldAdjustRgbLuminance)
        {
            double luminance = GetLuminance(fc, RgbLuminanceAdjustmentForGradients, markColorLinearRgb.R, markColorLinearRgb.G, markColorLinearRgb.B);
            lCurvePoints.Add(new CurvePoint(markInflection, luminance));
        }         
    }
}
