/*
 * Shared base for the monotone cubic interpolators: a subclass builds its curves from the marks in
 * GetInterpolators and evaluates them in ComputeColor, and this class adds RGB luminance helpers.
 * The luminance mode is read from PaletteContext's overridden configuration, so PaletteContext has
 * to be set, as the Jab subclass does at the start of GetInterpolators, before
 * RgbLuminanceAdjustmentForGradients or ShouldAdjustRgbLuminance is read.
 */
using System;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Lanralor.Dependz.Color;
using Got.Libraries;

namespace Lanralor.Dependz
{
    public abstract class MonotoneCubicGradientInterpolator : IGradientInterpolator
    {
        protected IPaletteContext PaletteContext;

        public abstract PixelRgbColor ComputeColor(IFluonConfiguration fc,
                                                   double scalar);

        public abstract void GetInterpolators(IFluonConfiguration fc,
                                              IPaletteContext paletteContext,
                                              IGradientPaletteMarkList marks);

        protected RgbLuminanceAdjustmentForGradientsMode RgbLuminanceAdjustmentForGradients
            => PaletteContext.OverriddenConfiguration.RgbLuminanceAdjustmentForGradients.Value;

        protected bool ShouldAdjustRgbLuminance
            => RgbLuminanceAdjustmentForGradients != RgbLuminanceAdjustmentForGradientsMode.None;

        protected static (double rNew, double gNew, double bNew) AdjustLuminance(
            IFluonConfiguration fc,
            RgbLuminanceAdjustmentForGradientsMode luminanceAdjustmentForGradients,
            double r,
            double g,
            double b,
            double l)
        {
            // Scales all three channels by l over the measured luminance and caps each at 1: r, g,
            // b of 0.2, 0.4, 0.2 measured at 0.3 with l 0.6 become 0.4, 0.8, 0.4. The cap can
            // leave the result darker than l, and l must be on the scale GetLuminance uses for the
            // mode.
            var luminance = GetLuminance(fc, luminanceAdjustmentForGradients, r, g, b);
            // A luminance at or below Double.Epsilon, such as black's, returns the channels
            // unchanged instead of dividing by zero.
            if (luminance > Double.Epsilon)
            {
                var luminanceAdjustment = l / luminance;
                r = Math.Min(luminanceAdjustment * r, 1);
                g = Math.Min(luminanceAdjustment * g, 1);
                b = Math.Min(luminanceAdjustment * b, 1);
            }

            return (r, g, b);
        }

        protected static double GetLuminance(
            IFluonConfiguration fc,
            RgbLuminanceAdjustmentForGradientsMode luminanceAdjustmentForGradients,
            double r,
            double g,
            double b)
        {
            IRgbScalar rgb = RgbScalar.FromRgbScalar(r, g, b);

            // The Double modes linearize the channels with the color space's transfer curve first
            // and re-encode the result; the Perceptual modes pass relative luminance through
            // GetPerceptualLuminance.
            switch (luminanceAdjustmentForGradients)
            {
                case RgbLuminanceAdjustmentForGradientsMode.Linear:
                    return GetRelativeLuminance(rgb);
                case RgbLuminanceAdjustmentForGradientsMode.DoubleLinear:
                    {
                        rgb = LinearRgbConverter.ToLinear(rgb, fc.HclColorSpace);
                        return GammaConverter.FromLinear(GetRelativeLuminance(rgb), fc.HclColorSpace);
                    }
                case RgbLuminanceAdjustmentForGradientsMode.LinearPerceptual:
                    return GetPerceptualLuminance(GetRelativeLuminance(rgb));
                case RgbLuminanceAdjustmentForGradientsMode.DoubleLinearPerceptual:
                    {
                        rgb = LinearRgbConverter.ToLinear(rgb, fc.HclColorSpace);
                        return GammaConverter.FromLinear(GetPerceptualLuminance(GetRelativeLuminance(rgb)), fc.HclColorSpace);
                    }

                default:
                    throw new InvalidOperationException($"Unhandled luminance adjustment \"{luminanceAdjustmentForGradients}\"");
            }
        }

        /// <summary>
        /// The three weights sum to 1 within rounding, so white (1, 1, 1) gives 1 and black gives
        /// 0.
        /// </summary>
        protected static double GetRelativeLuminance(IRgbScalar rgb)
            => (rgb.R * 0.21263900587151027) +
                (rgb.G * 0.715168678767756) +
                (rgb.B * 0.07219231536073371);

        protected static double GetPerceptualLuminance(double relativeLuminance)
        {
            // The CIE L* form: a linear segment of Kappa times Y at or below
            // XyzConverter.Epsilon3, otherwise 116 times MathLib.PowRoot3A of Y minus 16.
            if (relativeLuminance <= XyzConverter.Epsilon3)
            {
                return XyzConverter.Kappa * relativeLuminance;
            }
            else
            {
                return 116 * MathLib.PowRoot3A(relativeLuminance) - 16;
            }
        }
    }
}
