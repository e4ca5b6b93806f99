/*
 * Copies files and folders into a target folder, keeping each item's name; the items are given as
 * one string separated by semicolons or newlines.
 */
namespace Lanralor.Processing.NftTools;

public static class NftExtraPrivateContent
{
  public static readonly char[] Separators = { ';', '\n' };

  public static void Copy(string sourceFilePaths, string targetFolder)
  {
    if (global::Got.Libraries.TextUtil.IsEmpty(sourceFilePaths))
    {
      return;
    }

    // Trimming removes stray spaces and the carriage return left by Windows line breaks, and
    // entries that become empty are skipped.
    string[] filePaths = sourceFilePaths.Split(Separators, StringSplitOptions.RemoveEmptyEntries)
                                        .Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();

    foreach (string filePath in filePaths)
    {
      CopyOne(filePath, targetFolder);
    }
  }

  private static void CopyOne(string sourceFilePath, string targetFolder)
  {
    if (global::Got.Libraries.TextUtil.IsEmpty(sourceFilePath))
    {
      return;
    }

    // A folder is copied into a same-named subfolder of the target, for example D:\src\extras goes
    // to target\extras.
    if (Directory.Exists(sourceFilePath))
    {
      targetFolder = Path.Combine(targetFolder, Path.GetFileName(sourceFilePath));

      Directory.CreateDirectory(targetFolder);

      global::Got.Libraries.FileUtil.CopyDirectory(sourceFilePath, targetFolder);

      return;
    }

    string targetFilePath = Path.Combine(targetFolder, Path.GetFileName(sourceFilePath));

    global::Got.Libraries.FileUtil.CopyFile(sourceFilePath, targetFilePath);
  }
}
