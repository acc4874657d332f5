/*
 * Tracks when one repository should be processed next, using two schedules. Success, Fail and
 * Reset update them, and ShouldRun checks whether the later of the two has passed, in local time.
 * Fail pushes only the error schedule back, using a doubling backoff capped after two failures;
 * the normal schedule is left as it was.
 */
using Newtonsoft.Json;
using System;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  internal sealed class RepoStatus
  {
    public string? Repository { get; set; }

    public DateTime LastSucceed { get; set; }

    public DateTime ProcessedAt { get; set; }

    public DateTime NormalNextRunTime { get; set; }

    public DateTime ErrorNextRunTime { get; set; }

    /// <summary>
    /// The later of the normal and error schedules decides when the repository runs next.
    /// </summary>
    public DateTime NextRunTime
    {
      get
      {
        return NormalNextRunTime > ErrorNextRunTime ? NormalNextRunTime : ErrorNextRunTime;
      }
    }

    public int Failed { get; set; }

    public int Skipped { get; set; }

    public bool ShouldRun()
    {
      // Uses local time, matching the DateTime.Now values written by Success and Fail.
      return NextRunTime <= DateTime.Now;
    }

    public bool ShouldSkipForErrorTime(DateTime dateTime)
    {
      // True only when the error schedule is strictly later than the given time.
      return ErrorNextRunTime > dateTime;
    }

    public bool ShouldSkipForNormalTime(DateTime dateTime)
    {
      return NormalNextRunTime > dateTime;
    }

    private static double GetNextRunTime(double nextRuntime)
    {
      // Returns its input unchanged.
      return nextRuntime;
    }

    internal void Success()
    {
      LastSucceed = DateTime.Now;
      ProcessedAt = DateTime.Now;
      Failed = 0;
      // ScheduleInterval is in milliseconds.
      NormalNextRunTime = ProcessedAt.AddMilliseconds(Configuration.Instance.ScheduleInterval);
      // After a success the error schedule equals ProcessedAt, so the normal schedule
      // drives NextRunTime.
      ErrorNextRunTime = ProcessedAt.AddMilliseconds(GetNextRunTime(0));
      Skipped = 0;
    }

    internal void Fail()
    {
      ProcessedAt = DateTime.Now;
      ++Failed;
      // The backoff is the interval times 2^min(Failed, 2); with an interval of 60000 ms, the
      // first failure waits 120000 ms and every later one 240000 ms. A normal schedule that is
      // still later than this keeps deciding NextRunTime.
      ErrorNextRunTime = ProcessedAt.AddMilliseconds(GetNextRunTime(Configuration.Instance.ScheduleInterval * Math.Pow(2, Math.Min(Failed, 2))));
      Skipped = 0;
    }

    internal void Reset(DateTime nextRun)
    {
      Failed = 0;
      NormalNextRunTime = nextRun;
      // Setting both schedules makes NextRunTime equal nextRun exactly.
      ErrorNextRunTime = nextRun;
      Skipped = 0;
    }
  }
}
#nullable restore
