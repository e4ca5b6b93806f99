/*
 * Converts between RGB and HSL, with every component a fraction in 0..1. Chroma and a secondary
 * component are placed into the channels picked by the hue sextant, then a common offset restores
 * lightness. FromRgb and the 0..10000 integer overload of HslToRgb feed the same helpers, and
 * ToRgb can optionally reshape chroma.
 */
using Got.Libraries;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public static class HslConverter
{
    /// <summary>
    /// These are used only when ToRgb smoothens chroma. Chroma goes through PowA with this exponent
    /// and is then scaled by the multiplier, which changes both the channel spread and the offset
    /// m.
    /// </summary>
    public const double SmoothenChromaAtChannelSwitchesPower = 0.5;
    public const double SmoothenChromaAtChannelSwitchesMultiplier = 0.9;

    public static IHsl FromRgb(IRgbScalar rgb)
    {
        Tuple<double, double, double> hsl = ToHsl(rgb);

        return new Hsl
        {
            H = hsl.Item1,
            S = hsl.Item2,
            L = hsl.Item3
        };
    }

    public static IRgbScalar ToRgb(IHsl hsl, bool smoothenChromaAtChannelSwitches = false)
    {
        double h = hsl.H;
        double s = hsl.S;
        double l = hsl.L;

        double chroma = (1 - Math.Abs(2 * l - 1)) * s;

        if (smoothenChromaAtChannelSwitches)
        {
            chroma = MathLib.PowA(chroma, SmoothenChromaAtChannelSwitchesPower) * SmoothenChromaAtChannelSwitchesMultiplier;
        }

        double hue = 6 * h;
        // mid is the second channel before the offset. For h = 0.5, s = 1, l = 0.5: chroma = 1,
        // hue = 3 and hue % 2 = 1, so mid = 1. The hue < 4 branch then gives (0, 1, 1), and m = 0,
        // which is cyan.
        double mid = chroma * (1 - Math.Abs(hue % 2 - 1));

        double r = 0, g = 0, b = 0;

        if (hue < 1)
        {
            (r, g, b) = (chroma, mid, 0);
        }
        else if (hue < 2)
        {
            (r, g, b) = (mid, chroma, 0);
        }
        else if (hue < 3)
        {
            (r, g, b) = (0, chroma, mid);
        }
        else if (hue < 4)
        {
            (r, g, b) = (0, mid, chroma);
        }
        else if (hue < 5)
        {
            (r, g, b) = (mid, 0, chroma);
        }
        else if (hue <= 6)
        {
            (r, g, b) = (chroma, 0, mid);
        }

        double m = l - chroma / 2;

        return new RgbScalar
        {
            R = r + m,
            G = g + m,
            B = b + m,
        };
    }

    public static IRgbScalar HslToRgb(IHsl hsl)
    {
        return ToRgb(hsl);
    }

    // value range is 0 to 10000
    public static IRgbScalar HslToRgb(int h, int s, int l)
    {
        // Each component is checked before scaling, so 10000 maps to 1.0 and 10001 throws
        // InvalidOperationException.
        Validate(h, 10000);
        Validate(s, 10000);
        Validate(l, 10000);

        return ToRgb(new Hsl(h / 10000d, s / 10000d, l / 10000d));
    }

    private static Tuple<double, double, double> ToHsl(IRgbScalar rgb)
    {
        double r = rgb.R, g = rgb.G, b = rgb.B;
        double M = Math.Max(r, Math.Max(g, b));
        double m = Math.Min(r, Math.Min(g, b));
        double c = M - m;
        // https://en.wikipedia.org/wiki/HSL_and_HSV#Color_conversion_formulae
        double l = (M + m) / 2;

        // S = 0 if L = 0 or 1, otherwise divide by min(L, 1 - L)
        double s = MathLib.IsRoughlyEqualTo(l, 0) || MathLib.IsRoughlyEqualTo(l, 1) ? 0 : (M - l) / Math.Min(l, 1 - l); ;

        double h = 0;//if C = 0 ; undefined, typically set as 0
        if (MathLib.IsRoughlyEqualTo(c, 0))
        {
            h = 0;
        }
        else if (M == rgb.R)
        {
            // Adding 6 when g < b wraps a negative offset into 0..1. For example, (1, 0, 0.5)
            // gives (6 - 0.5) / 6 ≈ 0.917. When channels tie for the maximum, the earlier branch
            // wins.
            h = ((g < b ? 6 : 0) + (g - b) / c) / 6;
        }
        else if (M == rgb.G)
        {
            h = (2 + (b - r) / c) / 6;
        }
        else if (M == rgb.B)
        {
            h = (4 + (r - g) / c) / 6;
        }

        return new Tuple<double, double, double>(h, s, l);
    }

    private static void Validate(int value, int max)
    {
        if (value < 0 || value > max)
        {
            throw new InvalidOperationException($"HSL value {value} outside of the valid range [0...{max}]");
        }
    }
}
