/*
 * Static helpers over System.IO and Process for size and time lookup, file-name cleaning,
 * extension handling, launching files, and deleting, copying, loading and saving files. Helpers
 * taking a ".ext" argument compare it with the dot, while GetShortFileExt and GetExtList work with
 * dotless extensions. The attribute and delete helpers swallow I/O errors, so callers learn of
 * failure only by checking the file system afterwards.
 */
namespace Got.Libraries
{
	using System;
	using System.Text;
	using System.IO;
	using System.Diagnostics;

	public static class FileUtil
	{
		public static long GetSize(
			string file)
		{
			var f = new FileInfo(file);
			return
				f.Length;
		}

		public static DateTime GetLastModifiedTime(
			string file)
		{
			var f = new FileInfo(file);
			return
				f.LastWriteTime;
		}

		public static string ReplaceIllegalChar(
			string text)
		{
			// Spaces, characters invalid in file names, '?' and '*' each become '_': "a b?.txt"
			// gives "a_b_.txt". Empty text returns null because result starts as null and the loop
			// adds nothing.
			var ic = new string(
				Path.GetInvalidFileNameChars());
			ic += "?*";
			string result = null;
			foreach (var c in text) {
				if (
					c != ' '
					&&
					ic.IndexOf(
						c) < 0
				) {
					result += c.ToString();
				} else {
					result += "_";
				}
			}
			return result;
		}

		public static string GetShortFileExt(
			string fileName)
		{
			// Drops the leading dot: "a.txt" gives "txt", and a name without an extension gives
			// "".
			var ext = Path.GetExtension(
				fileName);
			if (TextUtil.IsEmpty(
				ext)) {
				return "";
			}
			if (ext[0] == '.') {
				return 
					ext.Substring(1);
			} 
			return ext;
		}

		public static string CutFileExt(
			string fileName)
		{
			if (TextUtil.IsEmpty(
				fileName)) {
				return fileName;
			}
			// ChangeExtension with an empty extension leaves a trailing dot, "dir/a.txt" becoming
			// "dir/a.", which is removed next.
			var s = Path.ChangeExtension(
				fileName, "");
			if (s[^1] == '.') {
				return s.Remove(
					s.Length - 1, 1);
			}
			return s;
		}

		public static string CutFileExtExcept(
			string fileName,
			string ext)
		{
			// ext needs its dot and must match case exactly, since == is ordinal: "a.json" with
			// ".json" stays whole, with ".JSON" loses its extension.
			if (Path.GetExtension(
					fileName)
				==
				ext
			) {
				return fileName;
			}
			return CutFileExt(
				fileName);
		}

		/// <param name="pExt">
		///		Use ".ext" format (ONLY)
		///		(FileExtension.HtmlWithDot, FileExtension.XlsWithDot, etc...).
		/// </param>
		public static string AddFileExt(
			string fileName,
			string pExt)
		{
			if (
				TextUtil.IsEmpty(
					fileName)
				)
			{
				return fileName;
			}
			// Appends only when the name does not already end in exactly pExt: "report" with
			// ".html" becomes "report.html", while "report.htm" becomes "report.htm.html".
			if (
				Path.GetExtension(
					fileName)
				==
				pExt
			) {
				return fileName;
			}
			return fileName + pExt;
		}

		/// <param name="fileExtList">".ext1.ext2.ext3." format (ONLY)</param>
		public static string FileWithExtList(
			string[] fileNames,
			string fileExtList)
		{
			// ".htm.html." splits into "htm" and "html", which are matched against each name's
			// dotless extension; the first match wins and no match returns null.
			var exts =
				GetExtList(
					fileExtList);
			foreach (var f in fileNames) {
				if (
					TextUtil.IsTextInList(
						GetShortFileExt(
							f),
						exts)
				) {
					return f;
				}
			}
			return null;
		}

		/// <param name="fileExt">
		///		Use ".ext" format (ONLY)
		///		(FileExtension.HtmlWithDot, FileExtension.XlsWithDot, etc...).
		/// </param>
		public static string FileWithExt(
			string[] fileNames,
			string fileExt)
		{
			foreach (var f in fileNames) {
				if (String.Compare(
						Path.GetExtension(
							f),
						fileExt,
						true)
					==
					0
				) {
					return f;
				}
			}
			return null;
		}

		/// <param name="filter">".ext1.ext2.ext3." format (ONLY)</param>
		public static string[] GetExtList(
			string filter)
		{
			return
				filter.Split(
					new string[] { "." },
					StringSplitOptions.RemoveEmptyEntries);
		}

		public static void RunFile(
			string fileName,
			string arguments,
			bool waitToFinish = false)
		{
			var exitCode = 0;
			try
			{
				var processStartInfo =
					new ProcessStartInfo(
						fileName: fileName,
						arguments: arguments);
				// Without the Windows shell (under Mono), a batch file goes to the command
				// shell "cmd" that the PATH gives, as Windows would run it.
				if (Environment.OSVersion.Platform == PlatformID.Unix
					&& string.Equals(Path.GetExtension(fileName), ".bat", StringComparison.OrdinalIgnoreCase)) {
					processStartInfo = new ProcessStartInfo("cmd", "/c \"" + fileName + "\" " + arguments);
				}
				// With shell execution Process.Start can return null when no new process is
				// started, so the wait and exit code are null-guarded and that case counts as exit
				// code 0.
				processStartInfo.UseShellExecute = true;
				using var process = Process.Start(processStartInfo);
				if (waitToFinish) {
					process?.WaitForExit();
					exitCode = process?.ExitCode ?? 0;
				}
			} catch (Exception x) {
				throw new ApplicationException(
					$"Failed to run file \"{fileName}\".",
					x);
			}
			// Checked outside the try so a non-zero exit code is not wrapped as a launch failure;
			// without waitToFinish the code stays 0 and this never throws.
			if (exitCode != 0)
			{
				throw new ApplicationException(
					$"Application \"{fileName}\" returned exit code {exitCode}.");
			}
		}

