/*
 * Supplies static helpers for gradient palettes: layering nullable overrides onto a value,
 * choosing a value per color model, checking and searching ordered lists of gradient marks, and
 * building marks from integer color components. GetValidActiveMarks filters a list down to its
 * active marks and then runs ValidateMarks on the result. The mark builders pass integer
 * components to TypeableColorConverter and wrap the color in a GradientPaletteMark. The edge and
 * tone builders first reshape saturation and lightness through ScaleUnitaryDoubleCurve, which
 * treats 10000 as the full scale. The tone builder also remaps the inflection and shifts the hue
 * through GetHue.
 */
using ColorManagement;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Got.Libraries;
using System;
using static Got.Libraries.MathLib;

namespace Lanralor.Dependz
{
    public static class PaletteExtensions
    {
        /// <summary>
        /// Smallest gap ValidateMarks accepts between the inflections of consecutive marks, with a
        /// tolerance of MathLib.EqualityPrecision.
        /// </summary>
        public const double MinimumInflectionBetweenMarks = 0.01;

        #region Mark Overrides

        /// <summary>
        /// An override with a value replaces the input; a null override keeps it, so
        /// 5.Override(null) is 5 and 5.Override(7) is 7.
        /// </summary>
        public static T Override<T> (this T value, T? overrideValue) where T: struct
        {
            if (overrideValue == null)
                return value;

            return overrideValue.Value;
        }

        /// <summary>
        /// Overrides apply left to right, so the last non-null one wins: 5.Override(7, null) is 7
        /// and 5.Override(7, 9) is 9.
        /// </summary>
        public static T Override<T>(this T value, T? overrideValue1, T? overrideValue2) where T : struct
        {
            return Override<T>(Override<T>(value, overrideValue1), overrideValue2);
        }

        /// <summary>
        /// The innermost call binds to the nullable overload, so the result is null only when the
        /// value and all three overrides are null.
        /// </summary>
        public static T? Override<T>(this T? value, T? overrideValue1, T? overrideValue2, T? overrideValue3) where T : struct
        {
            return Override<T>(Override<T>(Override<T>(value, overrideValue1), overrideValue2), overrideValue3);
        }

        /// <summary>
        /// Unlike the non-nullable form, a null input with a null override passes through as null.
        /// </summary>
        public static T? Override<T> (this T? value, T? overrideValue) where T : struct
        {
            if (overrideValue == null)
            {
                if (value == null)
                    return null;

                return value.Value;
            }

            return overrideValue.Value;
        }

        public static T? Override<T>(this T? value, T? overrideValue1, T? overrideValue2) where T : struct
        {
            return Override<T>(Override<T>(value, overrideValue1), overrideValue2);
        }

        /// <summary>
        /// Not an extension method; it works like the nullable Override but turns an all-null
        /// result into default(T), e.g. 0 for int.
        /// </summary>
        public static T OverrideOrDefault<T>(T? value, T? overrideValue) where T : struct
        {
            if (overrideValue == null)
            {
                if (value == null)
                    return default;

                return value.Value;
            }

            return overrideValue.Value;
        }

        #endregion

        #region ColorModelName

        /// <summary>
        /// The ! only silences nullable warnings. If the argument chosen for the model is null,
        /// reading .Value throws InvalidOperationException.
        /// </summary>
        public static int SelectForColorModel(this ColorModelName colorModel, int? valueForHsl, int? valueForHcj, int? valueForHcl = null)
        {
            switch (colorModel)
            {
                case ColorModelName.Hsl:
                    return valueForHsl!.Value;

                case ColorModelName.Hcj:
                    return valueForHcj!.Value;

                // HCL falls back to the HSL argument when valueForHcl is null.
                case ColorModelName.Hcl:
                    return valueForHcl != null
                        ? valueForHcl.Value
                        : valueForHsl!.Value;

                // Any model other than these three, including Hsv, ends up here.
                default:
                    throw new InvalidOperationException($"Unhandled color model \"{ colorModel }\"");
            }
        }

