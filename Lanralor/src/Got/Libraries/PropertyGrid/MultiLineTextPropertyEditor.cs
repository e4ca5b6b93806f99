/*
 * Drop-down editor that lets a string property be edited in a 600×300 multi-line text box, where
 * Enter inserts a line break instead of closing the drop-down.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;

namespace Got.Libraries.PropertyGrid
{
	public class MultiLineTextPropertyEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
			object value)
		{
			if (provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService editorService)
			{
				TextBox editControl = new TextBox {
					Multiline = true,
					ScrollBars = ScrollBars.Vertical,
					Width = 600, Height = 300,
					BorderStyle = BorderStyle.None,
					AcceptsReturn = true,
					Text = value as string
				};

				// Blocks until the drop-down closes, then the box's text, possibly edited, is
				// returned.
				editorService.DropDownControl(editControl);

				return editControl.Text;
			}

			return value;
		}
	}
}
