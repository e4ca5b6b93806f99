#define TRACE

namespace Lanralor.Dependz
{
    public static class TraceLib
    {
        /// <summary>
        /// The TRACE constant is required by System.Diagnostics.Trace.
        /// </summary>
        public static void Trace(string message)
        {
            // Each message is prefixed with the entry module name. GetEntryAssembly can return
            // null when there is no managed entry point, for example under some hosts.
            System.Diagnostics.Trace.WriteLine(System.Reflection.Assembly.GetEntryAssembly().ManifestModule.Name + ": " + message);
        }
    }
}
