using System.Windows.Forms;
using Got.Libraries.NativeApi;


namespace Got.Libraries
{
	/// <summary>
	/// 10/12/22
	/// 
	/// Procedures that support all manners of control input.
	/// 
	/// </summary>
	public static class InputUtil
	{

		/// <summary>
		/// 8/17/2021
		/// 
		/// Returns true if (keyArg) is in (keysArg); otherwise returns false.
		/// </summary>
		public static bool KeyInArray(Keys keyArg, Keys[] keysArg)
		{
			// Linear scan; a null (keysArg) throws, an empty array returns false, and duplicates
			// make no difference.
			foreach (Keys k in keysArg)
			{
				if (k == keyArg) return true;
			} // for

			// Reached only when no element matched.
			return false;
		} // end function



		/// <summary>
		/// 2/11/22
		/// 
		/// The high-order bit of the return value will be a one if the (key) key is down; 
		/// otherwise, it will be a zero.
		/// </summary>
		public static bool IsKeyPressed(Keys key)
		{
			// Platforms: Win+
			// https://docs.microsoft.com/en-us/windows/desktop/api/winuser/nf-winuser-getkeystate
			// https://pinvoke.net/default.aspx/user32.getkeystate

			try
			{
				return ((NativeApiUtil.GetKeyState((int)key) & NativeApiUtil.KEY_PRESSED) != 0);
			}
			catch (TypeLoadException) // no user32 (Mono): only the modifier keys can be read
			{
				return (Control.ModifierKeys & (key == Keys.ShiftKey ? Keys.Shift : key == Keys.ControlKey ? Keys.Control : key == Keys.Menu ? Keys.Alt : key)) != 0;
			}
		}


	} // end of class



} // end of namespace
