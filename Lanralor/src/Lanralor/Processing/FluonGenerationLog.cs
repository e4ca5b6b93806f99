using System.Diagnostics;

namespace Lanralor.Processing
{
    /// <summary>
    /// Records when each fluon generation starts and writes that moment to the trace.
    /// </summary>
    public class FluonGenerationLog
    {
        public void StartGeneration()
        {
            Trace.WriteLine($"Fluon generation started at {DateTime.Now:yyyy-MM-dd HH:mm:ss}.");
        }
    }
}
