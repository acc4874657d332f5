/*
 * Serves the profile REST endpoints of the import service, extending the profile manager's base
 * controller with catalog, importer-schedule and report handling. Deletion pauses the shared
 * importer schedule, removes the profile's search and index catalogs, deletes the profile, and
 * rearms the schedule in a finally block. Creating and saving check the repository name and id
 * before storing. A server-name change in UpdateProfile starts side-by-side indexing when
 * configured and moves reports to the new id. A retention update picks a catalog, reads its
 * status, and then reindexes, starts side-by-side indexing, or just saves the profile.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ImportService.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Microsoft.Extensions.Logging;
using Obnevio.AuditAnalytics.ImportService.Services;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    /// <summary>
    /// The [controller] token resolves to "Profile" from the class name, so these actions live
    /// under api/v1/profile.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    [FtsValidationActionFilter]
    public class ProfileController : ProfileManager.Controllers.ProfileController
    {
        /// <summary>
        /// These services are injected through the constructor and are read-only afterwards;
        /// ProfileManager itself comes from the base class via base(profileManager).
        /// </summary>
        private Configuration Config { get; }
        private AuditImporterService AuditImporterService { get; }
        private ProfileManagement ProfileManagement { get; }
        private CatalogManagement CatalogManagement { get; }
        private IReportTemplateManagement ReportTemplateManagement { get; }
        public ProfileController(
            IProfileManager profileManager,
            Configuration config,
            AuditImporterService auditImporterService,
            ProfileManagement profileManagement,
            CatalogManagement catalogManagement,
            IReportTemplateManagement reportTemplateManagement)
            : base(profileManager)
        {
            this.Config = config;
            this.AuditImporterService = auditImporterService;
            this.ProfileManagement = profileManagement;
            this.CatalogManagement = catalogManagement;
            this.ReportTemplateManagement = reportTemplateManagement;
        }

        /// <summary>
        /// An empty id gets BadRequest before the schedule is touched. Otherwise the importer is
        /// stopped for the whole deletion and rearmed in the finally block, even when the profile
        /// is missing (Ok) or catalog deletion throws. Attached catalogs are deleted before the
        /// profile record, so a catalog failure leaves the profile in place.
        /// </summary>
        public async override Task<IActionResult> DeleteProfile(string profileId, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(profileId))
            {
                return BadRequest("Repository id cannot be empty.");
            }
            this.AuditImporterService?.StopSchedule(); // stop the importer when deleting the profile
            try
            {
                var profile = await this.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
                if(profile == null)
                {
                    return this.Ok();
                }
                if(profile.SearchCatalog != null)
                {
                    // A detached catalog is not deleted: its path is only logged for manual
                    // cleanup, and only when the path is non-empty.
                    if (profile.IsDetached)
                    {
                        if (!string.IsNullOrEmpty(profile.SearchCatalog.CatalogPath))
                        {
                            LogHelper.Log(
                                ResourceWrapper.WarnGeneralMessage,
                                "Catalog for " + profile.DataSource.Id + " is detached, please manually delete the data folder ('" + profile.SearchCatalog.CatalogPath + "') at Full-text Search Engine Server.");
                        }
                    }
                    else
                    {
                        try
                        {
                            CatalogHelper catalogHelper = profile.BuildCatalogHelper(this.Config, true);
                            if (!string.IsNullOrEmpty(profile.SearchCatalog?.Catalog))
                            {
                                await catalogHelper.StopAndDeleteCatalog(profile.SearchCatalog.Catalog).ConfigureAwait(false);
                            }
                            if (!string.IsNullOrEmpty(profile.IndexCatalog?.Catalog))
                            {
                                // Search and index can share one catalog name, so the second
                                // delete runs only when the names differ: search "A" with index
                                // "A" deletes once, search "A" with index "B" deletes both.
                                if(profile.IndexCatalog.Catalog != profile.SearchCatalog?.Catalog)
                                {
                                    await catalogHelper.StopAndDeleteCatalog(profile.IndexCatalog?.Catalog).ConfigureAwait(false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any catalog failure is wrapped, logged and rethrown, which skips
                            // DeleteProfile below; the finally block still restarts the schedule.
                            throw LogHelper.LogWhenThrow(
                                AuditResourceHelper.CreateException(ResourceWrapper.WarnDatasourceFailedToDelete, ex),
                                null);
                        }
                    }
                }

                await this.ProfileManager.DeleteProfile(profileId, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                this.AuditImporterService?.SetStartAsapWhenStartSchedule(30); // start the importer after deleting the profile
            }

            return Ok();
        }

        /// <summary>
        /// The route id must equal the body's Id. A profile that is not stored yet is normalised
        /// with UpdateProfile(Config) and saved directly. An existing profile goes to the base
        /// implementation, which is the only path that receives updateImportStatus.
        /// </summary>
        public async override Task<IActionResult> SaveProfile(string profileId, [FromBody] DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default)
        {
            if (profileId != profile.Id)
                return BadRequest("Inconsistent parameters");
            if (string.IsNullOrEmpty(profile?.DataSource?.Name))
            {
                return BadRequest("Repository name cannot be empty.");
            }

            if (await this.ProfileManager.GetProfile(profileId, false).ConfigureAwait(false) == null)
            {
                await this.ProfileManager.SaveProfile(profile.UpdateProfile(this.Config), false, cancellationToken).ConfigureAwait(false);
                // Only a value that bool.TryParse reads as true starts the importer: startNow=true
                // or True does, while startNow=1 or a missing parameter leaves the schedule alone.
                var startNow = Request.Query["startNow"];
                if (bool.TryParse(startNow.ToString(), out var parsedStartNow) && parsedStartNow)
                {
                    // if startNow is true, start the importer for this profile
                    this.AuditImporterService?.StartScheduleAsap();
                }
                return Ok();
            }

            return await base.SaveProfile(profileId, profile, updateImportStatus, cancellationToken).ConfigureAwait(false);
        }

        [HttpPut("{profileId}")]
        public async Task<ActionResult<DataSourceProfile>> UpdateProfile(string profileId, RepositorySource repository, CancellationToken cancellationToken = default)
        {
            var existingProfile = await this.ProfileManager.GetProfile(profileId, false).ConfigureAwait(false);
            if (existingProfile == null)
            {
                return BadRequest("Profile doesn't exist");
            }

            // Re-indexing is needed only when the server name really changes, compared
            // case-insensitively. "srv01" to "SRV01" keeps the index; "srv01" to "srv02" or to
            // null triggers it; null to null does not.
            bool needReIndex = !string.Equals(repository?.ServerName, (existingProfile.DataSource as RepositorySource)?.ServerName, System.StringComparison.OrdinalIgnoreCase);
            if (needReIndex)
            {
                // The old profile still exists under profileId, so a server-name change must come
                // with a repository Id that no profile uses; reusing profileId itself is rejected
                // here.
                if (await this.ProfileManager.GetProfile(repository.Id, false).ConfigureAwait(false) != null)
                {
                    return BadRequest("Repository already exists.");
                }
                // Update the AuditConfig to match the ServerName:
                if (string.IsNullOrEmpty(repository.ServerName)) // Set source type to SQL DB if ServerName is empty
                {
                    // AuditConfig is replaced by a new object that sets only SourceType, so none
                    // of the repository's earlier AuditConfig values survive a server-name change.
                    repository.AuditConfig = new AuditConfig() { SourceType = SourceType.RDBMSOnly };
                }
                else // Set source types to include S3 bucket if ServerName is not empty
                {
                    repository.AuditConfig = new AuditConfig() { SourceType = SourceType.RDBMSandS3 };
                }
            }

            var newProfile = await this.ProfileManager.UpdateProfile(profileId, repository, cancellationToken).ConfigureAwait(false);

            // Side-by-side indexing starts for the new id only when the server changed and the
            // effective FTS settings enable it.
            if (needReIndex && this.Config.EffectiveFts.EnableIndexingSideBySide)
            {
                await this.ProfileManagement.StartSxsIndexing(new List<string>() { repository.Id }, cancellationToken).ConfigureAwait(false);
            }
            if (needReIndex)
            {
                // move the old reports after ProfileManager.UpdateProfile
                var moveCount = await this.ReportTemplateManagement.MoveReports(profileId, repository.Id, cancellationToken).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.InfoReportMoving, moveCount.ToString(), repository.Id);
            }

            // Awaiting Task.FromResult just yields newProfile, which ActionResult wraps as the
            // response body.
            return await Task.FromResult(newProfile).ConfigureAwait(false);
        }

        /// <summary>
        /// This and UpdateTrustee below pass straight through to the profile manager and answer Ok
        /// whenever the call does not throw.
        /// </summary>
        [HttpPut("{profileId}/default")]
        public async Task<IActionResult> UpdateDefault(string profileId, bool isDefault, CancellationToken cancellationToken = default)
        {
            await this.ProfileManager.UpdateDefault(profileId, isDefault, cancellationToken).ConfigureAwait(false);
            return Ok();
        }
        [HttpPut("{profileId}/trustee")]
        public async Task<IActionResult> UpdateTrustee(string profileId, Permissions permissions, CancellationToken cancellationToken = default)
        {
            await this.ProfileManager.UpdateTrustee(profileId, permissions, cancellationToken).ConfigureAwait(false);
            return Ok();
        }

        /// <summary>
        /// Rejects a missing repository name or an Id already in use, then adds the profile.
        /// Default report setup is best-effort: its failure is only logged, and the request still
        /// returns Ok with the profile kept.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> AddProfile(DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(profile?.DataSource?.Name))
            {
                return BadRequest("Repository name cannot be empty.");
            }

            if (await this.ProfileManager.GetProfile(profile.Id, false).ConfigureAwait(false) != null)
            {
                return BadRequest("Repository already exists.");
            }

            await this.ProfileManagement.AddProfile(profile, cancellationToken).ConfigureAwait(false);

            try
            {
                await this.ReportTemplateManagement.InitDefaultReports(profile.Id, profile.SchemaId, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(
                    AuditResourceHelper.CreateException(ResourceWrapper.WarnReportingSiteFailedInitRepo, ex, profile.DataSource.Id), null);
            }
            return Ok();
        }
        /// <summary>
        /// Retention -1 clears the policy, and a profile with no catalog id is simply saved.
        /// Otherwise the catalog status decides. A null status is rejected. Running with active,
        /// unpaused indexing triggers ReIndex and a save with true. Any status other than Invalid
        /// or NotExist tries the in-catalog retention update. Invalid and NotExist are rejected.
        /// </summary>
        [HttpPut("{profileId}/data-retention")]
        public async Task<IActionResult> UpdateDataRetention(string profileId, RetentionOptions retention, CancellationToken cancellationToken = default)
        {
            var profile = await this.ProfileManager.GetProfile(profileId, true, cancellationToken).ConfigureAwait(false);
            if (profile == null)
            {
                return BadRequest("Repository does not exist.");
            }

            profile.Retention = retention;

            if (retention.Limitation == -1) // the backend should send -1 to indicate the retention policy needs to be removed
            {
                profile.Retention = null;
            }
            string catalogId = profile.SearchCatalog?.Catalog;
            // When the search and index catalog entries differ, the index catalog's id is used;
            // for example, search "A" with a separate index "B" targets "B".
            if (profile.SearchCatalog != profile.IndexCatalog)
            {
                catalogId = profile.IndexCatalog.Catalog;
            }
            if (string.IsNullOrEmpty(catalogId))
            {
                await this.ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
                return Ok();
            }

            var status = await this.CatalogManagement.GetCatalogStatus(catalogId, cancellationToken).ConfigureAwait(false);
            if(status?.CatalogStatus == null)
            {
                return BadRequest("Catalog for the repository is not in running state, please wait for a while");
            }

            // Status strings are compared exactly (ordinal), so "running" would not count as
            // Running.
            if (status.CatalogStatus.Status == "Running")
            {

                var importStatus = await this.ProfileManager.GetImportStatus(profile.Id, cancellationToken).ConfigureAwait(false);
                if(importStatus?.IndexingProgress != null && importStatus.IndexingProgress.Status != CalculatedStatus.Paused)
                {
                    // DataSourceManagement is resolved from the request's service provider, so
                    // GetRequiredService throws InvalidOperationException if it is not registered.
                    await this.HttpContext.RequestServices
                        .GetRequiredService<DataSourceManagement>()
                        .ReIndex(profile, null/*end*/, true, cancellationToken).ConfigureAwait(false);
                    await this.ProfileManager.SaveProfile(profile, true, cancellationToken).ConfigureAwait(false);

                    return Ok();
                }
            }

            // Also reached for Running when indexing progress is missing or Paused; for example,
            // Running with Paused progress lands here instead of in ReIndex.
            if (status.CatalogStatus.Status != "Invalid"
                && status.CatalogStatus.Status != "NotExist")
            {
                // When the retention update returns true, side-by-side indexing is started for the
                // profile and no save happens here; false falls back to a plain save.
                if (await profile.TryUpdateDataRetention(catalogId, this.Config).ConfigureAwait(false))
                {
                    await ProfileManagement.StartSxsIndexing(profile, cancellationToken).ConfigureAwait(false);
                }
                else
                {
                    await this.ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
                }
                return Ok();
            }

            return BadRequest("Catalog for the repository is not in running state, please wait for a while");
        }
    }
}
