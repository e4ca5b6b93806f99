/*
 * Redeclares the base palette settings as nullable overrides and tags each one with property-grid
 * metadata and the auto-recolor attribute. PaletteS1 to PaletteS3 are edited with a nullable
 * slider editor, and the other settings use the default editors for their types. Every property is
 * auto-implemented, so reading or writing one only stores or returns the value, null included, and
 * nothing in this class checks ranges or combinations of values. Clone is the only behavior added.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries.PropertyGrid;
using System.ComponentModel;
using System.Drawing.Design;

namespace Lanralor.Processing
{
	/// <summary>
	/// <para>A palette-related configuration with possibly overridden values. If a value is null then, depending on the given method, it may just mean that that value isn't overridden.</para>
	/// </summary>
	public class PaletteOverridingConfiguration : PaletteConfiguration
	{
		/// <inheritdoc cref="IPaletteConfiguration.ReducedColorKaleidoscope"/>
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The kaleidoscope for the reduced color. Useful for bitonal gradient palettes (with a tint mark). If this value is modified, the fluon is recolored instead of regenerated.")]
		public override ReducedColorKaleidoscopeMode? ReducedColorKaleidoscope { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.PaletteVariant"/>
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The variant of a gradient palette. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override PaletteVariant? PaletteVariant { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.ColorModel"/>
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The color model. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override ColorModelName? ColorModel { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.GradientInterpolator"/>
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The gradient palette interpolator. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override GradientInterpolator? GradientInterpolator { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.PaletteS1"/>
		[Editor(typeof(RealNullable_N1_1_SliderPropertyEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("Parameter for the palette. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override double? PaletteS1 { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.PaletteS2"/>
		[Editor(typeof(RealNullable_N1_1_SliderPropertyEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("Parameter for the palette. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override double? PaletteS2 { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.PaletteS3"/>
		[Editor(typeof(RealNullable_N1_1_SliderPropertyEditor), typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("Parameter for the palette. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override double? PaletteS3 { get; set; }
		/// <inheritdoc cref="IPaletteConfiguration.RgbLuminanceAdjustmentForGradients"/>
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The mode in which to adjust the color luminance in a gradient palette. Use when gradients become gray. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override RgbLuminanceAdjustmentForGradientsMode? RgbLuminanceAdjustmentForGradients { get; set; }

		/// <inheritdoc cref="IPaletteConfiguration.Clone"/>
		public override IPaletteConfiguration Clone()
		{
			// MemberwiseClone copies every field into a new instance of the same runtime type,
			// including fields the base class declares, so the cast also holds for subclasses;
			// value fields are duplicated and reference fields point to the same objects as the
			// original.
			return (PaletteOverridingConfiguration)MemberwiseClone();
		}
	}
}
