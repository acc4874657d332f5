using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json;
using System;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Represent a repository's migration data.
  /// </summary>
  internal sealed class RepositoryMigration
  {
    /// <summary>
    /// Parameterless constructor for JSON deserialization.
    /// </summary>
    public RepositoryMigration()
    {
    }

    public RepositoryMigration(string customerId, string repositoryId)
    {
      CustomerId = customerId;
      // Only the name part is kept, so a full repository id and its bare name give the same
      // RepositoryId.
      RepositoryId = RepositorySource.ExtractRepoName(repositoryId);
    }

    /// <summary>
    /// Gets or sets date of earliest record.
    /// </summary>
    public DateTimeOffset OldestRecord { get; set; }

    /// <summary>
    /// Gets or sets the customer ID.
    /// </summary>
    public string? CustomerId { get; set; }

    /// <summary>
    /// Gets or sets repository ID (or repository name).
    /// </summary>
    public string? RepositoryId { get; set; }

    /// <summary>
    /// Gets or sets total events in legacy database.
    /// </summary>
    public long TotalEvents { get; set; }

    /// <summary>
    /// Gets or sets events within stored range in legacy database.
    /// </summary>
    public long EventsInRange { get; set; }

    /// <summary>
    /// Gets a bool value indicating is migration is completed previously.
    /// </summary>
    [JsonIgnore]
    public bool IsMigrated
    {
      get
      {
        // A MigratedAt left at its default, the minimum DateTimeOffset, means not migrated.
        return MigratedAt != default;
      }
    }

    [JsonProperty("MigratedAt")]
    private DateTimeOffset migratedAt;

    /// <summary>
    /// Gets or sets time of migration compeletion.
    /// </summary>
    [JsonIgnore]
    public DateTimeOffset MigratedAt
    {
      get
      {
        return migratedAt;
      }
      set
      {
        migratedAt = value;
        // Setting a completion time, even the default one, clears an earlier index failure.
        IsFailedIndex = false;
      }
    }

    /// <summary>
    /// Gets a bool value that prevents switching over specified repository or the job that
    /// migrates the Audit Storage.
    /// </summary>
    [JsonIgnore]
    internal bool CanSwitch
    {
      get
      {
        // Switching needs a finished migration that has no index failure recorded since.
        return IsMigrated && !IsFailedIndex;
      }
    }

    /// <summary>
    /// Gets a bool value indicating is switch is completed previously.
    /// </summary>
    [JsonIgnore]
    public bool IsSwitched
    {
      get
      {
        return SwitchedAt != default;
      }
    }

    [JsonProperty("SwitchedAt")]
    private DateTimeOffset switchedAt;

    /// <summary>
    /// Gets or sets time of switch compeletion.
    /// </summary>
    [JsonIgnore]
    public DateTimeOffset SwitchedAt
    {
      get
      {
        return switchedAt;
      }
      set
      {
        switchedAt = value;
        // Setting a switch time clears an earlier switch failure.
        IsFailedSwitch = false;
      }
    }

    /// <summary>
    /// Gets a boolean value indicating if any one following migration steps (indexing, switching)
    /// is failed.
    /// </summary>
    [JsonIgnore]
    public bool IsFailed
    {
      get
      {
        return IsFailedIndex || IsFailedSwitch;
      }
    }

    /// <summary>
    /// Gets or sets a boolean value indicating of index operation is failed. 
    /// </summary>
    public bool IsFailedIndex { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating if index is created but can't be switched correctly.
    /// </summary>
    public bool IsFailedSwitch { get; set; }

    /// <summary>
    /// Gets or sets result of catalog swap.
    /// </summary>
    public SwapOperationResult? SwapResult { get; set; }

    /// <summary>
    /// Gets or sets the newly created catalog's ID.
    /// </summary>
    public string? OriginalCatalogId { get; set; }

    /// <summary>
    /// Gets or sets the old catalog's ID prior to switching.
    /// </summary>
    public string? ShadowCatalogId { get; set; }
  }
}
