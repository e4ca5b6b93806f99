/*
 * Converts between RGB and CIE Luv against the D50 white. RGB goes to XYZ and through D65_D50,
 * then L comes from the normalized Y, and u and v from the chromaticity offset from the white.
 * ToRgb rebuilds XYZ, runs D50_D65 and hands off to XyzConverter. It can first map into gamut
 * through HcluvConverter.
 */
using ColorManagement.ColorModels;
using Got.Libraries;

namespace ColorManagement.Conversions;

public static class LuvConverter
{
    private static readonly IXyz D50 = XyzConverter.D50;

    private const double MinimumDistanceToZeroToEnsure = 0.001;

    public static ILuv FromRgb(IRgbScalar rgb, ColorSpaceName colorSpaceName)
    {
        IXyz xyz = XyzConverter.FromRgb(rgb, colorSpaceName);

        xyz = XyzConverter.D65_D50(xyz);//to be able to access observer D50

        double y = xyz.Y / D50.Y;

        double l =
            y <= XyzConverter.Epsilon3
            ? XyzConverter.Kappa * y
            : 116 * MathLib.PowRoot3A(y) - 16;

        // Negative lightness is clamped to 0.
        if (l < 0)
        {
            l = 0;
        }
        double denomin = GetDenominator(xyz);
        double denominRef = GetDenominator(D50);
        // When X + 15Y + 3Z is within eps of zero, chromaticity is undefined, and black (0, 0, 0)
        // is returned.
        if (MathLib.IsZeroWithinEps(denomin))
        {
            return new Luv(0, 0, 0);
        }
        double un = 4 * xyz.X / denomin;
        double unRef = 4 * D50.X / denominRef;
        double u = 13 * l * (un - unRef);

        double vn = 9 * xyz.Y / denomin;
        double vnRef = 9 * D50.Y / denominRef;
        double v = 13 * l * (vn - vnRef);

        return new Luv(l, u, v);
    }

    public static IRgbScalar ToRgb(ILuv luv, ColorSpaceName colorSpaceName, bool bringInGamut)
    {
        if (bringInGamut)
        {
            luv = HcluvConverter.BringInGamut(luv, colorSpaceName);
        }
        double x, z;
        // This inverts the lightness curve: L ≤ 8 uses the linear part and higher values use ((L +
        // 16) / 116)³. Zero lightness forces X = Z = 0.
        double y = luv.L <= 8 ? luv.L / XyzConverter.Kappa : MathLib.Pow3((luv.L + 16) / 116);
        if (MathLib.IsZeroWithinEps(luv.L))
        {
            x = z = 0;
        }
        else
        {
            double unRef = 4 * D50.X / GetDenominator(D50);
            double vnRef = 9 * D50.Y / GetDenominator(D50);
            // u and v serve as divisors in a and x, so they are pushed at least 0.001 away from
            // zero.
            double u = MathLib.EnsureMinimumDistanceToZero(luv.U + 13 * luv.L * unRef, MinimumDistanceToZeroToEnsure);
            double v = MathLib.EnsureMinimumDistanceToZero(luv.V + 13 * luv.L * vnRef, MinimumDistanceToZeroToEnsure);
            // X/Y
            double a = (52 * luv.L / u - 1) / 3;
            double b = -5 * y;
            double c = -1.0 / 3;
            x = (y * (39 * luv.L / v - 5) - b) / (a - c); // X = Y × (39 × L* / V* - 5) / (a - c)
                                                          // Z/Y
            z = a * x + b; // Z = Y * (a * X + b)
        }

        return XyzConverter.ToRgb(
            XyzConverter.D50_D65(new Xyz(x, y, z)),
            colorSpaceName,
            bringInGamut);
    }

    private static double GetDenominator(IXyz xyz)
    {
        return xyz.X + 15.0 * xyz.Y + 3.0 * xyz.Z;
    }
}
