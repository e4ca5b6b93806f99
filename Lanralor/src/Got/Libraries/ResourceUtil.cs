using System;
using System.IO;
using System.Reflection;
using System.Drawing;



namespace Got.Libraries
{
	/// <summary>
	/// 10/12/22
	/// 
	/// Procedures for managing resource files.
	/// 
	/// 12/29/20
	/// 
	/// To create an embedded resource text file in your solution, insert the Resources item in
	/// the Build Action dropdown list in text file Properties in Visual Studio.
	/// </summary>
	public static class ResourceUtil
	{

		/// <summary>
		/// Returns the names of all embedded resources specified in an (assemblyArg).
		/// Examples:
		/// MyApp:Form1.cs
		/// MyApp.Resources.UnitAbbrevs.txt
		/// 
		/// (prefixArg) - An optional string with which each selected name must start.
		/// 
		/// The items in the returned list must be prefixed by the class name of the assembly
		/// in which the file resides, e.g., "NetPrepProgram.Resources.Pencil.gif"
		/// 
		/// Another example: "MySpeechDataServer2.Resources.Language.UnitAbbreviations.txt"
		/// 
		/// Also see "How to: Access Resources".
		/// </summary>
		public static string[] GetNames(Assembly assemblyArg, string prefixArg)
		{
			if (assemblyArg == null)
				throw new ArgumentNullException(nameof(assemblyArg));

			var allNames = assemblyArg.GetManifestResourceNames();

			// A null or empty prefix returns every manifest name unfiltered.
			if (TextUtil.HasText(prefixArg))
			{
				int count = 0;

				foreach (var name in allNames)
				{
					// Culture-aware and case-insensitive, so "myapp." also selects
					// "MyApp.Resources.Pencil.gif".
					if (name.StartsWith(prefixArg, StringComparison.CurrentCultureIgnoreCase))
						count++;
				} // for

				// Two passes over the names: the first counts matches so this array is sized
				// exactly, and the second pass must use the same test or the fill will overrun or
				// leave nulls.
				var subset = new string[count];
				int j = 0;

				for (int i = 0; i < allNames.Length; i++)
				{
					if (allNames[i].StartsWith(prefixArg, StringComparison.CurrentCultureIgnoreCase))
					{
						subset[j] = allNames[i];
						j++;
					}
				} // for

				return subset;
			}
			else
				return allNames;
		} // end function



		/// <summary>
		/// Returns an embedded resource text file.
		///
		/// (assemblyArg)
		/// (resNameArg) E.g., "Resources.Strings.UnitAbbreviations.txt"
		///
		/// Examples of manifest names:
		/// AresPluginDev.Resources.Plugin.TextSamples.Base64SampSingle_00.txt
		/// NetPrepProgram.Resource1.resources
		/// NetPrepProgram.Resources.Pencil.gif
		/// 
		/// 12/29/20
		/// 
		/// To create an embedded resource text file in your solution, insert the Resources item in
		/// the Build Action dropdown list in text file Properties in Visual Studio.
		/// </summary>
		public static string GetString(Assembly assemblyArg, string resNameArg)
		{
			if (assemblyArg == null)
				throw new ArgumentNullException(nameof(assemblyArg));

			string text;
			Stream stream = null;
			StreamReader streamReader = null;

			try
			{
				string[] allAssemblyRsrcs = assemblyArg.GetManifestResourceNames();

				// The name must be the full manifest name, including the namespace prefix, and the
				// match is case-sensitive; an unmatched name yields null rather than throwing.
				stream = assemblyArg.GetManifestResourceStream(resNameArg);

				// A missing resource is reported with its name instead of failing later inside
				// StreamReader.
				if (stream == null)
					throw new NullReferenceException($"Missing string resource \"{resNameArg}\".");

				// StreamReader detects a byte-order mark and otherwise decodes the text as UTF-8.
				streamReader = new StreamReader(stream);
				text = streamReader.ReadToEnd();
			} // try

			finally
			{
				// Closing the reader also closes the stream; the second Close is harmless and
				// covers a failure before the reader exists.
				if (streamReader != null)
					streamReader.Close();

				if (stream != null)
					stream.Close();
			} // finally

			return text;
		} // end function



		/// <summary>
		/// Returns an icon file from embedded resources.
		///
		/// (resName) - E.g., "Resources.Lanralor.Logotype_-_048.ico"
		/// 
		/// Example of manifest names:
		/// NetPrepProgram.Resource1.resources
		/// NetPrepProgram.Resources.Calc20x14.bmp
		/// NetPrepProgram.Resources.DotRedBulb20x14.bmp
		/// NetPrepProgram.Resources.Pencil.gif
		/// NetPrepProgram.Resources.PickAndWheel.ico
		/// NetPrepProgram.Resources.PickAndWheel16x16.ico
		/// NetPrepProgram.Resources.ToggleTransparentColor.html
		/// </summary>
		public static Icon GetIcon(string resNameArg)
		{
			Icon icon;
			Stream stream = null;

			try
			{
				// Only the assembly containing this class is searched, so icons embedded in other
				// assemblies are not found here.
				Assembly assembly = Assembly.GetExecutingAssembly();

				stream = assembly.GetManifestResourceStream(resNameArg);

				if (stream == null)
					throw new NullReferenceException($"Missing icon resource \"{resNameArg}\".");

				// The icon is fully built before the finally block closes its source stream.
				icon = new Icon(stream);
			} // try

			finally
			{
				if (stream != null)
					stream.Close();
			} // finally

			return icon;
		} // end function


	} // end of class



} // end of namespace
