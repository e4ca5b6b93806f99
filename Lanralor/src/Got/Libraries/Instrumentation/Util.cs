/*
 * Builds plain-text error reports from an exception. GetFullDescription writes labelled sections
 * for the caller's message, the chained messages from GetInnerMessages, the source, the stack
 * trace and the target site, and ends each section with three newlines.
 */
using System;

namespace Got.Libraries.Instrumentation
{
  internal static class Util
  {

    public static bool HasText(string? text)
    {
      return (text != null && text.Length > 0);
    }

    public static string GetInnerMessages(Exception exception)
    {
      var result = "";
      Exception? loop = exception;
      while (loop != null)
      {
        if (HasText(loop.Message)) result += loop.Message;
        loop = loop.InnerException;
        // The blank-line separator is added only when another exception follows and some text has
        // already been gathered, so leading exceptions with empty messages add no blank lines.
        if (loop != null && HasText(result))
        {
          result += "\n\n";
        }
      }
      return result;
    }

    public static string GetFullDescription(string? message, Exception exception)
    {
      var result = "";
      if (HasText(message)) result += "MESSAGE\n" + message + "\n\n\n";
      if (HasText(exception.Message)) result += "EXCEPTION MESSAGE\n" + GetInnerMessages(exception) + "\n\n\n";
      if (HasText(exception.Source)) result += "SOURCE\n" + exception.Source + "\n\n\n";
      if (HasText(exception.StackTrace)) result += "STACK TRACE\n" + exception.StackTrace + "\n\n\n";
      if (exception.TargetSite != null) result += "TARGET SITE\n" + exception.TargetSite + "\n\n\n";
      return result;
    }

  }
}
