using Newtonsoft.Json;
using System;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Represent a customer's migration data.
  /// </summary>
  internal sealed class CustomerMigration
  {
    /// <summary>
    /// Parameterless constructor for JSON deserialization.
    /// </summary>
    public CustomerMigration()
    {
    }

    public CustomerMigration(string customerId)
    {
      CustomerId = customerId;
    }

    /// <summary>
    /// Gets or sets customer's Id.
    /// </summary>
    public string? CustomerId { get; set; }

    /// <summary>
    /// Gets or sets repositories under this customer.
    /// </summary>
    public RepositoryMigration[]? Repositories { get; set; }

    /// <summary>
    /// Gets or sets migration data shared across repositories.
    /// </summary>
    public GeneralMigration? General { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating if all repositories are migrated.
    /// </summary>
    public bool IsMigrated { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating if all repositories are swtiched.
    /// </summary>
    public bool IsSwitched { get; set; }

    /// <summary>
    /// Gets a boolean value indicating if any one following migration steps (indexing, switching)
    /// is failed.
    /// </summary>
    [JsonIgnore]
    public bool IsFailed
    {
      get
      {
        // Derived, not stored; it is rebuilt from the two flags after loading.
        return IsFailedIndex || IsFailedSwitch;
      }
    }

    /// <summary>
    /// Gets or sets a boolean value indicating if index operation for any repositories is failed. 
    /// </summary>
    public bool IsFailedIndex { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating if one or more repositories
    /// can't be switched correctly.
    /// </summary>
    public bool IsFailedSwitch { get; set; }
  }

  /// <summary>
  /// Migration data shared across repositories.
  /// </summary>
  internal sealed class GeneralMigration
  {
    /// <summary>
    /// Gets a bool value indicating is migration is completed previously.
    /// </summary>
    [JsonIgnore]
    public bool IsMigrated
    {
      get
      {
        // A MigratedAt left at its default, the minimum DateTimeOffset, means not migrated, so
        // that value cannot record a real completion.
        return MigratedAt != default;
      }
    }

    /// <summary>
    /// Gets or sets time of migration compeletion.
    /// </summary>
    public DateTimeOffset MigratedAt { get; set; }
  }
}
