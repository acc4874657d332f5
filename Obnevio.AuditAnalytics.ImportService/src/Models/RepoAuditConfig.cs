using Obnevio.AuditAnalytics.ProfileManager.Models;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Wrappter type for repoisotry's audit data source configuration
  /// </summary>
  public sealed class RepoAuditConfig
  {
    public string? RepositoryName { get; set; }

    /// <summary>
    /// Stored as given.
    /// </summary>
    public string? LFS { get; set; }

    public AuditConfig? AuditConfig { get; set; }
  }
}
#nullable restore