		public static void RunFile(
			string fileName,
			bool waitToFinish = false)
			=> RunFile(
					fileName,
					"",
					waitToFinish);

		/// <summary>
		/// Try to run the Windows Explorer on a particular file.
		/// </summary>
		/// <param name="showTree">
		/// If true, open as a folder tree and select the file.
		/// If false, simply open the folder that contains the file.
		/// </param>
		public static void ExploreFile(
			string fileName,
			bool showTree)
		{
			// "/e," asks Explorer for the folder-tree view; "/select," opens the containing folder
			// with the file highlighted.
			var verb =
				showTree
					? "/e,"
					: "";
			try {
				using var process = Process.Start("explorer.exe", verb + "/select,\"" + fileName + "\"");
			} catch (Exception x) {
				throw new ApplicationException(
					string.Format(
						"Failed to explore file \"{0}\".",
						fileName),
					x);
			}
		}

		public static void ClearFileAttributes(
			string fileName)
		{
			if (TextUtil.IsEmpty(
				fileName)) {
				throw new ArgumentNullException("fileName");
			}

			try {
				var file = new FileInfo(fileName);
				// Resetting to Normal removes the read-only and similar flags so later copy or
				// delete calls can overwrite the file; failures are ignored.
				file.Attributes = FileAttributes.Normal;
			} catch {}
		}

		public static void DeleteDirectory(
			string pDir)
		{
			try {
				Directory.Delete(
					pDir,
					true);
			} catch {}
		}

		public static void DeleteFile(
			string fileName)
		{
			if (TextUtil.IsEmpty(
				fileName)) {
				throw new ArgumentNullException("fileName");
			}

			try {
				// Attributes are cleared first so a read-only file can be deleted; a missing file
				// or any other failure is ignored.
				ClearFileAttributes(
					fileName);
				File.Delete(
					fileName);
			} catch {}
		}

		public static void CopyDirectory(
			string pSourceDir,
			string pDestDir)
		{
			// Creates the destination first, then recurses into each subdirectory before copying
			// this level's files, overwriting files already at the destination.
			Directory.CreateDirectory(
				pDestDir);

			var srcDir = new DirectoryInfo(
				pSourceDir);
			var dirInfos = 
				srcDir.GetDirectories();
			foreach (var d in dirInfos) {
				CopyDirectory(
					Path.Combine(
						pSourceDir,
						d.Name),
					Path.Combine(
						pDestDir,
						d.Name) 
				);
			}
			var fileInfos = 
				srcDir.GetFiles();
			foreach (var f in fileInfos) {
				f.CopyTo(
					Path.Combine(
						pDestDir,
						f.Name),
					true);
			}
		}

		public static void CopyFile(
			string sourceFileName,
			string destFileName)
		{
			if (TextUtil.IsEmpty(
				sourceFileName)) {
				throw new ArgumentNullException("sourceFileName");
			}
			if (TextUtil.IsEmpty(
				destFileName)) {
				throw new ArgumentNullException("destFileName");
			}
			// Clearing the destination's attributes lets File.Copy overwrite a read-only target; a
			// missing destination is fine because the clear swallows errors.
			ClearFileAttributes(
				destFileName);
			File.Copy(
				sourceFileName,
				destFileName,
				true);
		}

		public static string LoadTextFile(
			string fileName)
		{
			StringBuilder r = null;
			FileStream fs = null;
			StreamReader sr = null;
			try {
				fs = new FileStream(
					fileName,
					FileMode.Open,
					FileAccess.Read);
				r = new StringBuilder();
				sr = new StreamReader(
					fs);
				while (
					sr.Peek() >= 0
				) {
					string line = sr.ReadLine();
					// Each line loses trailing whitespace and ends with "\n", so CRLF endings
					// become LF and a non-empty result always ends with a newline.
					r.Append(
						line.TrimEnd() + "\n");
				}
			} finally {
				if (sr != null) {
					sr.Close();
				}
				if (fs != null) {
					fs.Close();
				}
			}
			if (r == null) {
				return "";
			}
			return r.ToString();
		}

		public static void SaveTextFile(
			string text,
			string fileName)
		{
			FileStream fs = null;
			StreamWriter sw = null;
			try {
				fs = new FileStream(
					fileName,
					FileMode.OpenOrCreate,
					FileAccess.ReadWrite);
				// OpenOrCreate does not truncate, so the length is set to zero to drop old content
				// longer than the new text.
				fs.SetLength(
					0);
				sw = new StreamWriter(
					fs);
				sw.Write(
					text);
				sw.Flush();
			} finally {
				if (sw != null) {
					sw.Close();
				}
				if (fs != null) {
					fs.Close();
				}
			}
		}
	}
}
