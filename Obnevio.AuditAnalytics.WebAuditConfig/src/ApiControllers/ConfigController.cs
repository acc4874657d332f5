using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Net;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.WebAuditConfig.Models;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;
using Obnevio.AuditAnalytics.WebAuditConfig.Properties;
using System.Linq;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
    /// <summary>
    /// Controller that handles common config requests.
    /// </summary>
    [RoutePrefix("api/Config")]
    public sealed class ConfigController : ApiController
    {
        /// <summary>
        /// Gets the data source profiles.
        /// </summary>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The related list of repositories.</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        [Route("Repositories")]
        public async Task<DataSourceProfile[]> GetRepositories(
            CancellationToken token = default)
        {
            // Profiles are ordered by data source id, then by server name. Sources that are not
            // repositories sort by a null server name.
            var profiles = await Utilities.ManualInjection.ProfileManager.GetProfiles("123456789", token).ConfigureAwait(false);
            return profiles.OrderBy(item => item.DataSource.Id).ThenBy(item => (item.DataSource as RepositorySource)?.ServerName).ToArray();
        }

        /// <summary>
        /// Gets the audit log folders.
        /// </summary>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The list of audit log folders.</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        [Route("Folders")]
        public async Task<AuditLogFolder[]> GetFolders(
            CancellationToken token = default)
        {
            return await Management.GetAuditLogFolders(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets service information.
        /// </summary>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The service status.</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        [Route("ServiceInfo")]
        public async Task<object> GetServiceInfo(
            CancellationToken token = default)
        {
            // The two calls run one after the other, and a failure in either fails the whole
            // response.
            var profiles = await GetRepositories(token).ConfigureAwait(false);
            var folders = await GetFolders(token).ConfigureAwait(false);
            return new
            {
                profiles,
                folders
            };
        }

        /// <summary>
        /// Adds a repository from the wizard data.
        /// </summary>
        /// <param name="wizardInfo">Information from the wizard.</param>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>A const of successful message.</returns>
        /// <exception cref="ApiException">When the repository name is null or empty, or permission is empty.</exception>
        [HttpPost]
        public async Task<string> AddRepositoryWizardData([FromBody] WizardInfo wizardInfo, CancellationToken token = default)
        {
            // Whitespace-only names are rejected, because the name is trimmed before the empty
            // check.
            if (string.IsNullOrEmpty(wizardInfo.Source.RepositoryName?.Trim()))
            {
                throw new ApiException(Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }
            // At least one allowed entry is required. A null Permissions or null Allowed array
            // also counts as none.
            if (!(wizardInfo.Permissions?.Allowed?.Length > 0))
            {
                throw new ApiException(Resource.AT_LEAST_ONE_PERMISSION, HttpStatusCode.BadRequest);
            }
            var source = new RepositorySource(wizardInfo.Source)
            {
                CustomerId = "123456789",
            };
            // A source with no server name is treated as self-hosted and given a matching audit
            // config.
            if (string.IsNullOrEmpty(source.ServerName))
            {
                source.AuditConfig = new AuditConfig
                {
                    SourceType = SourceType.SelbetoSelfHosted
                };
            }

            var profile = new DataSourceProfile(source)
            {
                SearchCatalog = new CatalogDetails(wizardInfo.FtsInfo),
                Permissions = wizardInfo.Permissions,
                SchemaId = "commonSchema",
            };
            // Folders are added before the profile. If AddProfile then fails, the folders stay
            // added.
            if (wizardInfo.Folders?.Length > 0)
            {
                await Management.AddAuditLogFolders(wizardInfo.Folders, token).ConfigureAwait(false);
            }
            await Utilities.ManualInjection.ProfileManager.AddProfile(profile, token).ConfigureAwait(false);
            return Resource.CONFIGURATION_SUCCESSFUL;
        }

        /// <summary>
        /// Gets svc account.
        /// </summary>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The currently in use svc account.</returns>
        [HttpGet]
        public async Task<Obnevio.AuditAnalytics.ImportService.Models.ServiceAccount> GetServiceAccount(CancellationToken token = default)
        {
            return await Management.GetServiceAccount(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Post first-time cataloger location.
        /// </summary>
        /// <param name="request">The first-time catalog location.</param>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        [HttpPost]
        public async Task FirstRun(FirstRunRequest request, CancellationToken token = default)
        {
            // When no folder is given, the service keeps its existing catalog location.
            if (!string.IsNullOrEmpty(request?.CatalogFolder))
            {
                await Management.UpdateCatalogFolder(request.CatalogFolder).ConfigureAwait(false);
            }
            // The in-memory flag is cleared before FinishFirstRun is awaited, so it stays false
            // even if that call throws.
            GlobalStatus.FirstRun = false;
            await Management.FinishFirstRun(token).ConfigureAwait(false);
        }
    }
}
