using System.Windows.Forms;
using System.Drawing;


namespace Got.Libraries
{
	/// <summary>
	/// 10/12/22
	/// 
	/// Procedures that support tooltips.
	/// </summary>
	public static class TooltipUtil
	{
		/// <summary>
		/// The actual ToolTip control not accessible from other assemblies!
		/// 
		/// Is hidden when disposed.
		/// </summary>
		private static ToolTip TooltipField = new ToolTip();



		/// <summary>
		/// 12/21
		/// 
		/// Returns my app's main form control.
		/// </summary>
		private static Control GetParent()
		{
			// The first open form stands in as the main form; null when no form is open.
			return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
		}



		/// <summary>
		/// 10/12/22
		/// 
		/// Pops up my tooltip.
		///
		/// (titleArg) - Ignored if empty.
		/// (showDurationArg) - In seconds.
		///
		/// Adapted from https://www.codeproject.com/Tips/376245/ToolTip-Control-Overview
		/// </summary>
		public static void Show(string titleArg, string textArg, ToolTipIcon iconArg,
			double showDurationArg, int xOffsetArg, int yOffsetArg, bool nextToMouse=false, bool darkTheme = false)
		{
			// A tooltip without a title showed no text, so an empty title is replaced by one
			// matching the icon, with Information as the fallback.
			if (TextUtil.IsEmpty(titleArg)) // assign a title if not present; this is required to see the text text!
			{
				if (iconArg == ToolTipIcon.Error)
					titleArg = "Error";
				else
					if (iconArg == ToolTipIcon.Warning)
					titleArg = "Warning";
				else
					titleArg = "Information";
			} // if

			// Zero or negative durations fall back to five seconds.
			if (showDurationArg <= 0)
				showDurationArg = 5;

			// Hiding first lets a new call replace a tooltip that is still on screen.
			Hide();

			var parent = GetParent();

			int xBorderOffset = SystemInformation.BorderSize.Width + SystemInformation.Border3DSize.Width;
			// The offsets add the window border and the caption height, so (0, 0) lands just
			// inside the top-left of the client area.
			int yBorderOffset = SystemInformation.BorderSize.Height + SystemInformation.Border3DSize.Height + SystemInformation.CaptionHeight;

			// With nextToMouse the parent must exist, since PointToClient is called on it
			// directly.
			Point location = nextToMouse ?
				parent.PointToClient(Control.MousePosition) : new Point(xBorderOffset + xOffsetArg, yBorderOffset + yOffsetArg);

			TooltipField.ToolTipTitle = titleArg;
			TooltipField.ToolTipIcon = iconArg;
			TooltipField.ShowAlways = true;

			// The colours are never reset, so a dark-theme call leaves the later tooltips dark
			// too.
			if (darkTheme)
			{
				TooltipField.BackColor = Color.Black;
				TooltipField.ForeColor = Color.LightGray;
			} // if

			// Seconds become milliseconds, e.g. 2.5 gives 2500.
			TooltipField.Show(textArg, parent, location, (int)(showDurationArg * 1000));
		} // end procedure



		/// <summary>
		/// 10/12/22 - an overload to support short default Y position of tooltip.
		/// </summary>
		public static void Show(string titleArg, string textArg, ToolTipIcon iconArg, double showDurationArg,
			bool nextToMouse=false, bool darkTheme = false)
		{
			Show(titleArg, textArg, iconArg, showDurationArg, 0, 0, nextToMouse, darkTheme);
		} // end procedure



		/// <summary>
		/// 2/25
		/// 
		/// Hides my tooltip.
		/// </summary>
		public static void Hide()
		{
			// With no open form there is nothing to hide, so the call does nothing.
			var parent = GetParent();

			if (parent != null)
				TooltipField.Hide(parent);
		} // end procedure



	} // end of class



} // end of namespace
