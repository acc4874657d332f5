using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Represent migration service's settings.
  /// </summary>
  internal sealed class MigrationSettings
  {
    /// <summary>
    /// Gets or sets working scheduler for switching migrated data.
    /// </summary>
    [JsonProperty("SwitchingScheduler")]
    private WorkgingScheduler? switchingScheduler;

    /// <summary>
    /// When nothing is configured a new default is returned on every read, so changes made to that
    /// instance are lost unless it is assigned back.
    /// </summary>
    [JsonIgnore]
    public WorkgingScheduler SwitchingScheduler
    {
      get
      {
        // Default switching window is 01:00 to 08:00 on weekdays.
        return switchingScheduler ?? new WorkgingScheduler
        {
          StartHour = 1,
          EndHour = 8,
          WorkdayOnly = true,
        };
      }
      set
      {
        switchingScheduler = value;
      }
    }

    /// <summary>
    /// Gets or sets working schedule for migration.
    /// </summary>
    [JsonProperty("IndexingScheduler")]
    private WorkgingScheduler? indexingScheduler;

    [JsonIgnore]
    public WorkgingScheduler IndexingScheduler
    {
      get
      {
        // Default indexing window is 01:00 to 13:00 on weekdays.
        return indexingScheduler ?? new WorkgingScheduler()
        {
          StartHour = 1,
          EndHour = 13,
          WorkdayOnly = true,
        };
      }
      set
      {
        indexingScheduler = value;
      }
    }

    /// <summary>
    /// Gets or sets an array of customer Ids. Service will migrate those customers first when multiple customers exist.
    /// </summary>
    public string[]? PrioritedCustomers { get; set; }

    /// <summary>
    /// Gets or set the S3 key for uploaded reppository configuration file.
    /// </summary>
    public string? UploadedRepositoriesS3Key { get; set; }
  }
}
