/*
 * Immutable set of colors and lightness values for drawing a signature, filled once through the
 * constructor into readonly fields. ImageSaver reads three of them: AreaAverageColor seeds a
 * second SignatureWriter.GetColors pass, and BackgroundColorLightnessShift and
 * BorderColorLightnessOverrideDistance are forwarded into the mosaic signature color step.
 */
using Lanralor.Dependz.Color;

namespace Lanralor.Processing.ImageProcessing
{
	public class SignatureColors
	{
		public readonly AreaAverageColor AreaAverageColor;

		public readonly PixelRgbColor BackgroundColor;

		public readonly PixelRgbColor BorderColor;

		public readonly int BackgroundColorLightnessShift;

		public readonly int BorderColorLightnessLowContrastDistance;

		/// <summary>
		/// Nullable, and ImageSaver forwards it as is, including null.
		/// </summary>
		public readonly int? BorderColorLightnessOverrideDistance;

		public SignatureColors(AreaAverageColor areaAverageColor, PixelRgbColor backgroundColor, PixelRgbColor borderColor, int backgroundColorLightnessShift, int borderColorLightnessLowContrastDistance, int? borderColorLightnessOverrideDistance)
		{
			this.AreaAverageColor = areaAverageColor;
			this.BackgroundColor = backgroundColor;
			this.BorderColor = borderColor;
			this.BackgroundColorLightnessShift = backgroundColorLightnessShift;
			this.BorderColorLightnessLowContrastDistance = borderColorLightnessLowContrastDistance;
			this.BorderColorLightnessOverrideDistance = borderColorLightnessOverrideDistance;
		}
	}
}