        /// <summary>
        /// HCL and HSL will use the same value of the "valueForHsl" parameter when "valueForHcl == null"
        /// </summary>
        public static double SelectForColorModel(this ColorModelName colorModel, double? valueForHsl, double? valueForHcj, double? valueForHcl = null)
        {
            switch (colorModel)
            {
                case ColorModelName.Hsl:
                    return valueForHsl!.Value;

                case ColorModelName.Hcj:
                    return valueForHcj!.Value;

                case ColorModelName.Hcl:
                    return valueForHcl != null
                        ? valueForHcl.Value
                        : valueForHsl!.Value;

                // Hsv is handled by the mark builders below but not here, so it throws.
                default:
                    throw new InvalidOperationException($"Unhandled color model \"{ colorModel }\"");
            }
        }

        #endregion

        #region Marks

        /// <summary>
        /// Returns an error message or null. Might throw depending on the "throwOnError" parameter.
        /// </summary>
        public static string? ValidateMarks(this IGradientPaletteMarkList marks, bool throwOnError = true)
        {
            // The checks run in order, and the first failure decides the result: it throws when
            // throwOnError is true, and otherwise its message is returned and no later check runs.
            string? result;

            // A list with fewer than three marks fails here. In both modes it returns or throws
            // before marks[0] is indexed, so an empty list is safe to pass.
            if (marks.Count < 3)
            {
                result = ThrowOrReturnMessage($"Marks.Count < { 3 }", throwOnError);

                if (!String.IsNullOrEmpty(result))
                    return result;
            }

            // Exact comparison with no epsilon; the endpoint inflections must be exactly 0 and 1.
            if (marks[0].Inflection != 0)
            {
                result = ThrowOrReturnMessage("Marks[ 0 ].Inflection != 0", throwOnError);

                if (!String.IsNullOrEmpty(result))
                    return result;
            }

            if (marks[marks.Count - 1].Inflection != 1)
            {
                result = ThrowOrReturnMessage("Marks[ Count - 1 ].Inflection != 1", throwOnError);

                if (!String.IsNullOrEmpty(result))
                    return result;
            }

            // Starts at 0 to match marks[0], which was just checked, so the loop begins at index
            // 1. The first mark's IsActive flag is never checked.
            double previousInflection = 0;

            for (int i = 1; i < marks.Count; i++)
            {
                IGradientPaletteMark mark = marks[i];

                if (!mark.IsActive)
                {
                    // The message numbers marks from one, so index 1 is reported as mark #2.
                    result = ThrowOrReturnMessage($"The gradient mark #{ i + 1 } is not active.", throwOnError);

                    if (!String.IsNullOrEmpty(result))
                        return result;
                }

                double inflection = mark.Inflection;

                // The gap from the previous inflection must reach MinimumInflectionBetweenMarks,
                // allowing for MathLib.EqualityPrecision. For example, marks at 0, 0.5 and 0.505
                // fail at the third mark.
                if (!MathLib.IsEqualWithinEpsOrHigher(inflection - previousInflection, MinimumInflectionBetweenMarks, MathLib.EqualityPrecision))
                {
                    result = ThrowOrReturnMessage("Mark.Inflection < previousInflection + MinimumInflectionBetweenMarks", throwOnError);

                    if (!String.IsNullOrEmpty(result))
                        return result;
                }

                previousInflection = inflection;
            }

            return null;
        }

        /// <summary>
        /// Builds a new TList with only the active marks, in their original order. When cloneMarks
        /// is false, the original mark objects are added instead of results of mark.Clone().
        /// </summary>
        public static TList GetActiveMarks<TList>(this IGradientPaletteMarkList marks, bool cloneMarks)
            where TList : IGradientPaletteMarkList, new()
        {
            TList result = new TList();

            foreach (IGradientPaletteMark mark in marks)
            {
                if (!mark.IsActive)
                    continue;

                result.AddMark(cloneMarks ? mark.Clone() : mark);
            }

            return result;
        }

