/*
 * Converts between RGB and HSV, with all values as fractions in 0..1. It uses the same hue-sextant
 * construction as the HSL converter, but with chroma = v·s and offset m = v - chroma. The integer
 * HsvToRgb overload first scales 0..10000 inputs into that range.
 */
using Got.Libraries;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public static class HsvConverter
{
    public static IHsv FromRgb(IRgbScalar rgb)
    {
        Tuple<double, double, double> hsv = ToHsv(rgb);

        return new Hsv
        {
            H = hsv.Item1,
            S = hsv.Item2,
            V = hsv.Item3
        };
    }

    public static IRgbScalar ToRgb(IHsv hsv)
    {
        double h = hsv.H;
        double s = hsv.S;
        double v = hsv.V;

        // Example: h = 0, s = 0.5, v = 0.5 gives chroma 0.25 and mid 0. The branch result is
        // (0.25, 0, 0), and with m = 0.25 the RGB is (0.5, 0.25, 0.25).
        double chroma = v * s;
        double hue = 6 * h;
        double mid = chroma * (1 - Math.Abs(hue % 2 - 1));

        double r = 0, g = 0, b = 0;

        // A hue above 6 (h > 1) matches no branch and leaves r, g and b at 0, so the result is a
        // grey at m.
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

        double m = v - chroma;

        return new RgbScalar
        {
            R = r + m,
            G = g + m,
            B = b + m,
        };
    }

    public static IRgbScalar HsvToRgb(IHsv hsv)
    {
        return ToRgb(hsv);
    }

    // value range is 0 to 10000
    public static IRgbScalar HsvToRgb(int h, int s, int v)
    {
        Validate(h, 10000);
        Validate(s, 10000);
        Validate(v, 10000);

        return ToRgb(new Hsv(h / 10000d, s / 10000d, v / 10000d));
    }

    private static Tuple<double, double, double> ToHsv(IRgbScalar rgb)
    {
        double r = rgb.R, g = rgb.G, b = rgb.B;
        double M = Math.Max(r, Math.Max(g, b));
        double m = Math.Min(r, Math.Min(g, b));
        double c = M - m;
        // https://en.wikipedia.org/wiki/HSL_and_HSV#Color_conversion_formulae
        double v = M;
        // Saturation is chroma relative to value. A black input (v roughly 0) gets s = 0 instead
        // of a division by zero. Hue branches follow HslConverter, with ties going to red before
        // green, and green before blue.
        double s = MathLib.IsRoughlyEqualTo(v, 0) ? 0 : c / v;
        double h = 0;//if C = 0 ; undefined, typically set as 0
        if (MathLib.IsRoughlyEqualTo(c, 0))
        {
            h = 0;
        }
        else if (M == rgb.R)
        {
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

        return new Tuple<double, double, double>(h, s, v);
    }

    private static void Validate(int value, int max)
    {
        if (value < 0 || value > max)
        {
            throw new InvalidOperationException($"HSV value {value} outside of the valid range [0...{max}]");
        }
    }
}
