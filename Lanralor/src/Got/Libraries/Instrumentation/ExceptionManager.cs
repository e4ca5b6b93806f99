using System;
using System.Windows.Forms;

namespace Got.Libraries.Instrumentation
{
    /// <summary>
    /// Manage user interface for exception catching
    /// </summary>
    public static class ExceptionManager
    {
        public delegate bool ShowExceptionDelegate(string message, System.Exception exception, bool allowCancelThrow);
        public static event ShowExceptionDelegate ShowExceptionEvent;

        private static bool IsShowing = false;

        /// <summary>
        /// This method is used to display an exception dialog box, and logger the exception if needed
        /// </summary>
        public static bool Show(string message, System.Exception exception, bool allowCancelThrow)
        {
            if (IsShowing) return false;

            bool result = true;
            IsShowing = true;
            try
            {
                LogManager.Add(message, exception);

                if (ShowInnerMessages)
                {
                    if (Got.Libraries.Instrumentation.Util.HasText(message)) message += "\n\n";
                    message = message + Got.Libraries.Instrumentation.Util.GetInnerMessages(exception);
                }
                else
                {
                    // Specifying a null value for the 'message' parameter does not work
                    if (!Got.Libraries.Instrumentation.Util.HasText(message)) message = exception.Message;
                }

                if (allowCancelThrow) message = message + "\n\n(Press \"Cancel\" to ignore the error)";

                if (ExceptionManager.ShowExceptionEvent != null)
                {
                    result = ExceptionManager.ShowExceptionEvent(message, exception, allowCancelThrow);
                }
#if (!SERVICE)
                else
                {
                    result = (MessageBox.Show(message, "Error", 
                        allowCancelThrow ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, 
                        MessageBoxIcon.Error) == DialogResult.OK);
                }
#endif
            }
            finally
            {
                IsShowing = false;
            }
            return result;
        }

        public static void Show(string message, System.Exception exception)
        {
            Show(message, exception, false);
        }

        private static bool _ShowInnerMessages = true;
        public static bool ShowInnerMessages
        {
            get { return _ShowInnerMessages; }
            set { _ShowInnerMessages = value; }
        }
    }
}