        public static TList GetValidActiveMarks<TList>(this IGradientPaletteMarkList marks, bool cloneMarks, bool allowEmptyList)
            where TList : IGradientPaletteMarkList, new()
        {
            TList result = GetActiveMarks<TList>(marks, cloneMarks);

            // Uses the default throwOnError, so an invalid list throws. With allowEmptyList true,
            // an empty result skips validation and is returned; with it false, an empty result
            // fails the count check.
            if (!allowEmptyList || result.Count > 0)
                ValidateMarks(result);

            return result;
        }

        /// <summary>
        /// Returns the first adjacent pair whose inflections enclose the scalar, with both ends
        /// inclusive. For marks 0, 0.5 and 1, the scalar 0.5 gives (0, 1), not (1, 2).
        /// </summary>
        public static (int previousMarkIndex, int nextMarkIndex) GetPreviousAndNextMark(this IGradientPaletteMarkList marks, double unitaryScalar)
        {
            MathLib.ValidateUnitaryScalar(unitaryScalar);

            for (int i = 0; i <= marks.Count - 2; i++)
            {
                IGradientPaletteMark thisMark = marks[i];
                IGradientPaletteMark nextMark = marks[i + 1];

                if (unitaryScalar >= thisMark.Inflection && unitaryScalar <= nextMark.Inflection)
                    return (i, i + 1);
            }

            // Reached when no pair encloses the value, for example with fewer than two marks or
            // marks that do not span it.
            throw new InvalidOperationException($"The value { unitaryScalar } is not within [0...1]");
        }

        /// <summary>
        /// Finds the enclosing pair the way GetPreviousAndNextMark does, then returns the nearer
        /// end, with ties going to the lower index. Returns -1 if no pair encloses the scalar.
        /// </summary>
        public static int GetClosestMark(this IGradientPaletteMarkList marks, double unitaryScalar, double inflectionRange = 0)
        {
            MathLib.ValidateUnitaryScalar(unitaryScalar);

            // A negative range counts by its size. Zero means there is no distance limit.
            inflectionRange = MathLib.Abs(inflectionRange);

            for (int i = 0; i <= marks.Count - 2; i++)
            {
                IGradientPaletteMark thisMark = marks[i];
                IGradientPaletteMark nextMark = marks[i + 1];

                if (unitaryScalar >= thisMark.Inflection && unitaryScalar <= nextMark.Inflection)
                {
                    double dist1 = (unitaryScalar - thisMark.Inflection);
                    double dist2 = (nextMark.Inflection - unitaryScalar);

                    // With a limit, the nearer mark must also lie within it. For marks 0, 0.5 and
                    // 1 and scalar 0.3, the distances are 0.3 and 0.2, so the result is 1; with
                    // inflectionRange 0.1 it is -1.
                    if (inflectionRange > 0)
                    {
                        if (dist1 <= dist2 && dist1 <= inflectionRange)
                            return i;
                        else if (dist2 <= dist1 && dist2 <= inflectionRange)
                            return i + 1;
                        else
                            return -1;
                    }
                    else
                    {
                        if (dist1 <= dist2)
                            return i;
                        else
                            return i + 1;
                    }
                }
            }

            return -1;
        }

        public static IGradientPaletteMark GetMarkFromTypeableRgb(double inflection, int r, int g, int b, bool isTint)
        {
            return new GradientPaletteMark(inflection, TypeableColorConverter.FromTypeableRgb(r, g, b), isTint);
        }

