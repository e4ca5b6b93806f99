/*
 * Converts colors between a cylindrical hue/chroma/lightness form and CIE Luv, and through
 * LuvConverter to and from RGB in a named color space. Hue is stored as a fraction of a full turn,
 * and chroma and lightness as hundredths of the Luv values. The Luv and RGB paths share this
 * scaling. Gamut mapping works on the Hcl form: HslInGamut lowers chroma at fixed hue and
 * lightness, and it probes RGB through ToRgb with gamut mapping turned off.
 */
using Got.Libraries;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public static class HcluvConverter
{
    public static IHcl FromLuv(ILuv luv)
    {
        double hRadians = MathLib.Atan2(luv.V, luv.U);

        // Hue is scaled from hRadians to 0..1 and chroma and lightness by 100. For example, U = 30
        // and V = 40 give C = 0.5.
        return new Hcl
        {
            H = MathLib.RadiansToDegreesTryPositive(hRadians) / 360,
            C = Math.Sqrt(luv.U * luv.U + luv.V * luv.V) / 100,
            L = luv.L / 100
        };
    }

    public static ILuv ToLuv(IHcl hcl)
    {
        // This is the inverse of the FromLuv scaling: the hue fraction becomes an angle and chroma
        // the radius along it. For example, H = 0.25 and C = 0.5 give U ≈ 0 and V = 50.
        double radians = MathLib.DegreesToRadians(hcl.H * 360);
        return new Luv
        {
            L = hcl.L * 100,
            U = Math.Cos(radians) * hcl.C * 100,
            V = Math.Sin(radians) * hcl.C * 100
        };
    }

    public static IHcl FromRgb(IRgbScalar rgb, ColorSpaceName colorSpaceName)
    {
        ILuv luv = LuvConverter.FromRgb(rgb, colorSpaceName);
        double hRadians = MathLib.Atan2(luv.V, luv.U);

        return new Hcl
        {
            H = MathLib.RadiansToDegreesTryPositive(hRadians) / 360,
            C = Math.Sqrt(luv.U * luv.U + luv.V * luv.V) / 100,
            L = luv.L / 100
        };
    }

    public static IRgbScalar ToRgb(IHcl hcl, ColorSpaceName colorSpaceName = default, bool bringInGamut = true)
    {
        if (bringInGamut)
        {
            hcl = BringInGamut(hcl, colorSpaceName);
        }
        double radians = MathLib.DegreesToRadians(hcl.H * 360);

        return LuvConverter.ToRgb(
            new Luv
            {
                L = hcl.L * 100,
                U = Math.Cos(radians) * hcl.C * 100,
                V = Math.Sin(radians) * hcl.C * 100
            },
            colorSpaceName,
            bringInGamut);
    }

    public static ILuv BringInGamut(ILuv luv, ColorSpaceName colorSpaceName)
    {
        return ToLuv(BringInGamut(FromLuv(luv), colorSpaceName));
    }

    public static IHcl BringInGamut(IHcl hcl, ColorSpaceName colorSpaceName)
    {
        var hslInGamut =
            new HslInGamut(
                hcl.H, hcl.C, hcl.L,
                colorSpaceName,
                (double h, double c, double l, ColorSpaceName csn, bool toRgb) =>
                {
                    // Passing false is required here. With true, ToRgb would call BringInGamut
                    // again and recurse without end.
                    return ToRgb(new Hcl(h, c, l), csn, false);
                });

        hslInGamut.BringInGamut();

        return new Hcl(hslInGamut.H, hslInGamut.S, hslInGamut.L);
    }
}
