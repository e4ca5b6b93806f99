/*
 * Redeclares the active flag, inflection and color of the base gradient palette mark only to
 * attach property-grid, editor and JSON metadata, and passes every constructor through to the
 * base. The color is read and written through the typeable-color JSON converter, type converter
 * and editor, and it starts as TypeableColor.BlackHsl unless a constructor assigns it. Clone gives
 * the copy its own color object instead of sharing the original's.
 */
using ColorManagement.ColorModels;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Drawing.Design;
using TypeableColorJsonConverter = Got.Libraries.TypeableColorJsonConverter;
using TypeableColorPropertyEditor = Got.Libraries.PropertyGrid.TypeableColorPropertyEditor;
using TypeableColorTypeConverter = Got.Libraries.PropertyGrid.TypeableColorTypeConverter;

namespace Lanralor.Processing
{
	/// <inheritdoc cref="IGradientPaletteMark"/>
	public class GradientPaletteMark : Dependz.GradientPaletteMark
	{
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("If this is true, the mark is used in the manual palette. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override bool IsActive { get; set; }

		[DefaultValue(0d)]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Description("The point within the range of the reduced color where the color ends. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override double Inflection { get; set; }

		[JsonConverter(typeof(TypeableColorJsonConverter))]
		[TypeConverter(typeof(TypeableColorTypeConverter))]
		[NotifyParentProperty(true)]
		[AutoRecolorOnConfigurationChange]
		[Editor(typeof(TypeableColorPropertyEditor), typeof(UITypeEditor))]
		[Description("The color of the range of the reduced color that's covered from the previous mark to the next one. If this value is modified, the fluon is recolored instead of regenerated.")]
		public override ITypeableColor Color { get; set; } = TypeableColor.BlackHsl;

		public GradientPaletteMark()
		{
		}

		public GradientPaletteMark(bool isActive, double inflection, ITypeableColor color, bool isTint) : base(isActive, inflection, color, isTint)
		{
		}
		public GradientPaletteMark(Dependz.IGradientPaletteMark gradientPaletteMark) : base(gradientPaletteMark)
		{
		}

		/// <summary>
		/// MemberwiseClone makes a shallow copy of the same runtime type, so the cast holds for
		/// this class and its subclasses; Color is then replaced by a clone of itself so that
		/// editing the copy's color leaves the original unchanged, and a null color stays null
		/// through ?..
		/// </summary>
		public override Dependz.IGradientPaletteMark Clone()
		{
			GradientPaletteMark clone = (GradientPaletteMark)MemberwiseClone();

			clone.Color = Color?.Clone();

			return clone;
		}
	}
}