        public static IGradientPaletteMark GetMarkFromRgb8Bits(double inflection, int r, int g, int b, bool isTint)
        {
            // Divides 8-bit channels by 255 to get scalars, e.g. 255 becomes 1.0 and 51 becomes
            // 0.2.
            return new GradientPaletteMark(inflection, TypeableColorConverter.FromRgbScalar(r / 255d, g / 255d, b / 255d), isTint);
        }

        /// <summary>
        /// The three integers go unchanged to the converter for the chosen model. The third one is
        /// used as lightness or value depending on that converter.
        /// </summary>
        public static IGradientPaletteMark GetFixedMarkFromTypeableColor(double inflection, int h, int s, int l, ColorModelName colorModelName, bool isTint)
        {
            ITypeableColor color;

            switch (colorModelName)
            {
                case ColorModelName.Hsl:
                    color = TypeableColorConverter.FromTypeableHsl(h, s, l);
                    break;

                case ColorModelName.Hsv:
                    color = TypeableColorConverter.FromTypeableHsv(h, s, l);
                    break;

                case ColorModelName.Hcj:
                    color = TypeableColorConverter.FromTypeableHcj(h, s, l);
                    break;

                case ColorModelName.Hcl:
                    color = TypeableColorConverter.FromTypeableHcl(h, s, l);
                    break;

                default:
                    throw new InvalidOperationException($"Unhandled color model \"{ colorModelName }\"");
            }

            return new GradientPaletteMark(inflection, color, isTint);
        }

        public static IGradientPaletteMark GetMarkFromTypeableColorForEdgeOrTint(double inflection, int h, int s, int l, ColorModelName colorModelName, bool isTint = false)
        {
            // Saturation and lightness go through a curve with midpoint (0.5, 0.5) and both powers
            // at 0; hue is passed through unchanged.
            s = ScaleUnitaryDoubleCurve(s, 0.5, 0.5, 0, 0);
            l = ScaleUnitaryDoubleCurve(l, 0.5, 0.5, 0, 0);

            ITypeableColor color;

            switch (colorModelName)
            {
                case ColorModelName.Hsl:
                    color = TypeableColorConverter.FromTypeableHsl(h, s, l);
                    break;

                case ColorModelName.Hsv:
                    color = TypeableColorConverter.FromTypeableHsv(h, s, l);
                    break;

                case ColorModelName.Hcj:
                    color = TypeableColorConverter.FromTypeableHcj(h, s, l);
                    break;

                case ColorModelName.Hcl:
                    color = TypeableColorConverter.FromTypeableHcl(h, s, l);
                    break;

                default:
                    throw new InvalidOperationException($"Unhandled color model \"{ colorModelName }\"");
            }

            return new GradientPaletteMark(inflection, color, isTint);
        }

