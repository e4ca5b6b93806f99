using System;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Two-hue HCL palette settings. Hues, chroma and lightness are fractions in [0, 1]. The powers
    /// shape the chroma and lightness curves on either side of the inflection.
    /// </summary>
    public class BitonalHclPaletteConfiguration
    {
        public double HA1 { get; }

        public double HA2 { get; }

        public double HB1 { get; }

        public double HB2 { get; }

        public double C1 { get; }

        public double C2 { get; }

        public double L1 { get; }

        public double L2 { get; }

        public double CShadowsPower { get; }

        public double CHighlightsPower { get; }

        public double LShadowsPower { get; }

        public double LHighlightsPower { get; }

        public double Inflection { get; }

        /// <summary>
        /// Validation runs before any property is set, so an instance only ever exists with values
        /// that passed Validate.
        /// </summary>
        public BitonalHclPaletteConfiguration(double ha1, double ha2, double hb1, double hb2, double c1 = 0, double c2 = 1, double l1 = 0, double l2 = 1,
                                              double cShadowsPower = 1, double cHighlightsPower = 1, double lShadowsPower = 1, double lHighlightsPower = 1, double inflection = 0.5)
        {
            Validate(ha1, ha2, hb1, hb2, c1, c2, l1, l2, cShadowsPower, cHighlightsPower, lShadowsPower, lHighlightsPower, inflection);

            HA1 = ha1;
            HA2 = ha2;
            HB1 = hb1;
            HB2 = hb2;
            C1 = c1;
            C2 = c2;
            L1 = l1;
            L2 = l2;
            CShadowsPower = cShadowsPower;
            CHighlightsPower = cHighlightsPower;
            LShadowsPower = lShadowsPower;
            LHighlightsPower = lHighlightsPower;
            Inflection = inflection;
        }

        /// <summary>
        /// The same settings in the palettes' order: the hues of tone 1 (ch1 at the outer end, cj1
        /// at the inflection) and of tone 2 (ch2, cj2), chroma (cs1 at the outer ends, s1 at the
        /// inflection), lightness (h1, s2), then the curve powers: gGammaApproximation for the
        /// chroma curve and deltaB for the lightness curve, on both sides. gamma is the inflection.
        /// h2 and deltaG (an integer, which also sets this constructor apart from the one above)
        /// have no setting of their own: as powers they would fail Validate.
        /// </summary>
        public BitonalHclPaletteConfiguration(double ch1, double cj1, double ch2, double cj2, double cs1, double s1, double h1, double s2, double h2,
                                              int deltaG, double deltaB, double gGammaApproximation, double gamma)
            : this(ch1, cj1, ch2, cj2, cs1, s1, h1, s2, gGammaApproximation, gGammaApproximation, deltaB, deltaB, gamma)
        {
        }

        /// <summary>
        /// Colour components must lie in [0, 1] inclusive. Every power must be strictly positive.
        /// Inflection must lie strictly inside (0, 1), so both 0 and 1 are rejected.
        /// </summary>
        public static void Validate(double ha1, double ha2, double hb1, double hb2, double c1, double c2, double l1, double l2,
                                    double cShadowsPower, double cHighlightsPower, double lShadowsPower, double lHighlightsPower, double inflection)
        {
            if (ha1 < 0 || ha1 > 1) throw new ArgumentOutOfRangeException("ha1");
            if (ha2 < 0 || ha2 > 1) throw new ArgumentOutOfRangeException("ha2");
            if (hb1 < 0 || hb1 > 1) throw new ArgumentOutOfRangeException("hb1");
            if (hb2 < 0 || hb2 > 1) throw new ArgumentOutOfRangeException("hb2");
            if (c1 < 0 || c1 > 1) throw new ArgumentOutOfRangeException("c1");
            if (c2 < 0 || c2 > 1) throw new ArgumentOutOfRangeException("c2");
            if (l1 < 0 || l1 > 1) throw new ArgumentOutOfRangeException("l1");
            if (l2 < 0 || l2 > 1) throw new ArgumentOutOfRangeException("l2");
            if (cShadowsPower <= 0) throw new ArgumentOutOfRangeException("cShadowsPower");
            if (cHighlightsPower <= 0) throw new ArgumentOutOfRangeException("cHighlightsPower");
            if (lShadowsPower <= 0) throw new ArgumentOutOfRangeException("lShadowsPower");
            if (lHighlightsPower <= 0) throw new ArgumentOutOfRangeException("lHighlightsPower");
            // The ends are excluded so that both the shadow side and the highlight side of the
            // inflection have non-zero width.
            if (inflection <= 0 || inflection >= 1) throw new ArgumentOutOfRangeException("inflection");
        }
    }
}
