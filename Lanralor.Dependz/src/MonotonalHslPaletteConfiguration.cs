/*
 * Immutable holder of two hues, a saturation and a lightness; the constructor validates before
 * storing, so an out-of-range value throws before any property is set.
 */
using System;

namespace Lanralor.Dependz
{
    public class MonotonalHslPaletteConfiguration
    {
        public double H1 { get; }

        public double H2 { get; }

        public double S { get; }

        public double L { get; }

        public MonotonalHslPaletteConfiguration(double h1, double h2, double s, double l)
        {
            Validate(h1, h2, s, l);

            H1 = h1;
            H2 = h2;
            S = s;
            L = l;
        }

        public static void Validate(double h1, double h2, double s, double l)
        {
            // Bounds are inclusive: 0 and 1 pass, while -0.01 or 1.01 throws.
            if (h1 < 0 || h1 > 1) throw new ArgumentOutOfRangeException("h1");
            if (h2 < 0 || h2 > 1) throw new ArgumentOutOfRangeException("h2");
            if (s < 0 || s > 1) throw new ArgumentOutOfRangeException("s");
            if (l < 0 || l > 1) throw new ArgumentOutOfRangeException("l");
        }
    }
}
