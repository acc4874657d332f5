using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportTemplateService
{
    /// <summary>
    /// Saved reports as one user sees them: reports of a data source that the user owns, that are
    /// shared with everyone, or that are predefined.
    /// </summary>
    public interface IReportAccessor
    {
        Task<IEnumerable<ReportMetadata>> GetReportsByName(string dataSource, string name, CancellationToken cancellationToken = default);

        /// <summary>
        /// Saves a new report (no Metadata.Id) or replaces the user's report with that id. A name
        /// another report of the data source has fails unless force replaces that report.
        /// </summary>
        Task<ReportMetadata> SaveReport(string dataSource, ReportTemplate template, bool force = false, CancellationToken cancellationToken = default);
    }

    public interface IReportTemplateService : IReportAccessor
    {
        /// <summary>
        /// writable: only the reports the user may change.
        /// </summary>
        Task<IEnumerable<ReportMetadata>> GetReports(string dataSource, bool writable = false, CancellationToken cancellationToken = default);

        /// <summary>
        /// Null when there is no such report or the user may not see it.
        /// </summary>
        Task<ReportTemplate> LoadReport(string dataSource, string reportId, bool isDraft = false, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the short id of the renamed report.
        /// </summary>
        Task<string> RenameReport(string dataSource, string reportId, string newName, bool force = false, CancellationToken cancellationToken = default);

        Task ShareReport(string dataSource, string reportId, CancellationToken cancellationToken = default);

        /// <summary>
        /// False when there is no such report or the user may not change it.
        /// </summary>
        Task<bool> DeleteReport(string dataSource, string reportId, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Store-wide jobs of the import service.
    /// </summary>
    public interface IReportTemplateManagement
    {
        /// <summary>
        /// Adds the predefined reports of the schema to the data source, once.
        /// </summary>
        Task<bool> InitDefaultReports(string profileId, string schemaId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Brings the data source's reports saved by older versions to the current structure.
        /// </summary>
        Task<bool> MigrateReports(string profileId, string fromVersion, CancellationToken cancellationToken = default);

        /// <summary>
        /// Moves the reports of data source profileId to newProfileId and returns how many moved.
        /// </summary>
        Task<int> MoveReports(string profileId, string newProfileId, CancellationToken cancellationToken = default);
    }

    public static class ReportCommon
    {
        public const string CurrentReportVersion = "3";
    }
}
