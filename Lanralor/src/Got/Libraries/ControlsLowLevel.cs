using System.Windows.Forms;
using System.Reflection;

namespace Got.Libraries
{
	/// <summary>
	/// 10/12/22
	/// 
	/// A collection of supporting procedures for some controls.  Many of these
	/// use low-level native .NET techniques.
	/// 
	/// These are in addition to the tools available in ControlsHigh.
	/// </summary>
	public static class ControlsLowLevel
	{

		/// <summary>
		/// Removes obnoxious flicker from many controls, particularly Panels.
		/// 
		/// From https://learn.microsoft.com/en-us/dotnet/desktop/winforms/controls/reduce-flicker-with-double-buffering-for-forms-and-controls?view=netframeworkdesktop-4.8
		/// </summary>
		public static void StopFlicker(Control panel)
		{
			// DoubleBuffered is protected on Control, so it is set through reflection; binding on
			// typeof(Panel) still works for any Control because the property is inherited, and a
			// non-Control argument would fail at run time.
			typeof(Panel).InvokeMember("DoubleBuffered",
				BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
				null, panel, new object[] { true });
		}

	} // end of class



} // end of namespace
