using Obnevio.AuditAnalytics.ProfileManager.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ProfileManager
{
    public interface IProfileManager
    {
        Task<DataSourceProfile[]> GetProfiles(CancellationToken cancellationToken = default);
        Task<DataSourceProfile[]> GetGeneralProfiles(CancellationToken cancellationToken = default);
        Task<DataSourceProfile[]> GetProfiles(string customerId, CancellationToken cancellationToken = default);
        Task<DataSourceProfile> GetProfile(string profileId, bool requestImportStatus = false, CancellationToken cancellationToken = default);

        /// <summary>
        /// Save both profile and import status to disk. to basic service to retrieve data source list in Chrome
        /// </summary>
        Task SaveProfile(DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default);

        Task AddProfile(DataSourceProfile profile, CancellationToken cancellationToken = default);

        /// <summary>
        /// Sometimes the repository source changed, this method will create a corresponding new data source with the new id, copy the properties from old data source
        /// </summary>
        Task<DataSourceProfile> UpdateProfile(string originalId, RepositorySource repositorySource, CancellationToken cancellationToken = default);
        Task DeleteProfile(string profileId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Reads the stored import progress for a profile.
        /// </summary>
        Task<ImporterStatus> GetImportStatus(string profileId, CancellationToken cancellationToken = default);
        Task UpdateImportStatus(DataSourceProfile profile, CancellationToken cancellationToken = default);
        Task<AuditSchema> GetAuditSchema(string profileId, CancellationToken cancellationToken = default);
        Task<AuditSchema> GetAuditSchemaById(string schemaId, CancellationToken cancellationToken = default);
        Task UpdateTrustee(string profileId, Permissions permission, CancellationToken cancellationToken = default);
        /// <summary>
        /// isDefault false removes the default mark from this profile.
        /// </summary>
        Task UpdateDefault(string profileId, bool isDefault = false, CancellationToken cancellationToken = default);
        Task<string> GetDefault(CancellationToken cancellationToken = default);
        Task UpdateDataRetention(string profileId, RetentionOptions retention, CancellationToken cancellationToken = default);
    }
}
