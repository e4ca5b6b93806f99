/*
 * Finds, for a fixed hue and lightness, a saturation value whose RGB lies in 0..1 on every
 * channel, by bisecting on S. The RGB mapping comes in as a delegate, and the caller reads S after
 * BringInGamut.
 */
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

public class HslInGamut
{
    private ColorSpaceName ColorSpaceName;
    private Func<double, double, double, ColorSpaceName, bool, IRgbScalar> ToRgb;

    public double H { get; }

    public double S { get; private set; }
    public double L { get; }

    public HslInGamut(
        double h,
        double s,
        double l,
        ColorSpaceName colorSpaceName,
        Func<double, double, double, ColorSpaceName, bool, IRgbScalar> toRgb)
    {
        H = h;
        S = s;
        L = l;
        ColorSpaceName = colorSpaceName;
        ToRgb = toRgb;
    }
    public void BringInGamut()
    {
        if (IsInGamut())
        {
            return;
        }

        const double satAcc = 0.0001;

        // min holds the in-gamut bound and max the out-of-gamut bound, and the gap halves until it
        // is at most satAcc. Starting from S = 0.8, this takes about 13 probes. The search relies
        // on the gamut test flipping once as S grows.
        double min = 0;
        double max = S;
        S = S / 2.0;

        while ((max - min) > satAcc)
        {
            if (IsInGamut())
            {
                min = S;
            }
            else
            {
                max = S;
            }

            S = (min + max) / 2.0;
        }
    }

    private bool IsInGamut()
    {
        IRgbScalar rgb = ToRgb(H, S, L, ColorSpaceName, false);

        return
            IsInGamut(rgb.R) &&
            IsInGamut(rgb.G) &&
            IsInGamut(rgb.B);

    }
    private static bool IsInGamut(double x)
    {
        return x >= 0.0 && x <= 1.0;
    }
}
