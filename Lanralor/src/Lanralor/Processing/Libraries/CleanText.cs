/*
 * Turns file paths into lowercase, underscore-separated names, and throws when script text
 * contains anything besides letters, digits, spaces, periods, underscores or hyphens; text that
 * TextUtil.IsEmpty reports as empty is not checked.
 */
using System.Linq;

namespace Lanralor.Processing.Libraries;

public static class CleanText
{
  public static string FileForWeb(string filePath)
  {
    // For example, "My - Photo" becomes "My   Photo", then "My Photo", then "my_photo".
    return filePath.Replace('-', ' ')
                   .Replace("   ", " ")
                   .Replace("  ", " ")
                   .Replace(' ', '_')
                   .ToLowerInvariant();
  }

  public static void ValidateForScript(string text)
  {
    if (global::Got.Libraries.TextUtil.IsEmpty(text))
    {
      return;
    }

    char firstInvalidChar = text.FirstOrDefault(ch => !char.IsLetterOrDigit(ch) && !" ._-".Contains(ch));

    if (firstInvalidChar != 0)
    {
      throw new InvalidOperationException($"Invalid text for scripts \"{text}\"");
    }
  }
}
