using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// Turns a pixel's reduced scalar into its reduced color, the palette coordinate in [0...1].
    /// The scalar bounds split the values into three ranges: [min...mid) is the low range,
    /// [mid...max] the high range and everything outside [min...max] the infinite range. An
    /// inactive low or high range reducer hands its range to the other one; with both inactive,
    /// the infinite range reducer takes every value. An inactive infinite range reducer leaves the
    /// values outside the bounds at the nearest bound (the boundary case).
    /// After the range reducer, the frequency and offset are applied (keeping the fractional
    /// part), then the palette coverage, the kaleidoscope and the palette scalar range.
    /// </summary>
    public static class FluonEngineColorReducer
    {
        /// <summary>
        /// Returns whether the computed bounds are used, and the min, mid and max bounds in use:
        /// the computed ones, with mid placed at ComputedReducedScalarMidFraction between them, or
        /// the manual ones.
        /// </summary>
        public static (bool UseComputed, double Min, double Mid, double Max) GetReducedScalarBounds(IFluonConfiguration fluonConfiguration, bool isAnimation, double computedReducedScalarMin, double computedReducedScalarMax)
        {
            var useComputed = isAnimation ? fluonConfiguration.UseComputedReducedScalarMinMidMaxForAnimations : fluonConfiguration.UseComputedReducedScalarMinMidMaxForImages;
            if (!useComputed)
            {
                return (false, fluonConfiguration.ManualReducedScalarMin, fluonConfiguration.ManualReducedScalarMid, fluonConfiguration.ManualReducedScalarMax);
            }

            var computedReducedScalarMid = computedReducedScalarMin + (computedReducedScalarMax - computedReducedScalarMin) * fluonConfiguration.ComputedReducedScalarMidFraction;
            return (true, computedReducedScalarMin, computedReducedScalarMid, computedReducedScalarMax);
        }

        public static double ApplyColorReducer(IFluonContext fluonContext,
                                               IFluonConfiguration fluonConfiguration,
                                               IPixelContext pixelContext,
                                               bool isAnimation,
                                               double computedReducedScalarMin,
                                               double computedReducedScalarMax,
                                               double kaleidoscopeInflection,
                                               double reducedScalar,
                                               bool hasEscaped,
                                               out AppliedColorReducer appliedColorReducer)
        {
            var (_, min, mid, max) = GetReducedScalarBounds(fluonConfiguration, isAnimation, computedReducedScalarMin, computedReducedScalarMax);
            var lowIsActive = fluonConfiguration.LowRangeColorReducer.IsActive;
            var highIsActive = fluonConfiguration.HighRangeColorReducer.IsActive;
            var infiniteIsActive = fluonConfiguration.InfiniteRangeColorReducer.IsActive;
            IColorReducer colorReducer;
            IColorReducerConfiguration colorReducerConfiguration;
            double reducerInput;
            var isOutsideBounds = reducedScalar < min || reducedScalar > max;
            if (infiniteIsActive && (isOutsideBounds || (!lowIsActive && !highIsActive)))
            {
                appliedColorReducer = AppliedColorReducer.Infinite;
                colorReducer = fluonContext.InfiniteRangeColorReducer;
                colorReducerConfiguration = fluonConfiguration.InfiniteRangeColorReducer;
                // The distance beyond the nearest bound, measured in widths of the bounds, so the
                // input grows without limit; inside the bounds it is the unitary position.
                reducerInput = reducedScalar > max ? GetPositionInRange(reducedScalar - max, 0.0, max - min) : reducedScalar < min ? GetPositionInRange(min - reducedScalar, 0.0, max - min) : GetPositionInRange(reducedScalar, min, max);
            }
            else
            {
                // Here the infinite range reducer is inactive or the value lies within the bounds.
                var scalar = MathLib.Limit(reducedScalar, min, max);
                var lowRangeEnd = highIsActive ? mid : max;
                var highRangeStart = lowIsActive ? mid : min;
                if (lowIsActive && (scalar < lowRangeEnd || !highIsActive))
                {
                    appliedColorReducer = AppliedColorReducer.Low;
                    colorReducer = fluonContext.LowRangeColorReducer;
                    colorReducerConfiguration = fluonConfiguration.LowRangeColorReducer;
                    reducerInput = GetPositionInRange(scalar, min, lowRangeEnd);
                }
                else
                {
                    appliedColorReducer = AppliedColorReducer.High;
                    colorReducer = fluonContext.HighRangeColorReducer;
                    colorReducerConfiguration = fluonConfiguration.HighRangeColorReducer;
                    reducerInput = GetPositionInRange(scalar, highRangeStart, max);
                }

                if (isOutsideBounds)
                {
                    appliedColorReducer = AppliedColorReducer.Boundary;
                }
            }

            var reducedColor = colorReducer.ReduceToUnitary(fluonContext, fluonConfiguration, pixelContext, colorReducerConfiguration, reducerInput);
            return FinalizeReducedColor(fluonConfiguration, colorReducerConfiguration, reducedColor, hasEscaped, kaleidoscopeInflection);
        }

        /// <summary>
        /// A pixel with an error takes its color from PixelWithErrorRenderMode, an unescaped pixel
        /// from UnescapedPixelRenderMode: the color at the start or the end of the palette (through
        /// the low range reducer's kaleidoscope), or the skip-render color.
        /// </summary>
        public static ExtractedColor GetColorForUnrenderablePixel(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, IPixelContext pixelContext, double kaleidoscopeInflection, bool hasError)
        {
            double? reducedColor;
            if (hasError)
            {
                reducedColor = fluonConfiguration.PixelWithErrorRenderMode switch
                {
                    PixelWithErrorRenderMode.Minimum => 0.0,
                    PixelWithErrorRenderMode.Maximum => 1.0,
                    _ => null
                };
            }
            else
            {
                reducedColor = fluonConfiguration.UnescapedPixelRenderMode switch
                {
                    UnescapedPixelRenderMode.Minimum => 0.0,
                    UnescapedPixelRenderMode.Maximum => 1.0,
                    _ => null
                };
            }

            if (reducedColor == null)
            {
                return new ExtractedColor(PixelRgbColor.FromRgb16Bits(fluonConfiguration.ColorForSkipRenderAsRgb));
            }

            var kaleidoscope = fluonConfiguration.LowRangeColorReducer.Kaleidoscope ?? ReducedColorKaleidoscopeMode.None;
            var finalValue = ApplyKaleidoscope(reducedColor.Value, kaleidoscope, kaleidoscopeInflection).ScaleUnitaryToRange(fluonConfiguration.PaletteScalarMin, fluonConfiguration.PaletteScalarMax);
            return fluonContext.ColorExtractor.Extract(fluonContext, fluonConfiguration, pixelContext, new ColorDeterminant(finalValue));
        }

        /// <summary>
        /// The position of x in units of the range width from its start; a range with no width
        /// gives 0.
        /// </summary>
        private static double GetPositionInRange(double x, double rangeStart, double rangeEnd)
        {
            return rangeEnd > rangeStart ? (x - rangeStart) / (rangeEnd - rangeStart) : 0.0;
        }

        /// <summary>
        /// Unescaped pixels use their own frequency and an added offset when these are set.
        /// </summary>
        private static double FinalizeReducedColor(IFluonConfiguration fluonConfiguration, IColorReducerConfiguration colorReducerConfiguration, double reducedColor, bool hasEscaped, double kaleidoscopeInflection)
        {
            var frequency = !hasEscaped && colorReducerConfiguration.UnescapedPixelsFrequency.HasValue ? colorReducerConfiguration.UnescapedPixelsFrequency.Value : colorReducerConfiguration.Frequency;
            var offset = fluonConfiguration.ReducedColorOffset + (!hasEscaped ? colorReducerConfiguration.UnescapedPixelsReducedColorOffset ?? 0.0 : 0.0);
            // A NaN from the reducer is kept, so the caller sees the error.
            if (MathLib.HasError(reducedColor))
            {
                return reducedColor;
            }

            var value = MathLib.FractionalPart(reducedColor * frequency + offset, fluonConfiguration.MirrorWhenReducedColorFrequencyAndOffset);
            value *= colorReducerConfiguration.PaletteCoverage;
            value = ApplyKaleidoscope(value, colorReducerConfiguration.Kaleidoscope ?? ReducedColorKaleidoscopeMode.None, kaleidoscopeInflection);
            return value.ScaleUnitaryToRange(fluonConfiguration.PaletteScalarMin, fluonConfiguration.PaletteScalarMax);
        }

        /// <summary>
        /// Gives the position in the palette that shows the same color as position x of the palette
        /// whose marks went through PaletteExtensions.IntegrateKaleidoscope with the same mode; s
        /// is the kaleidoscope inflection (the tint mark) that splits the palette in two parts.
        /// Where the mapping jumps, the position takes the part before the jump, as the marks keep
        /// the first mark laid at a position.
        /// </summary>
        public static double ApplyKaleidoscope(double x, ReducedColorKaleidoscopeMode kaleidoscope, double s)
        {
            double result;
            switch (kaleidoscope)
            {
                case ReducedColorKaleidoscopeMode.None:
                    return x;
                case ReducedColorKaleidoscopeMode.ReverseAll:
                    result = 1.0 - x;
                    break;
                case ReducedColorKaleidoscopeMode.MirrorAll:
                    result = x <= 0.5 ? 2.0 * x : 2.0 - 2.0 * x;
                    break;
                case ReducedColorKaleidoscopeMode.ReverseHalves:
                    result = x <= s ? s - x : 1.0 + s - x;
                    break;
                case ReducedColorKaleidoscopeMode.MirrorHalves:
                    result = x < s / 2.0 ? 2.0 * x : x <= s ? 2.0 * s - 2.0 * x : x < (1.0 + s) / 2.0 ? 1.0 - 2.0 * (x - s) : 2.0 * x - 1.0;
                    break;
                case ReducedColorKaleidoscopeMode.ReverseHalvesMirrorHalves:
                    result = x < s / 2.0 ? s - 2.0 * x : x < (1.0 + s) / 2.0 ? 2.0 * x - s : 2.0 + s - 2.0 * x;
                    break;
                case ReducedColorKaleidoscopeMode.ReverseAllMirrorHalves:
                    result = x < (1.0 - s) / 2.0 ? 1.0 - 2.0 * x : x <= 1.0 - s ? 2.0 * x + 2.0 * s - 1.0 : x < 1.0 - s / 2.0 ? 2.0 * x - 2.0 + 2.0 * s : 2.0 - 2.0 * x;
                    break;
                case ReducedColorKaleidoscopeMode.ReverseAllReverseHalvesMirrorHalves:
                    result = x < (1.0 - s) / 2.0 ? s + 2.0 * x : x < 1.0 - s / 2.0 ? 2.0 - s - 2.0 * x : 2.0 * x - 2.0 + s;
                    break;
                default:
                    throw new InvalidOperationException($"Unhandled kaleidoscope \"{kaleidoscope}\".");
            }

            return MathLib.Limit(result, 0.0, 1.0);
        }
    }
}
