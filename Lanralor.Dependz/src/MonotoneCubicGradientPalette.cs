/*
 * Gradient palette that evaluates its marks with an interpolator picked from the overridden
 * configuration's GradientInterpolator: RGB, XYZ, Luv, Lab or Jab monotone cubic, or linear Jab.
 * InitializeCache builds the interpolator from the validated Marks, and ComputeColor delegates
 * every lookup to it, so ComputeColor is usable only after InitializeCache.
 */
using System;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz
{
    public abstract class MonotoneCubicGradientPalette<TScriptConfiguration> : GradientPalette<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        IGradientInterpolator Interpolator;

        protected override void InitializeCache(IFluonConfiguration fc)
        {
            // Must run first: it validates and stores Marks, which GetInterpolators below reads.
            base.InitializeCache(fc);

            switch (PX.OverriddenConfiguration.GradientInterpolator)
            {
                case GradientInterpolator.Rgb:
                    Interpolator = new MonotoneCubicRgbGradientInterpolator();
                    break;
                case GradientInterpolator.Xyz:
                    Interpolator = new MonotoneCubicXyzGradientInterpolator();
                    break;
                case GradientInterpolator.Luv:
                    Interpolator = new MonotoneCubicLuvGradientInterpolator();
                    break;
                case GradientInterpolator.Lab:
                    Interpolator = new MonotoneCubicLabGradientInterpolator();
                    break;
                case GradientInterpolator.Jab:
                    Interpolator = new MonotoneCubicJabGradientInterpolator();
                    break;
                    case GradientInterpolator.JabLinear:
                    Interpolator = new LinearJabGradientInterpolator();
                    break;
                // Any interpolator value without a case throws here, so a new enum member needs
                // its own case.
                default:
                    throw new InvalidOperationException($"Unhandled gradient palette interpolator" +
                        $" \"{PX.OverriddenConfiguration.GradientInterpolator}\"");
            }

            Interpolator.GetInterpolators(fc, PX, Marks);
        }

        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc,
                                                      double scalar)
            => Interpolator.ComputeColor(fc, scalar);
    }
}
