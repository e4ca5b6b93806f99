/*
 * Turns a gradient's mark colours into three monotone cubic curves, one per CIELAB channel, and
 * samples them to produce pixel colours. GetInterpolators must run first. Through AddPoint it
 * converts each mark colour to L, a and b points at the mark's position and stores the finished
 * curves in fields. ComputeColor then reads those curves for any scalar and converts the result
 * back to RGB in the configured colour space.
 */
using ColorManagement;
using ColorManagement.Interpolation;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public class MonotoneCubicLabGradientInterpolator : MonotoneCubicGradientInterpolator
{
    private MonotoneCubicInterpolation? LMci;
    private MonotoneCubicInterpolation? AMci;
    private MonotoneCubicInterpolation? BMci;
    
    /// <summary>
    /// Throws NullReferenceException until GetInterpolators has set the curves. Each channel is
    /// interpolated on its own, and the Lab triple goes back to RGB with
    /// fc.BringHclInGamutOfColorSpace passed along for colours outside the space.
    /// </summary>
    public override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
    {
        double l = LMci.GetInterpolatedY(scalar);
        double a = AMci.GetInterpolatedY(scalar);
        double b = BMci.GetInterpolatedY(scalar);
        return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(LabConverter.ToRgb(new Lab(l, a, b), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace)));         
    }

    public override void GetInterpolators(IFluonConfiguration fc, IPaletteContext paletteContext, IGradientPaletteMarkList marks)
    {
        PaletteContext = paletteContext;
        List<CurvePoint> lCurvePoints = new List<CurvePoint>();
        List<CurvePoint> aCurvePoints = new List<CurvePoint>();
        List<CurvePoint> bCurvePoints = new List<CurvePoint>();
        
        // Needs at least two marks, since it reads marks[Count - 2] and marks[1]. The ends are
        // padded with wrapped colours. For example, marks A at 0, B at 0.5 and C at 1 give the x
        // order -0.2 B, -0.1 C, 0 A, 0.5 B, 1 C, 1.1 A, 1.2 B, so each end's slope is shaped by
        // the opposite end.
        AddPoint(fc, -0.2, marks[marks.Count - 2].Color, lCurvePoints, aCurvePoints, bCurvePoints);
        AddPoint(fc, -0.1, marks[marks.Count - 1].Color, lCurvePoints, aCurvePoints, bCurvePoints);
        
        foreach (IGradientPaletteMark mark in marks)
        {
            AddPoint(fc, mark.Inflection, mark.Color, lCurvePoints, aCurvePoints, bCurvePoints);
        }

        AddPoint(fc, 1.1, marks[0].Color, lCurvePoints, aCurvePoints, bCurvePoints);
        AddPoint(fc, 1.2, marks[1].Color, lCurvePoints, aCurvePoints, bCurvePoints);

        LMci = new MonotoneCubicInterpolation(lCurvePoints);
        AMci = new MonotoneCubicInterpolation(aCurvePoints);
        BMci = new MonotoneCubicInterpolation(bCurvePoints);
    }

    /// <summary>
    /// Adds one point to each list at the same x, so the three lists keep equal length and matching
    /// order.
    /// </summary>
    private void AddPoint(IFluonConfiguration fc, double markInflection, ITypeableColor markColor, List<CurvePoint> lCurvePoints, List<CurvePoint> aCurvePoints, List<CurvePoint> bCurvePoints)
    {
        IRgb16Bits markColorRgb = TypeableColorConverter.ParseAnyIntoRgb16Bits(markColor, fc.HclColorSpace);
        ILab markColorLab = LabConverter.FromRgb(RgbScalar.FromRgb16Bits(markColorRgb.R, markColorRgb.G, markColorRgb.B), fc.HclColorSpace);
        lCurvePoints.Add(new CurvePoint(markInflection, markColorLab.L));
        aCurvePoints.Add(new CurvePoint(markInflection, markColorLab.A));
        bCurvePoints.Add(new CurvePoint(markInflection, markColorLab.B));            
    }
}
