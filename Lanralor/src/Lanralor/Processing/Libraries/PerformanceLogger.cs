/*
 * Measures elapsed time from construction with a Stopwatch and writes elapsed milliseconds to
 * System.Diagnostics.Trace; Start can trace a message first.
 */
using System.Diagnostics;
using Got.Libraries.Extensions;

namespace Lanralor.Processing.Libraries;

public class PerformanceLogger
{
  private Stopwatch Stopwatch;

  public PerformanceLogger()
  {
    Stopwatch = Stopwatch.StartNew();
  }

  public static PerformanceLogger Start(String? message = null)
  {
    if (message.HasText())
      System.Diagnostics.Trace.WriteLine("Logging performance for " + message + "...");
    return new PerformanceLogger();
  }

  public Int64 GetElapsedMilliseconds() => Stopwatch.ElapsedMilliseconds;

  public Int64 TraceElapsedMilliseconds(String message)
  {
    // Reads the time once so the traced and returned values match, and the stopwatch keeps
    // running.
    var elapsedMilliseconds = Stopwatch.ElapsedMilliseconds;
    System.Diagnostics.Trace.WriteLine($"Elapsed milliseconds for {message} = {elapsedMilliseconds} ms");
    return elapsedMilliseconds;
  }
}