        /// <summary>
        /// The tone mark first remaps its inflection within [inflectionRangeStart,
        /// inflectionRangeEnd]. That remapped inflection then drives the hue shift, and saturation
        /// and lightness get their own curves. The result is never a tint.
        /// </summary>
        public static IGradientPaletteMark GetMarkFromTypeableColorForTone(
            double inflection, 
            int h, int hEndShift, double hueMidX, double hueMidY, double hueShadowsPower, double hueHighlightsPower,
            int s, int l,
            ColorModelName colorModelName,
            double inflectionRangeStart, double inflectionRangeEnd, double inflectionMidX, double inflectionMidY, double inflectionShadowsPower, double inflectionHighlightsPower,
            double saturationMidX, double saturationMidY, double saturationShadowsPower, double saturationHighlightsPower,
            double lightnessMidX, double lightnessMidY, double lightnessShadowsPower, double lightnessHighlightsPower
        )
        {
            // The input and output ranges are the same, so the curve only reshapes the inflection
            // inside that span. MathLib.Lowest(inflection, 1) is applied first.
            inflection = MathLib.ScaleUnitaryDoubleCurve(
                MathLib.Lowest(inflection, 1),
                inflectionRangeStart, inflectionRangeEnd,
                inflectionRangeStart, inflectionRangeEnd,
                inflectionMidX, inflectionMidY, inflectionShadowsPower, inflectionHighlightsPower);

            // GetHue receives the already remapped inflection, not the caller's original one.
            h = GetHue(h, hEndShift, hueMidX, hueMidY, hueShadowsPower, hueHighlightsPower, inflection, inflectionRangeStart, inflectionRangeEnd);

            s = ScaleUnitaryDoubleCurve(s, saturationMidX, saturationMidY, saturationShadowsPower, saturationHighlightsPower);
            l = ScaleUnitaryDoubleCurve(l, lightnessMidX, lightnessMidY, lightnessShadowsPower, lightnessHighlightsPower);

            ITypeableColor color;

            switch (colorModelName)
            {
                case ColorModelName.Hsl:
                    color = TypeableColorConverter.FromTypeableHsl(h, s, l);
                    break;

                case ColorModelName.Hsv:
                    color = TypeableColorConverter.FromTypeableHsv(h, s, l);
                    break;

                case ColorModelName.Hcj:
                    color = TypeableColorConverter.FromTypeableHcj(h, s, l);
                    break;

                case ColorModelName.Hcl:
                    color = TypeableColorConverter.FromTypeableHcl(h, s, l);
                    break;

                default:
                    throw new InvalidOperationException($"Unhandled color model \"{ colorModelName }\"");
            }

            return new GradientPaletteMark(inflection, color, false);
        }

        public static IGradientPaletteMark GetMarkFromTypeableHsv(double inflection, int h, int s, int v, bool isTint)
        {
            return new GradientPaletteMark(inflection, TypeableColorConverter.FromTypeableHsv(h, s, v), isTint);
        }

        #endregion

        #region General Dependencies

        /// <summary>
        /// w maps the inflection's place within the inflection range to the 0..1 range through the
        /// hue curve. The hue becomes h plus hEndShift times w, rounded and passed to MathLib.Rest
        /// with 10001. For example, h 9000, hEndShift 2000 and w 1 give 11000 before MathLib.Rest.
        /// </summary>
        public static int GetHue(int h, int hEndShift, double hueMidX, double hueMidY, double hueShadowsPower, double hueHighlightsPower, double inflection, double inflectionRangeStart, double inflectionRangeEnd)
        {
            double w = MathLib.ScaleUnitaryDoubleCurve(
                    MathLib.Lowest(inflection, 1),
                    inflectionRangeStart, inflectionRangeEnd,
                    0, 1,
                    hueMidX, hueMidY, hueShadowsPower, hueHighlightsPower);

            return MathLib.Rest(MathLib.RoundInt((h) + hEndShift * w), 10000 + 1);
        }

        /// <summary>
        /// Divides the integer by 10000, applies MathLib.Lowest with 1, runs the curve from [0,1]
        /// onto [0,1], and scales back to an integer with 10000. For example, 5000 enters the curve
        /// as 0.5.
        /// </summary>
        public static int ScaleUnitaryDoubleCurve(int value, double midX, double midY, double shadowsPower, double highlightsPower)
        {
            return MathLib.ScaleUnitaryToInt(MathLib.ScaleUnitaryDoubleCurve(MathLib.Lowest((value / 10000d), 1), 0, 1, 0, 1, midX, midY, shadowsPower, highlightsPower), 10000);
        }

        #endregion

        #region Private Methods

        /// <exception cref="InvalidOperationException">Throws if "throwOnError" is true.</exception>
        private static string? ThrowOrReturnMessage(string errorMessage, bool throwOnError = true)
        {
            // When not throwing, this returns the message itself. Callers treat a non-empty result
            // as a failure.
            if(throwOnError)
                throw new InvalidOperationException(errorMessage);

            // Every message passed in by ValidateMarks is a non-empty literal, so in non-throwing
            // mode each failed check returns straight away.
            return errorMessage;
        }

        #endregion
    }
}
