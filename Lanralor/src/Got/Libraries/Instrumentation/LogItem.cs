/*
 * Holds one log entry and renders it as an XML-like text block with its application fields, the
 * action trace and every exception in the inner-exception chain, each nested level indented by one
 * more tab.
 */
using System;

namespace Got.Libraries.Instrumentation
{
    /// <summary>
    /// Description of an entry of the log
    /// </summary>
    public class LogItem
    {
        public DateTime Time;
        public string ApplicationFileName;
        public string ApplicationVersion;
        public string ApplicationCulture;
        public string Message;
        public Exception Exception;
        public ActionTraceCollection ActionTrace;

        /// <summary>
        /// ActionTrace must be set before this is called, since its ToString is called without a
        /// null check; a null Exception just leaves the Exceptions element empty.
        /// </summary>
        public string GetTextForException()
        {
            string result = "\n<LogItem>" +
                "\n\t<Time>" + Time.ToString() + "</Time>" +
                "\n\t<ApplicationFileName>" + ApplicationFileName + "</ApplicationFileName>" +
                "\n\t<ApplicationVersion>" + ApplicationVersion + "</ApplicationVersion>" +
                "\n\t<ApplicationCulture>" + ApplicationCulture + "</ApplicationCulture>" +
                "\n\t<Message>" + Message + "</Message>" +
                "\n\t<ActionTrace>" + ActionTrace.ToString("\t\t") + "\n\t</ActionTrace>" +
                "\n\t<Exceptions>" + GetInnerExceptions(Exception, "\t\t") + "\n\t</Exceptions>" +
                "\n</LogItem>\n";
            return result;
        }

        /// <summary>
        /// Walks the InnerException chain from the outermost exception inward; imbrication is the
        /// depth, so an exception wrapping one inner exception yields entries 0 and 1. A null
        /// exception returns an empty string.
        /// </summary>
        public static string GetInnerExceptions(Exception exception, string indent)
        {
            string result = "";

            Exception exc = exception;
            int i = 0;
            string ni = "\n" + indent;
            while (exc != null)
            {
                Type type = exc.GetType();
                // Each newline inside StackTrace is replaced by a newline plus the indent and two
                // tabs, so every stack frame lines up inside its StackTrace element.
                result = result +
                    ni + "<Exception imbrication=" + i.ToString() + ">" +
                    ni + "\t<Type>" + type.Namespace + "." + type.Name + "</Type>" +
                    ni + "\t<Message>" + exc.Message + "</Message>" +
                    ni + "\t<Source>" + exc.Source + "</Source>" +
                    ni + "\t<StackTrace>" +
                    ni + "\t\t" + (exc.StackTrace != null ? exc.StackTrace.Replace("\n", ni + "\t\t") : "") +
                    ni + "\t</StackTrace>" +
                    ni + "\t<TargetSite>" + (exc.TargetSite != null ? exc.TargetSite.ToString() : "") + "</TargetSite>" +
                    ni + "</Exception>";

                exc = exc.InnerException;
                i++;
            }

            return result;
        }
    }
}
