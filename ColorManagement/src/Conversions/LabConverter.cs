/*
 * Converts between RGB and CIE Lab relative to the D50 white held in XyzConverter. RGB goes to XYZ
 * and through D65_D50, is divided by the white point and pivoted, and ToRgb reverses each step.
 * With bringInGamut, HclabConverter first maps the Lab value, and the flag is also passed on to
 * XyzConverter.ToRgb.
 */
using Got.Libraries;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public static class LabConverter
{
    private static readonly IXyz D50 = XyzConverter.D50;

    public static ILab FromRgb(IRgbScalar rgb, ColorSpaceName colorSpaceName)
    {
        IXyz xyzD50 = XyzConverter.D65_D50(XyzConverter.FromRgb(rgb, colorSpaceName));

        double x = PivotXyz(xyzD50.X / D50.X);
        double y = PivotXyz(xyzD50.Y / D50.Y);
        double z = PivotXyz(xyzD50.Z / D50.Z);

        return new Lab
        {
            L = 116 * y - 16,
            A = 500 * (x - y),
            B = 200 * (y - z)
        };
    }

    public static IRgbScalar ToRgb(ILab lab, ColorSpaceName colorSpaceName, bool bringInGamut)
    {
        if (bringInGamut)
        { 
            lab = HclabConverter.BringInGamut(lab, colorSpaceName);
        }
        double y = (lab.L + 16) / 116;
        double x = lab.A / 500 + y;
        double z = y - lab.B / 200;

        return XyzConverter.ToRgb(
            XyzConverter.D50_D65(
                new Xyz
                {
                    X = D50.X * UnpivotXyz(x),
                    Y = D50.Y * UnpivotXyz(y),
                    Z = D50.Z * UnpivotXyz(z)
                }),
                colorSpaceName,
                bringInGamut);
    }

    private static double PivotXyz(double n)
    {
        // Above Epsilon3 the pivot is a cube root, otherwise a straight line for small ratios near
        // black. UnpivotXyz undoes it by testing the pivoted value against Epsilon1.
        return n > XyzConverter.Epsilon3 ?
            MathLib.PowRoot3A(n) :
            (XyzConverter.Kappa * n + 16) / 116;
    }

    private static double UnpivotXyz(double n)
    {
        return n > XyzConverter.Epsilon1
            ? MathLib.Pow3(n)
            : (116 * n - 16) / XyzConverter.Kappa;
    }
}
