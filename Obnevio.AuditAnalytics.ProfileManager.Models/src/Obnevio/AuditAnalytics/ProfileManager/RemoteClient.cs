/*
 * Calls the profile service over HTTP to list, read, add, save, delete and update data-source
 * profiles, along with their import status, schemas, trustees, default flag and data retention.
 * Each public method builds a request for a path relative to the client's base address. Where the
 * call sends a body, it attaches the serialized object. It then hands the request and its own
 * method name to the inherited result helpers. The HttpClient comes from the BuildClient delegate,
 * which either the dependency-injection constructor or CreateNoDiInstance sets.
 */
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ProfileManager
{
    public sealed class RemoteClient : BaseRemoteClient, IProfileManager
    {
        /// <summary>
        /// Every instance made through CreateNoDiInstance shares this field. Each call to that
        /// method replaces it, and because the delegate reads the field when invoked, earlier
        /// instances then use the newest client too.
        /// </summary>
        private static HttpClient? Client;

        /// <summary>
        /// Marks this as the constructor ActivatorUtilities picks when building the class from a
        /// service provider. Whenever BuildClient is invoked, it asks the factory for a new client
        /// named "profile".
        /// </summary>
        [ActivatorUtilitiesConstructor]
        public RemoteClient(IHttpClientFactory httpClientFactory)
        {
            if (httpClientFactory is null)
            {
                throw new ArgumentNullException(nameof(httpClientFactory));
            }

            BuildClient = () => httpClientFactory.CreateClient("profile")!;
        }

        /// <summary>
        /// Reachable only through CreateNoDiInstance, which sets BuildClient in its object
        /// initializer.
        /// </summary>
        private RemoteClient() { }

        /// <summary>
        /// Resolves apiBase against endpoint by standard URI rules. An endpoint whose path ends in
        /// a slash keeps its last segment, while one without loses it: a base path of /app/ yields
        /// /app/api/v1/, but /app yields /api/v1/. The trailing slash in apiBase keeps request
        /// paths such as profile/list under v1.
        /// </summary>
        public static RemoteClient CreateNoDiInstance(Uri endpoint, string apiBase = "api/v1/")
        {
            Client = new HttpClient
            {
                BaseAddress = new Uri(endpoint, apiBase)
            };
            return new RemoteClient
            {
                BuildClient = () => Client!
            };
        }

        /// <summary>
        /// Overrides the base serializer so JSON handling uses
        /// DataSourceProfile.CoreReaderSettings.
        /// </summary>
        protected override JsonSerializer GetSerializer()
        {
            return JsonSerializer.CreateDefault(DataSourceProfile.CoreReaderSettings);
        }

        #region public APIs


        /// <summary>
        /// The profile id is appended to the path as given, so abc maps to profile/abc. The request
        /// is disposed once the awaited call completes.
        /// </summary>
        public async Task DeleteProfile(string profileId, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Delete, "profile/" + profileId);
            await GetResult(request, nameof(DeleteProfile), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Lists the profiles of one customer. Unlike the other reads, it passes an empty array
        /// rather than null as the fallback argument to GetResult.
        /// </summary>
        public async Task<Models.DataSourceProfile[]> GetProfiles(string customerId, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, "profile/list/" + customerId);
            return await GetResult<Models.DataSourceProfile[]>(request, nameof(GetProfiles), cancellationToken, Array.Empty<Models.DataSourceProfile>()).ConfigureAwait(false);
        }

        public async Task<ImporterStatus> GetImportStatus(string profileId, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, $"profile/{profileId}/status");
            return await GetResult<ImporterStatus>(request, nameof(GetImportStatus), cancellationToken, null!).ConfigureAwait(false);

        }

        /// <summary>
        /// The flag is interpolated in bool's text form, so the query reads
        /// requestImportStatus=True or requestImportStatus=False.
        /// </summary>
        public async Task<Models.DataSourceProfile> GetProfile(string profileId, bool requestImportStatus = false, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, $"profile/{profileId}?requestImportStatus={requestImportStatus}");
            return await GetResult<Models.DataSourceProfile>(request, nameof(GetProfile), cancellationToken, null!).ConfigureAwait(false);
        }

        public async Task<Models.DataSourceProfile[]> GetProfiles(CancellationToken cancellationToken = default)
        {
            BuildClient();
            using var request = BuildRequest(HttpMethod.Get, "profile/list");
            return await GetResult<Models.DataSourceProfile[]>(request, nameof(GetProfiles), cancellationToken, null!).ConfigureAwait(false);
        }

        public async Task<Models.DataSourceProfile[]> GetGeneralProfiles(CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, "profile/general");
            return await GetResult<Models.DataSourceProfile[]>(request, nameof(GetGeneralProfiles), cancellationToken, null!).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the serialized profile to a path built from its own Id. The content is declared
        /// before the request, so both stay alive until the call finishes, and the request is
        /// disposed first.
        /// </summary>
        public async Task SaveProfile(Models.DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(profile);
            using var request = BuildRequest(HttpMethod.Post, $"profile/{profile.Id}?updateImportStatus={updateImportStatus}", content);
            await GetResult(request, nameof(SaveProfile), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the whole profile with PUT to its status path, keyed by profile.Id.
        /// </summary>
        public async Task UpdateImportStatus(Models.DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(profile);
            using var request = BuildRequest(HttpMethod.Put, $"profile/{profile.Id}/status", content);
            await GetResult(request, nameof(UpdateImportStatus), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Finds the schema through the owning profile, whereas GetAuditSchemaById below addresses
        /// a schema directly by its own id.
        /// </summary>
        public async Task<AuditSchema> GetAuditSchema(string profileId, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, $"profile/{profileId}/schema");
            return await GetResult<AuditSchema>(request, nameof(GetAuditSchema), cancellationToken, null!).ConfigureAwait(false);
        }

        public async Task<AuditSchema> GetAuditSchemaById(string schemaId, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, $"profile/schema/{schemaId}");
            return await GetResult<AuditSchema>(request, nameof(GetAuditSchemaById), cancellationToken, null!).ConfigureAwait(false);
        }

        public async Task AddProfile(Models.DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(profile);
            using var request = BuildRequest(HttpMethod.Post, "profile", content);
            await GetResult(request, nameof(AddProfile), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the serialized permissions as the body of a PUT to the profile's trustee path.
        /// </summary>
        public async Task UpdateTrustee(string profileId, Permissions permission, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(permission);
            using var request = BuildRequest(HttpMethod.Put, $"profile/{profileId}/trustee", content);
            await GetResult(request, nameof(UpdateTrustee), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends no body; isDefault travels only in the query string. With the default argument,
        /// the request carries isDefault=False.
        /// </summary>
        public async Task UpdateDefault(string profileId, bool isDefault = false, CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Put, $"profile/{profileId}/default?isDefault={isDefault}");
            await GetResult(request, nameof(UpdateDefault), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the response body as a raw string instead of deserializing it.
        /// </summary>
        public async Task<string> GetDefault(CancellationToken cancellationToken = default)
        {
            using var request = BuildRequest(HttpMethod.Get, "profile/default");
            return await GetStringResult(request, nameof(GetDefault), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the repository source to the path of originalId and returns the profile that comes
        /// back in the response.
        /// </summary>
        public async Task<Models.DataSourceProfile> UpdateProfile(string originalId, RepositorySource repositorySource, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(repositorySource);
            using var request = BuildRequest(HttpMethod.Put, $"profile/{originalId}", content);
            return await GetResult<Models.DataSourceProfile>(request, nameof(UpdateProfile), cancellationToken, null!).ConfigureAwait(false);
        }

        /// <summary>
        /// Puts the serialized retention options to the profile's data-retention path.
        /// </summary>
        public async Task UpdateDataRetention(string profileId, RetentionOptions retention, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(retention);
            using var request = BuildRequest(HttpMethod.Put, $"profile/{profileId}/data-retention", content);
            await GetResult(request, nameof(UpdateDataRetention), cancellationToken).ConfigureAwait(false);
        }
        #endregion
    }
}
