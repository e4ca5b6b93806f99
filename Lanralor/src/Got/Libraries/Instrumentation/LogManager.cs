using System;
using System.Reflection;
#if (!SERVICE)
using System.Windows.Forms;
#endif
using System.IO;

namespace Got.Libraries.Instrumentation
{
    public static class LogManager
    {
        private const string LogsDirectoryNameDef = "Logs";
        private const string CurrentLogFileNameDef = "CurrentLog.xml";
        private const string ArchiveLogFileNameDef = "ArchiveLog.xml";
        private const int LogFileSizeMax = 5000000; // About 5 megabyte
        private static string LogDirectoryName;

        static LogManager()
        {
            LogDirectoryName = AssemblyUtil.GetAppDataFileName(LogsDirectoryNameDef, null);
            _CurrentLogFileName = Path.Combine(LogDirectoryName, CurrentLogFileNameDef);
            ArchiveLogFileName = Path.Combine(LogDirectoryName, ArchiveLogFileNameDef);
        }

        private static string _CurrentLogFileName;
        private static string ArchiveLogFileName;
        public static string CurrentLogFileName { get { return _CurrentLogFileName; } }

        #region Traces
        private static ActionTraceCollection _ActionTrace = new ActionTraceCollection();
        public static ActionTraceCollection ActionTrace { get { return _ActionTrace; } }
        #endregion Traces

        private static string GetApplicationCulture()
        {
            return Assembly.GetExecutingAssembly().GetName().CultureInfo.EnglishName;
        }

        #region File operations
        private static void CreateDirectory(string dirName)
        {
            if (Directory.Exists(dirName)) return;
            Directory.CreateDirectory(dirName);
        }

        private static long GetFileSize(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            return fi.Length;
        }

        private static void ArchiveLog(string fileName)
        {
            // If the current log file is too big, then move it to the archive,
            // overwriting the archive file that might exist
            if (File.Exists(CurrentLogFileName) &&
                GetFileSize(CurrentLogFileName) > LogFileSizeMax)
            {
                if (File.Exists(ArchiveLogFileName)) File.Delete(ArchiveLogFileName);
                File.Move(CurrentLogFileName, ArchiveLogFileName);
            }
        }

        private static void WriteToFile(LogItem item)
        {
            StreamWriter writer = null;

            try
            {
                CreateDirectory(LogDirectoryName);
                ArchiveLog(CurrentLogFileName);
                writer = File.AppendText(CurrentLogFileName);
                writer.Write(item.GetTextForException());
            }
            finally
            {
                if (writer != null) writer.Close();
            }
        }

        private static void WriteToFile(DateTime time, string message)
        {
            CreateDirectory(LogDirectoryName);
            ArchiveLog(CurrentLogFileName);
            File.AppendAllText(CurrentLogFileName, string.Format("{0}: {1}{2}", time, message, Environment.NewLine));
        }
        #endregion File operations

        public static void Add(string message, Exception exception)
        {
            if (exception is System.Threading.ThreadAbortException) return;
            try
            {
                WriteToFile(new LogItem
                {
                    Time = DateTime.Now,
                    ApplicationFileName = AssemblyUtil.Title,
                    ApplicationVersion = AssemblyUtil.Version,
                    ApplicationCulture = GetApplicationCulture(),
                    Message = message,
                    Exception = exception,
                    ActionTrace = ActionTrace
                });

                ActionTrace.Clear(); // After we log, we need to clear the trace for the next log cycle
            }
            catch (Exception exception2)
            {
#if (!SERVICE)
                MessageBox.Show(Util.GetFullDescription(null, exception2), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
#endif
            }
        }

        public static void Add(string message)
        {
            WriteToFile(DateTime.Now, message);
        }
    }
}
