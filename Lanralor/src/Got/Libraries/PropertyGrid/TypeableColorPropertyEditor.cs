/*
 * Modal editor that opens the standard color dialog preset to the current TypeableColor, reduced
 * to 8-bit RGB channels. On OK the picked RGB is converted with FromRgb8BitsToHcj and returned;
 * otherwise the original value is kept.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Got.Libraries.PropertyGrid
{
    public class TypeableColorPropertyEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;
		/// <summary>
		/// No swatch is painted beside the value in the grid.
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) { return false; }
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var typeableColor = (TypeableColor)value;

			IRgb16Bits rgb16Bits = TypeableColorConverter.ParseAnyIntoRgb16Bits(typeableColor);
			ColorDialog colorDialog = new ColorDialog { FullOpen = true,
				Color = Color.FromArgb(rgb16Bits.R8Bits, rgb16Bits.G8Bits, rgb16Bits.B8Bits) };
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				var color = colorDialog.Color;
				return TypeableColorConverter.FromRgb8BitsToHcj(color.R, color.G, color.B); }

			return typeableColor;
		}
	}
}
