/*
 * Interpolates a gradient in CIELUV. GetInterpolators converts every mark colour, plus two wrapped
 * colours at each end, into L, u and v points and builds one monotone cubic curve per channel.
 * ComputeColor later evaluates the three curves at a scalar and maps the Luv triple back to 16-bit
 * RGB in fc.HclColorSpace. The curves live in instance fields, so the latest GetInterpolators call
 * decides every following result.
 */
using ColorManagement;
using ColorManagement.Interpolation;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public class MonotoneCubicLuvGradientInterpolator : MonotoneCubicGradientInterpolator
{
    private MonotoneCubicInterpolation? LMci;
    private MonotoneCubicInterpolation? UMci;
    private MonotoneCubicInterpolation? VMci;
    
    /// <summary>
    /// Calling this before GetInterpolators dereferences null curve fields. The u and v values are
    /// interpolated independently of L, so the gamut option passed to LuvConverter.ToRgb matters
    /// for scalars between marks.
    /// </summary>
    public override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
    {
        double l = LMci.GetInterpolatedY(scalar);
        double u = UMci.GetInterpolatedY(scalar);
        double v = VMci.GetInterpolatedY(scalar);
        return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(LuvConverter.ToRgb(new Luv(l, u, v), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace)));         
    }

    public override void GetInterpolators(IFluonConfiguration fc, IPaletteContext paletteContext, IGradientPaletteMarkList marks)
    {
        PaletteContext = paletteContext;
        List<CurvePoint> lCurvePoints = new List<CurvePoint>();
        List<CurvePoint> uCurvePoints = new List<CurvePoint>();
        List<CurvePoint> vCurvePoints = new List<CurvePoint>();
        
        // Padding copies the last two marks to x -0.2 and -0.1 and the first two marks to 1.1 and
        // 1.2. With fewer than two marks these indexes fall outside the list.
        AddPoint(fc, -0.2, marks[marks.Count - 2].Color, lCurvePoints, uCurvePoints, vCurvePoints);
        AddPoint(fc, -0.1, marks[marks.Count - 1].Color, lCurvePoints, uCurvePoints, vCurvePoints);
        
        foreach (IGradientPaletteMark mark in marks)
        {
            AddPoint(fc, mark.Inflection, mark.Color, lCurvePoints, uCurvePoints, vCurvePoints);
        }

        AddPoint(fc, 1.1, marks[0].Color, lCurvePoints, uCurvePoints, vCurvePoints);
        AddPoint(fc, 1.2, marks[1].Color, lCurvePoints, uCurvePoints, vCurvePoints);

        LMci = new MonotoneCubicInterpolation(lCurvePoints);
        UMci = new MonotoneCubicInterpolation(uCurvePoints);
        VMci = new MonotoneCubicInterpolation(vCurvePoints);
    }

    /// <summary>
    /// The colour is parsed to 16-bit RGB, scaled, then converted to Luv in the same colour space
    /// that ComputeColor later converts back from.
    /// </summary>
    private void AddPoint(IFluonConfiguration fc, double markInflection, ITypeableColor markColor, List<CurvePoint> lCurvePoints, List<CurvePoint> uCurvePoints, List<CurvePoint> vCurvePoints)
    {
        IRgb16Bits markColorRgb = TypeableColorConverter.ParseAnyIntoRgb16Bits(markColor, fc.HclColorSpace);
        ILuv markColorLuv = LuvConverter.FromRgb(RgbScalar.FromRgb16Bits(markColorRgb.R, markColorRgb.G, markColorRgb.B), fc.HclColorSpace);
        lCurvePoints.Add(new CurvePoint(markInflection, markColorLuv.L));
        uCurvePoints.Add(new CurvePoint(markInflection, markColorLuv.U));
        vCurvePoints.Add(new CurvePoint(markInflection, markColorLuv.V));            
    }
}
