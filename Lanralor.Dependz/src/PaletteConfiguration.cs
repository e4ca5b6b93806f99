/*
 * Holds palette settings as nullable properties, where null means unset. InitializeDefault fills
 * every setting, Override merges this configuration with another into a new instance setting by
 * setting through PaletteExtensions.Override, Validate range-checks the three PaletteS values, and
 * Clone makes a shallow copy.
 */
using System;
using Lanralor.Dependz.Configuration;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Palette configuration for palette script and other palette generation.
    /// </summary>
    public class PaletteConfiguration : IPaletteConfiguration
    {
        /// <summary>
        /// These defaults repeat the values InitializeDefault assigns, so the two must change
        /// together.
        /// </summary>
        public const ReducedColorKaleidoscopeMode ReducedColorKaleidoscopeDef = ReducedColorKaleidoscopeMode.None;
        public const PaletteVariant PaletteVariantDef = Dependz.PaletteVariant.Specific;
        public const ColorModelName ColorModelDef = ColorModelName.Hsl;
        public const GradientInterpolator GradientInterpolatorDef = Dependz.GradientInterpolator.Jab;

        public virtual ReducedColorKaleidoscopeMode? ReducedColorKaleidoscope { get; set; }

        public virtual PaletteVariant? PaletteVariant { get; set; }

        public virtual ColorModelName? ColorModel { get; set; }

        public virtual GradientInterpolator? GradientInterpolator { get; set; }

        public virtual double? PaletteS1 { get; set; }

        public virtual double? PaletteS2 { get; set; }

        public virtual double? PaletteS3 { get; set; }

        public virtual RgbLuminanceAdjustmentForGradientsMode? RgbLuminanceAdjustmentForGradients { get; set; }

        public static IPaletteConfiguration GetInitializedDefault() => new PaletteConfiguration().InitializeDefault();

        /// <summary>
        /// A shallow copy is enough for this class's own members, which are all nullable value
        /// types.
        /// </summary>
        public virtual IPaletteConfiguration Clone()
            => (PaletteConfiguration) MemberwiseClone();

        public void Validate()
        {
            // Lifted comparisons on an unset value are false, so a null PaletteS1 passes; 1.5
            // throws, while 0 and 1 pass.
            if (PaletteS1 < 0 || PaletteS1 > 1)
            {
                throw new ArgumentOutOfRangeException("PaletteS1");
            }

            if (PaletteS2 < 0 || PaletteS2 > 1)
            {
                throw new ArgumentOutOfRangeException("PaletteS2");
            }

            if (PaletteS3 < 0 || PaletteS3 > 1)
            {
                throw new ArgumentOutOfRangeException("PaletteS3");
            }
        }

        /// <summary>
        /// Sets every setting, overwriting earlier values, and returns this so
        /// GetInitializedDefault can chain it.
        /// </summary>
        public IPaletteConfiguration InitializeDefault()
        {
            ReducedColorKaleidoscope = ReducedColorKaleidoscopeMode.None;
            PaletteVariant = Dependz.PaletteVariant.Specific;
            ColorModel = ColorModelName.Hsl;
            GradientInterpolator = Dependz.GradientInterpolator.Jab;
            PaletteS1 = 1.0;
            PaletteS2 = 1.0;
            PaletteS3 = 1.0;
            RgbLuminanceAdjustmentForGradients = RgbLuminanceAdjustmentForGradientsMode.None;

            return this;
        }

        public IPaletteConfiguration Override(IPaletteConfiguration overridingConfiguration)
        {
            // Builds a fresh instance and leaves both inputs unchanged; overridingConfiguration
            // must not be null. Properties are merged one by one, so a new setting needs its own
            // line here.
            return new PaletteConfiguration
            {
                ReducedColorKaleidoscope = Override(ReducedColorKaleidoscope, overridingConfiguration.ReducedColorKaleidoscope),
                PaletteVariant = Override(PaletteVariant, overridingConfiguration.PaletteVariant),
                ColorModel = Override(ColorModel, overridingConfiguration.ColorModel),
                GradientInterpolator = Override(GradientInterpolator, overridingConfiguration.GradientInterpolator),
                PaletteS1 = Override(PaletteS1, overridingConfiguration.PaletteS1),
                PaletteS2 = Override(PaletteS2, overridingConfiguration.PaletteS2),
                PaletteS3 = Override(PaletteS3, overridingConfiguration.PaletteS3),
                RgbLuminanceAdjustmentForGradients = Override(RgbLuminanceAdjustmentForGradients,
                    overridingConfiguration.RgbLuminanceAdjustmentForGradients),
            };
        }

        /// <summary>
        /// Only four settings are printed; an unset one appears as an empty field.
        /// </summary>
        public override string ToString()
            => $"{ReducedColorKaleidoscope} | {PaletteVariant} | {ColorModel} | {GradientInterpolator}";

        /// <summary>
        /// The struct constraint makes T? a Nullable&lt;T&gt;, which every property type here is.
        /// </summary>
        protected static T? Override<T>(T? value, T? overrideValue)
            where T : struct
            => PaletteExtensions.Override(value, overrideValue);
    }
}
