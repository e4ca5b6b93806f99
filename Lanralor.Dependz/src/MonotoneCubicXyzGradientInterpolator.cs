/*
 * Interpolates gradient colors in XYZ space. Each mark color is converted to XYZ and added as a
 * point to three monotone cubic curves, plus a luminance curve when luminance adjustment is on.
 * ComputeColor samples those curves at the scalar, can correct luminance, and converts the result
 * back to 16-bit RGB in the configured color space. Because of this, GetInterpolators must run
 * before ComputeColor.
 */
using ColorManagement;
using ColorManagement.Interpolation;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public class MonotoneCubicXyzGradientInterpolator : MonotoneCubicGradientInterpolator
{
    /// <summary>
    /// These curves are unset until GetInterpolators builds them.
    /// </summary>
    private MonotoneCubicInterpolation XMci;
    private MonotoneCubicInterpolation YMci;
    private MonotoneCubicInterpolation ZMci;
    private MonotoneCubicInterpolation LMci;

    public override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
    {
        var x = XMci.GetInterpolatedY(scalar);
        var y = YMci.GetInterpolatedY(scalar);
        var z = ZMci.GetInterpolatedY(scalar);
        // When adjustment is off, l stays 0 and is never used.
        var l = ShouldAdjustRgbLuminance ? LMci.GetInterpolatedY(scalar) : 0;

        if (ShouldAdjustRgbLuminance)
        {
            (x, y, z) = AdjustLuminance(fc, RgbLuminanceAdjustmentForGradients, x, y, z, l);
        }

        // The conversion back to RGB uses the same HclColorSpace that AddPoint used to reach XYZ.
        return PixelRgbColor.FromRgb16Bits(Rgb16Bits.FromRgbScalar(XyzConverter.ToRgb(new Xyz(x, y, z), fc.HclColorSpace, fc.BringHclInGamutOfColorSpace)));
    }

    public override void GetInterpolators(IFluonConfiguration fc, IPaletteContext paletteContext, IGradientPaletteMarkList marks)
    {
        PaletteContext = paletteContext;

        var xCurvePoints = new List<CurvePoint>();
        var yCurvePoints = new List<CurvePoint>();
        var zCurvePoints = new List<CurvePoint>();
        var lCurvePoints = new List<CurvePoint>();

        AddPoint(fc, -0.2, marks[marks.Count - 2].Color, xCurvePoints, yCurvePoints, zCurvePoints, lCurvePoints);
        AddPoint(fc, -0.1, marks[marks.Count - 1].Color, xCurvePoints, yCurvePoints, zCurvePoints, lCurvePoints);
        foreach (var mark in marks)
        {
            AddPoint(fc, mark.Inflection, mark.Color, xCurvePoints, yCurvePoints, zCurvePoints, lCurvePoints);
        }
        AddPoint(fc, 1.1, marks[0].Color, xCurvePoints, yCurvePoints, zCurvePoints, lCurvePoints);
        AddPoint(fc, 1.2, marks[1].Color, xCurvePoints, yCurvePoints, zCurvePoints, lCurvePoints);

        XMci = new MonotoneCubicInterpolation(xCurvePoints);
        YMci = new MonotoneCubicInterpolation(yCurvePoints);
        ZMci = new MonotoneCubicInterpolation(zCurvePoints);
        // LMci is left null when adjustment is off. ComputeColor reads it only when
        // ShouldAdjustRgbLuminance is true, so that flag must keep the value it had here.
        LMci = ShouldAdjustRgbLuminance ? new MonotoneCubicInterpolation(lCurvePoints) : null!;
    }

    private void AddPoint(IFluonConfiguration fc, double markInflection, ITypeableColor markColor,
        List<CurvePoint> xCurvePoints, List<CurvePoint> yCurvePoints, List<CurvePoint> zCurvePoints, List<CurvePoint> lCurvePoints)
    {
        // Any color notation is parsed to 16-bit RGB, then scaled to RGB scalars, then converted
        // to XYZ.
        var rgb = TypeableColorConverter.ParseAnyIntoRgb16Bits(markColor, fc.HclColorSpace);
        var xyz = XyzConverter.FromRgb(RgbScalar.FromRgb16Bits(rgb.R, rgb.G, rgb.B), fc.HclColorSpace);
        xCurvePoints.Add(new CurvePoint(markInflection, xyz.X));
        yCurvePoints.Add(new CurvePoint(markInflection, xyz.Y));
        zCurvePoints.Add(new CurvePoint(markInflection, xyz.Z));

        if (ShouldAdjustRgbLuminance)
        {
            // Luminance is computed from the mark's XYZ and is interpolated on its own curve,
            // separate from Y.
            var luminance = GetLuminance(fc, RgbLuminanceAdjustmentForGradients, xyz.X, xyz.Y, xyz.Z);
            lCurvePoints.Add(new CurvePoint(markInflection, luminance));
        }
    }
}
