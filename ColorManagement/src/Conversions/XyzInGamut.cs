/*
 * Pulls an XYZ colour into an RGB gamut by scaling all three components by one factor, which keeps
 * chromaticity and lowers only luminance. The test runs the supplied RGB conversion and accepts
 * channels in [0, 1].
 */
using System;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public class XyzInGamut
{
    private ColorSpaceName ColorSpaceName { get; set; }
    
    private Func<double, double, double, ColorSpaceName, bool, IRgbScalar> ToRgb { get; set; }
    
    public double X { get; private set; }

    public double Y { get; private set; }

    public double Z { get; private set; }

    public XyzInGamut(
        double x, double y, double z,
        ColorSpaceName colorSpaceName, 
        Func<double, double, double, ColorSpaceName, bool, IRgbScalar> toRgb)
    {
        X = x;
        Y = y;
        Z = z;
        ColorSpaceName = colorSpaceName;
        ToRgb = toRgb;
    }
    
    public void BringInGamut()
    {
        if (IsInGamut())
        {
            return;
        }

        // Bisects Y between 0 and its original value, starting at half; each step rescales X and Z
        // by Y / yOriginal. From Y = 1 it takes 14 halvings to narrow the bracket below 0.0001.
        var yOriginal = Y;
        var xOriginal = X;
        var zOriginal = Z;
        var yMin = 0.0;
        var yMax = Y;
        Y /= 2.0;

        while (yMax - yMin > 0.0001)
        {
            X = xOriginal * Y / yOriginal;
            Z = zOriginal * Y / yOriginal;
            if (IsInGamut())
            {
                yMin = Y;
            }
            else
            {
                yMax = Y;
            }

            Y = (yMin + yMax) / 2.0;
        }

        // Ends on yMin, the largest Y that passed the test, rather than the midpoint, so the
        // result is in gamut; if no step passed, X, Y and Z all become 0.
        Y = yMin;
        X = xOriginal * Y / yOriginal;
        Z = zOriginal * Y / yOriginal;
    }
    
    private bool IsInGamut()
    {
        var rgb = ToRgb(X, Y, Z, ColorSpaceName, false);

        return IsInGamut(rgb.R) && IsInGamut(rgb.G) && IsInGamut(rgb.B);
    }
    
    private static bool IsInGamut(double x) => x >= 0.0 && x <= 1.0;
}
