/*
 * Serves the api/Repository HTTP endpoints that list, add, verify, edit and remove audit
 * data-source repositories, make one the default, and change a profile's search catalog and data
 * retention. Each action checks its input first and rejects bad values with an ApiException
 * carrying HTTP 400. It then hands storage to the static ProfileManager. Add and remove return the
 * refreshed repository list from a new ConfigController, so the client can redraw without a second
 * call.
 */
using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Properties;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
    using ProfileManager = Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection.ProfileManager;

    [RoutePrefix("api/Repository")]
    public class RepositoryController: ApiController
    {       
        [HttpGet]
        [Route("All")]
        [CacheFilter]
        public async Task<RepositorySource[]> GetAll()
        {
            // Enumeration runs synchronously on the request thread; Task.FromResult only wraps the
            // finished array to fit the async signature.
            return await Task.FromResult(RepositoryEnumerator.GetRepositories()).ConfigureAwait(false);
        }

        [HttpPut]
        [Route("Default")]
        public async Task<bool> Default(string repoName, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(repoName)) 
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }
            // The true argument is passed unchanged to UpdateDefault; the action returns true only
            // once that update has completed without throwing.
            await ProfileManager.UpdateDefault(repoName, true, cancellationToken).ConfigureAwait(false);

            return true;
        }

        [HttpDelete]
        [Route("")]
        public async Task<DataSourceProfile[]> Remove(string profileId, CancellationToken cancellationToken = default)
        {
            // A null or empty id stops here with 400 before any profile is deleted.
            if (string.IsNullOrEmpty(profileId))
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }

            await ProfileManager.DeleteProfile(profileId, cancellationToken).ConfigureAwait(false);

            // Deletion is awaited first, so the list returned afterwards no longer holds the
            // removed profile.
            return await new ConfigController().GetRepositories(cancellationToken).ConfigureAwait(false);
        }

        [HttpPut]
        [Route("")]
        public async  Task<DataSourceProfile> EditRepository(string profileId, RepositorySource repository, CancellationToken cancellationToken = default)
        {
            // Only the name is required; a missing server name is accepted and decides how the
            // audit config is set below.
            if (string.IsNullOrEmpty(repository.RepositoryName))
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }
            
            // A repository with no server becomes data-source-only; one with a server has any
            // AuditConfig sent by the client cleared to null before saving.
            if (string.IsNullOrEmpty(repository.ServerName))
            {
                repository.AuditConfig = new AuditConfig { SourceType = SourceType.DatasourceOnly };
            }
            else 
            {
                repository.AuditConfig = null;
            }

            // The stored source is read before UpdateProfile overwrites it; the cast yields null
            // for a source that is not a RepositorySource, which the null-conditional below
            // tolerates.
            var oldDataSource = ADataSource.BuildDataSource(profileId, false) as RepositorySource;
            var nameChanged = oldDataSource?.ServerName != repository.ServerName; // check if the data source name changed

            return await ProfileManager.UpdateProfile(profileId, repository, cancellationToken).ConfigureAwait(false);
        }

        [HttpPut]
        [Route("catalog")]
        public async Task<bool> UpdateCatalog(string profileId, string catalogName, string ftsHost, int ftsPort, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(profileId))
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }

            var profile = await ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);

            // A profile saved without a catalog gets a new CatalogDetails built from the three
            // query values; otherwise the existing object is edited in place.
            if (profile.SearchCatalog == null) 
            {
                // it was not setup in data source settings, but add in the data source config UI.
                profile.SearchCatalog = new CatalogDetails 
                {
                    CatalogName = catalogName,
                    Host = ftsHost,
                    Port = ftsPort,
                };
            } else 
            {
                // it was setup in data source settings before.
                profile.SearchCatalog.Host = ftsHost;
                profile.SearchCatalog.Port = ftsPort;
                // string.Equals here is ordinal and case-sensitive, so "Audit" versus "audit"
                // counts as a change and the name is replaced.
                if (!string.Equals(catalogName, profile.SearchCatalog.CatalogName))
                {
                    profile.SearchCatalog.CatalogName = catalogName;
                }                
            }

            // Nothing is persisted until this save; the edits above only touch the loaded profile
            // object.
            await ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
            return true;
        }

        [HttpPost]
        [Route("")]
        public async Task<DataSourceProfile[]> AddRepository([FromBody] RepositorySource repository, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(repository.RepositoryName))
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }
            // The caller's identity is read from the request principal so the creator can be
            // listed as the profile's allowed trustee.
            var (userName, domain, sid) = User.GetCurrentUserInfo();           
            // Unlike EditRepository, a non-empty server name here leaves any client-sent
            // AuditConfig as it is.
            if (string.IsNullOrEmpty(repository.ServerName))
            {
                repository.AuditConfig = new AuditConfig { SourceType = SourceType.DatasourceOnly };
            }
            repository.CustomerId = "123456789";
            // Every new profile is tied to the schema id commonSchema.
            var profile = new DataSourceProfile(repository)
            {
                SchemaId = "commonSchema",
            };
            // Permissions holds exactly one entry, marked as a user, so at creation only the
            // creating account is allowed.
            profile.Permissions = new Permissions
            {
                Allowed = new TrusteeInfo[1]
                {
                    new TrusteeInfo {
                        DisplayName = userName,
                        Domain = domain,
                        Sid = sid.Value,
                        IsUser = true
                    }
                }
            };

            await ProfileManager.AddProfile(profile, cancellationToken).ConfigureAwait(false);

            return await new ConfigController().GetRepositories(cancellationToken).ConfigureAwait(false);
        }

        [HttpPost]
        [Route("verify")]
        public async Task<DataSourceValidationResult> VerifyRepository([FromBody] RepositorySource repository, bool checkCredential = false, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(repository.RepositoryName))
            {
                throw new ApiException(Obnevio.AuditAnalytics.WebAuditConfig.Properties.Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
            }
            
            // The same fixed customer id as in AddRepository is set, so validation sees the source
            // as it would be stored.
            repository.CustomerId = "123456789";

            // checkCredential defaults to false when the query omits it and is forwarded
            // unchanged.
            return await Management.ValidateDataSource(repository, checkCredential, cancellationToken).ConfigureAwait(false);
        }

        [HttpPut]
        [Route("retention")]
        public async Task<DataSourceProfile> UpdateDataRetention(string profileId, [FromBody] JObject data, CancellationToken cancellationToken)
        {
            // The body must be a JSON object with an integer dataRetention property, for example
            // {"dataRetention": 30}.
            var dataRetention = data["dataRetention"].ToObject<int>();
            // Positive values and -1 are accepted; 0 and other negatives such as -2 fall through
            // to the 400 error below.
            if (dataRetention > 0 || dataRetention == -1)
            {
                await ProfileManager.UpdateDataRetention(profileId, new RetentionOptions { Limitation = dataRetention }, cancellationToken).ConfigureAwait(false);
                // The profile is read again after the update, so the response shows the stored
                // retention.
                return await ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
            }

            throw new ApiException(Resource.ERROR_DATA_AGE_INVALID, HttpStatusCode.BadRequest);
            
        }
    }
}
