using System;
using System.Diagnostics;


namespace Got.Libraries
{
	/// <summary>
	/// Procedures that manage web and mail functions.
	/// </summary>
	public static class WebUtil
	{
		/// <summary>
		/// 12/1/20
		/// 
		/// Passing a valid email suffix to this procedure will open up the OS email program if installed.
		/// 
		/// (destEmailAddr) - The destination email address.
		/// </summary>
		public static void StartEmailApp(string destEmailAddr, string emailSubject)
		{
			// Only the subject is escaped, and a null subject becomes empty; the address is
			// inserted as given.
			string mailUri = $"mailto:{destEmailAddr}?subject={Uri.EscapeDataString(emailSubject ?? "")}";

			// UseShellExecute is required on .NET Core and later to open a URI through its
			// registered handler; the returned process handle is only disposed.
			using (Process.Start(new ProcessStartInfo(mailUri) { UseShellExecute = true }))
			{

			} // using
		} // end procedure



		/// <summary>
		/// 10/23/20
		/// 
		/// Passing a valid URL to this procedure will open the default web browser.
		/// 
		/// 3/17/21 - Added "using" to Process.Start().
		/// </summary>
		public static void VisitUri(string uri)
		{
			try
			{
				using (Process.Start(new ProcessStartInfo(uri, "") { UseShellExecute = true }))
				{
				} // using
			} // try

			catch (Exception e)
			{
				// Any launch failure is rewrapped with the URI for display, keeping the original
				// error as the inner exception.
				throw new ApplicationException($"Failed to visit the specified website address\n\"{uri}\".", e);
			} // catch
		} // end procedure


	} // end of class



} // end of namespace
