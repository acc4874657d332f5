using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Represent workng scheduler.
  /// </summary>
  internal sealed class WorkgingScheduler
  {
    /// <summary>
    /// Gets or sets interval in milliseconds between two job runs.
    /// </summary>
    public int Interval { get; set; }

    /// <summary>
    ///  Gets or sets the time zone id of the time zone used for parsing StartHour and EndHour.
    /// </summary>
    public string? TimeZone { get; set; }

    /// <summary>
    /// Gets or sets the starting hour of day that this job can run; jobs will stop running and
    /// yield execute lock if passing EndHour.
    /// </summary>
    public int StartHour { get; set; }

    /// <summary>
    /// Gets or sets the ending hour of day that this job can run; jobs will stop running and yield
    /// execute lock if passing EndHour.
    /// </summary>
    [JsonProperty]
    public int EndHour { get; set; }

    private TimeZoneInfo? timezone;

    private TimeZoneInfo Timezone
    {
      get
      {
        if (timezone == null)
        {
          try
          {
            // A missing TimeZone means UTC; an unknown id is logged and falls back to UTC instead
            // of failing.
            timezone = string.IsNullOrEmpty(TimeZone) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(TimeZone);
          }
          catch (Exception ex)
          {
            LogHelper.WarnLevelLog(ex);
            timezone = TimeZoneInfo.Utc;
          }
        }

        return timezone;
      }
    }

    /// <summary>
    /// Gets or sets a boolean value indicating if this job can run during weekends.
    /// </summary>
    public bool WorkdayOnly { get; set; } = true;

    /// <summary>
    /// Determines wether a job can run at current hour.
    /// </summary>
    /// <returns><see cref="true"/> if current hour is within Starting hour and ending hour range; otherwise <see cref="false"/></returns>
    public bool ShouldStartNow()
    {
      // Equal start and end hours mean no window: the job may run at any time, weekends included.
      if (StartHour == EndHour)
      {
        return true;
      }

      var now = TimeZoneInfo.ConvertTime(DateTimeOffset.UtcNow, Timezone);
      // Weekends are checked in the configured time zone, not the machine's.
      if (now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday)
      {
        return !WorkdayOnly;
      }

      // Start is inclusive and end exclusive, so 1 to 8 allows hours 1 to 7.
      if (StartHour < EndHour)
      {
        return now.Hour >= StartHour && now.Hour < EndHour;
      }
      else
      {
        // A start after the end wraps past midnight: 22 to 6 allows 22, 23 and 0 to 5.
        return now.Hour >= StartHour || now.Hour < EndHour;
      }
    }
  }
}
