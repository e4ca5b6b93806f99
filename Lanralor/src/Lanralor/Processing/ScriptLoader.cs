/*
 * Gathers a script file and every file it pulls in through include directive comments, reading
 * each file once. Load walks the includes depth first and shares one dictionary keyed by path,
 * which both stops repeats and cycles and collects each file's text. ExtractScriptPathsToInclude
 * finds one kind of directive in a text and passes each path through the matching
 * DeployedScriptsLib resolver.
 */
using Got.Libraries.Extensions;

namespace Lanralor.Processing
{
	public static class ScriptLoader
	{
		public const String IncludeScriptDirectiveStart = "// #script ";
		public const String IncludeLibraryDirectiveStart = "// #lib ";
		public const String IncludeAbstractsDirectiveStart = "// #abs ";
		public const String IncludeConfigurationDirectiveStart = "// #cfg ";
		public const String IncludePaletteDirectiveStart = "// #pal ";

		/// <summary>
		/// A directive's path ends at the first ';', carriage return or line feed; with none, it
		/// runs to the end of the text.
		/// </summary>
		public static readonly Char[] IncludeScriptDirectiveEnd = new Char[] { ';', '\r', '\n' };

		/// <summary>
		/// Yields the file contents, not the paths, for every file reached from filePath, including
		/// filePath itself.
		/// </summary>
		public static IEnumerable<String> Load(String filePath)
		{
			var scriptPathsToInclude = new Dictionary<String, String>();

			Load(filePath, scriptPathsToInclude);

			return scriptPathsToInclude
				.Select(x => x.Value);
		}

		public static void Load(String filePath, Dictionary<String, String> scriptPathsToInclude)
		{
			// A path already in the dictionary has been read before, so a file included twice, or
			// a cycle such as A including B including A, stops here. Paths are compared as exact
			// strings.
			if(scriptPathsToInclude.ContainsKey(filePath)) return;

			var fileContent = File.ReadAllText(filePath);

			if(fileContent.IsEmpty()) throw new InvalidOperationException($"Missing content for file \"{filePath}\"");

			// The file is registered before its includes are followed; this order is what lets the
			// check above end cycles.
			scriptPathsToInclude.Add(filePath, fileContent);

			var scriptPaths = new HashSet<String>();

			ExtractScriptPathsToInclude(fileContent, IncludeScriptDirectiveStart, scriptPaths);
			ExtractScriptPathsToInclude(fileContent, IncludeLibraryDirectiveStart, scriptPaths);
			ExtractScriptPathsToInclude(fileContent, IncludeAbstractsDirectiveStart, scriptPaths);
			ExtractScriptPathsToInclude(fileContent, IncludeConfigurationDirectiveStart, scriptPaths);
			ExtractScriptPathsToInclude(fileContent, IncludePaletteDirectiveStart, scriptPaths);

			foreach(var scriptPath in scriptPaths)
			{
				Load(scriptPath, scriptPathsToInclude);
			}
		}

		/// <summary>
		/// The directive text is found anywhere in the content, not only at the start of a line,
		/// and the path is taken without trimming. For example, "// #lib Util.cs;" yields
		/// "Util.cs", while "// #lib Util.cs ;" keeps the trailing space.
		/// </summary>
		private static void ExtractScriptPathsToInclude(String fileContent, String directiveStart, HashSet<String> scriptPaths)
		{
			Int32 endDirectiveStartIndex = 0;

			do
			{
				Int32 directiveStartIndex = fileContent.IndexOf(directiveStart, endDirectiveStartIndex);

				if(directiveStartIndex < 0) return;

				Int32 includeIndex = directiveStartIndex + directiveStart.Length;
				Int32 directiveEndIndex = fileContent.IndexOfAny(IncludeScriptDirectiveEnd, includeIndex);
				String scriptFilePath = directiveEndIndex < 0 ?
					fileContent.Substring(includeIndex) :
					fileContent.Substring(includeIndex, directiveEndIndex - includeIndex);
				// The next search resumes at the terminator. When none was found this becomes -1,
				// and the loop ends after this directive is added.
				endDirectiveStartIndex = directiveEndIndex;

				switch(directiveStart)
				{
					case IncludeScriptDirectiveStart:
					{
						scriptFilePath = Lanralor.Dependz.DeployedScriptsLib.GetDeployedScriptsFilePath(scriptFilePath);

						break;
					}
					case IncludeLibraryDirectiveStart:
					{
						scriptFilePath = Lanralor.Dependz.DeployedScriptsLib.GetLibraryFilePath(scriptFilePath);

						break;
					}
					case IncludeAbstractsDirectiveStart:
					{
						scriptFilePath = Lanralor.Dependz.DeployedScriptsLib.GetAbstractsFilePath(scriptFilePath);

						break;
					}
					case IncludeConfigurationDirectiveStart:
					{
						scriptFilePath = Lanralor.Dependz.DeployedScriptsLib.GetConfigurationFilePath(scriptFilePath);

						break;
					}
					case IncludePaletteDirectiveStart:
					{
						scriptFilePath = Lanralor.Dependz.DeployedScriptsLib.GetPaletteFilePath(scriptFilePath);

						break;
					}
					default:
					{
						throw new InvalidOperationException($"Unhandled directive \"{directiveStart}\"");
					}
				}

				scriptPaths.Add(scriptFilePath);
			}
			while(endDirectiveStartIndex > 0);
		}
	}
}
