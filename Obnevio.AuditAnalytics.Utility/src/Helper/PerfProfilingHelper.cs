namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Diagnostics;

  using Obnevio.AuditAnalytics.I18n.Properties;

  /// <summary>
  /// Use this class to perform perf profiling. Use <see cref="LogHelper"/> for logging.
  /// </summary>
  public sealed class PerfProfilingHelper : IDisposable
  {
    private const string startMark = ">>>>";
    private const string endMark = "<<<<";

    private string Message { get; }

    private bool PrintStartMessage { get; }

    private Stopwatch Watcher { get; } = new Stopwatch();

    /// <summary>
    /// Initializes a new instance of the <see cref="PerfProfilingHelper"/> class.
    /// </summary>
    /// <param name="message">The message of this perf log</param>
    /// <param name="printStartMessage">Whether start message should be printed</param>
    public PerfProfilingHelper(string message, bool printStartMessage = true)
    {
      this.Message = message;
      // The timer starts before the start message is logged, so the measured time includes writing
      // that message.
      this.Watcher.Start();
      this.PrintStartMessage = printStartMessage;
      if (this.PrintStartMessage)
      {
        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, new[] { startMark + this.Message });
      }
    }

    public void Dispose()
    {
      this.Watcher.Stop();
      // The end marker is added only when a start line was printed, so markers are either both
      // present or both absent.
      string endMarkText = this.PrintStartMessage ? endMark : string.Empty;
      LogHelper.Log(ResourceWrapper.DebugGeneralMessage, new[] { endMarkText + this.Message + " Used time: " + this.Watcher.ElapsedMilliseconds + "ms" });
    }

    /// <summary>
    /// Do a perf profiling around a method
    /// Example, PerfProfilingHelper.DoProfiling(PERFLOGTAG + ".LoadPersistedSynonyms" + "." + syncToken, delegate [() => { Do();});
    /// </summary>
    /// <param name="message">Perf log tag</param>
    /// <param name="action">The method to profile</param>
    public static void DoProfiling(string message, Action action)
    {
      // Only the end line with the time is logged. It is still written when the action throws,
      // because using disposes the helper.
      using (new PerfProfilingHelper(message, false))
      {
        action();
      }
    }

    /// <summary>
    /// Do a perf profiling around a method with a return value.
    /// </summary>
    /// <typeparam name="T">The return type</typeparam>
    /// <param name="message">Perf log tag</param>
    /// <param name="func">The method to profile</param>
    /// <example>PerfProfilingHelper.DoProfiling(PERFLOGTAG + ".LoadPersistedSynonyms" + "." + syncToken, delegate [() => { Do();});</example>
    /// <returns>The return value of the func</returns>
    public static T DoProfiling<T>(string message, Func<T> func)
    {
      using (new PerfProfilingHelper(message, false))
      {
        return func();
      }
    }
  }
}
