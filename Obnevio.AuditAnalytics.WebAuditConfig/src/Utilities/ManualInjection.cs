/*
 * Gives the config site static entry points to the import service and to a user directory. Each
 * class holds one Lazy instance that is built on first use from Configuration, so those settings
 * must be in place before any call. Management's calls all go through Send, which builds the body
 * and request on the shared client and hands them to GetResult with the operation's name and a
 * fallback. ProfileManager and DirectoryService forward every call unchanged.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Newtonsoft.Json;
using UserDirectory;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection
{
    /// <summary>
    /// The import service's config, migration and data-source endpoints, one method per endpoint.
    /// The client is made on first use from <see cref="Configuration.ImportServiceEndpoint"/>.
    /// </summary>
    public sealed class Management : BaseRemoteClient
    {
        /// <summary>
        /// Lazy's default mode builds only one client, even under concurrent first calls. It also
        /// caches any exception from this factory, so an endpoint that is unusable at first use
        /// fails every later call too.
        /// </summary>
        private static readonly Lazy<Management> Client = new Lazy<Management>(() =>
        {
            var client = new HttpClient { BaseAddress = new Uri(Configuration.ImportServiceEndpoint, "api/v1/import-service/") };
            // BuildClient hands back this same HttpClient on every call, so all requests share it.
            return new Management { BuildClient = () => client };
        });

        /// <summary>
        /// The private constructor makes the Lazy value the only instance.
        /// </summary>
        private Management() { }

        /// <summary>
        /// The base client asks for this serializer; its settings come from DataSourceProfile
        /// rather than from Json.NET's defaults.
        /// </summary>
        protected override JsonSerializer GetSerializer()
        {
            return JsonSerializer.CreateDefault(DataSourceProfile.CoreReaderSettings);
        }

        /// <summary>
        /// A null body is sent as no content, unless the endpoint takes one (withBody): then it is sent as JSON null.
        /// </summary>
        private static async Task<T> Send<T>(HttpMethod method, string path, object body, string operation, CancellationToken cancellationToken, T fallback = default, bool withBody = false)
        {
            // The awaited GetResult finishes before the using scope ends, so the content and
            // request are disposed only after the response is handled. A null content is allowed
            // in a using declaration.
            using var content = body == null && !withBody ? null : Client.Value.CreateHttpContent(body);
            using var request = Client.Value.BuildRequest(method, path, content);
            // ConfigureAwait(false) resumes without the caller's synchronization context.
            return await Client.Value.GetResult(request, operation, cancellationToken, fallback).ConfigureAwait(false);
        }

        /// <summary>
        /// Null becomes an empty value, and reserved characters are percent-encoded: "C:\Logs"
        /// becomes "C%3A%5CLogs", so a path cannot break the query or route.
        /// </summary>
        private static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);

        #region config
        /// <summary>
        /// A bool interpolates as "True" or "False", which is the text the service receives.
        /// </summary>
        public static Task<FtsConfig> GetFtsConfg(bool withStatus, CancellationToken cancellationToken = default) =>
            Send<FtsConfig>(HttpMethod.Get, $"config/lffts?withStatus={withStatus}", null, nameof(GetFtsConfg), cancellationToken);

        /// <summary>
        /// Send&lt;object&gt; discards its result; the method exposes the Task&lt;object&gt; as a
        /// plain Task.
        /// </summary>
        public static Task SetFtsConfg(FtsConfig ftsConfig, CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Post, "config/lffts", ftsConfig, nameof(SetFtsConfg), cancellationToken);

        public static Task UpdateCatalogFolder(string catalogFolder, CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Put, "config/lffts/default-catalog-folder?catalogFolder=" + Escape(catalogFolder), null, nameof(UpdateCatalogFolder), cancellationToken);

        /// <summary>
        /// List endpoints pass an empty array as fallback. Single-object ones leave it default,
        /// which is null for classes and false for bool.
        /// </summary>
        public static Task<CatalogDetails[]> GetCatalogsStatus(CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Get, "config/catalogs", null, nameof(GetCatalogsStatus), cancellationToken, new CatalogDetails[0]);

        public static Task<CatalogDetails> GetCatalogDetails(string profileId, CancellationToken cancellationToken = default) =>
            Send<CatalogDetails>(HttpMethod.Get, $"config/profile/{Escape(profileId)}/catalog", null, nameof(GetCatalogDetails), cancellationToken);

        public static Task StopCatalog(string profileId, CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Post, $"config/profile/{Escape(profileId)}/catalog/stop", null, nameof(StopCatalog), cancellationToken);

        public static Task StartCatalog(string profileId, CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Post, $"config/profile/{Escape(profileId)}/catalog/start", null, nameof(StartCatalog), cancellationToken);

        public static Task<CatalogDetails> DetachCatalog(string profileId, CancellationToken cancellationToken = default) =>
            Send<CatalogDetails>(HttpMethod.Post, $"config/profile/{Escape(profileId)}/catalog/detach", null, nameof(DetachCatalog), cancellationToken);

        /// <summary>
        /// Both the catalog path and the flag go in the query: the path escaped, the flag as "True"
        /// or "False".
        /// </summary>
        public static Task<CatalogDetails> AttachCatalog(string profileId, string catalogPath, bool createIfNotExist = false, CancellationToken cancellationToken = default) =>
            Send<CatalogDetails>(HttpMethod.Post, $"config/profile/{Escape(profileId)}/catalog/attach?catalogPath={Escape(catalogPath)}&createIfNotExist={createIfNotExist}", null, nameof(AttachCatalog), cancellationToken);

        public static Task<AuditLogFolder[]> GetAuditLogFolders(CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Get, "config/log-folders", null, nameof(GetAuditLogFolders), cancellationToken, new AuditLogFolder[0]);

        /// <summary>
        /// withBody makes even a null folder go out as a JSON body, unlike the other POSTs here.
        /// </summary>
        public static Task<AuditLogFolderDetails> GetFolderInfo(AuditLogFolder folder, CancellationToken cancellationToken = default) =>
            Send<AuditLogFolderDetails>(HttpMethod.Post, "config/log-folders/details", folder, nameof(GetFolderInfo), cancellationToken, withBody: true);

        public static Task<AuditLogFolder[]> AddAuditLogFolders(AuditLogFolderDetails[] folders, CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Post, "config/log-folders", folders, nameof(AddAuditLogFolders), cancellationToken, new AuditLogFolder[0]);

        /// <summary>
        /// The folder is picked by its escaped path in the query, not in the route.
        /// </summary>
        public static Task<AuditLogFolder[]> DeleteAuditLogFolder(string path, CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Delete, "config/log-folders?path=" + Escape(path), null, nameof(DeleteAuditLogFolder), cancellationToken, new AuditLogFolder[0]);

        /// <summary>
        /// The new details go in the body, while the path in the query picks the folder to change.
        /// </summary>
        public static Task<AuditLogFolder[]> EditAuditLogFolder(AuditLogFolderDetails folder, string path, CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Put, "config/log-folders?path=" + Escape(path), folder, nameof(EditAuditLogFolder), cancellationToken, new AuditLogFolder[0]);

        public static Task<FolderTreeItem[]> GetRoot(CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Get, "config/root", null, nameof(GetRoot), cancellationToken, new FolderTreeItem[0]);

        public static Task<FolderTreeItem[]> GetSubFolders(string path, CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Get, "config/sub-folders?path=" + Escape(path), null, nameof(GetSubFolders), cancellationToken, new FolderTreeItem[0]);

        public static Task<ServiceAccount> GetServiceAccount(CancellationToken cancellationToken = default) =>
            Send<ServiceAccount>(HttpMethod.Get, "config/service-account", null, nameof(GetServiceAccount), cancellationToken);

        /// <summary>
        /// The fallback is left default, which is false.
        /// </summary>
        public static Task<bool> CheckFirstRun(CancellationToken cancellationToken = default) =>
            Send<bool>(HttpMethod.Get, "config/is-first-run", null, nameof(CheckFirstRun), cancellationToken);

        public static Task FinishFirstRun(CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Post, "config/first-run", null, nameof(FinishFirstRun), cancellationToken);

        public static Task<bool> IsDiskFull(CancellationToken cancellationToken = default) =>
            Send<bool>(HttpMethod.Get, "config/is-disk-full", null, nameof(IsDiskFull), cancellationToken);
        #endregion

        #region migration
        public static Task<Migratable> GetMigrateableData(CancellationToken cancellationToken = default) =>
            Send<Migratable>(HttpMethod.Get, "migration/migrateable", null, nameof(GetMigrateableData), cancellationToken);

        public static Task<bool> GetNeedMigration(CancellationToken cancellationToken = default) =>
            Send<bool>(HttpMethod.Get, "migration/need", null, nameof(GetNeedMigration), cancellationToken);

        /// <summary>
        /// Falls back to an empty array instead of null.
        /// </summary>
        public static Task<string[]> Migrate(CancellationToken cancellationToken = default) =>
            Send(HttpMethod.Post, "migration/migrate", null, nameof(Migrate), cancellationToken, new string[0]);

        public static Task SkipMigration(CancellationToken cancellationToken = default) =>
            Send<object>(HttpMethod.Post, "migration/skip", null, nameof(SkipMigration), cancellationToken);
        #endregion

        #region data source
        /// <summary>
        /// checkCredential goes in the query as "True" or "False". The data source itself is the
        /// body, and it is omitted when null.
        /// </summary>
        public static Task<DataSourceValidationResult> ValidateDataSource(RepositorySource dataSource, bool checkCredential = false, CancellationToken cancellationToken = default) =>
            Send<DataSourceValidationResult>(HttpMethod.Post, $"datasource/validate?checkCredential={checkCredential}", dataSource, nameof(ValidateDataSource), cancellationToken);
        #endregion
    }

    /// <summary>
    /// The import service's profiles (api/v1/profile), through the profile manager's remote client.
    /// </summary>
    public static class ProfileManager
    {
        /// <summary>
        /// Profiles use their own prefix, "api/v1/", passed beside the endpoint instead of built
        /// into it as Management does. The Lazy builds the remote client once, on first use.
        /// </summary>
        private static readonly Lazy<Obnevio.AuditAnalytics.ProfileManager.IProfileManager> Client =
            new Lazy<Obnevio.AuditAnalytics.ProfileManager.IProfileManager>(() => Obnevio.AuditAnalytics.ProfileManager.RemoteClient.CreateNoDiInstance(Configuration.ImportServiceEndpoint, "api/v1/"));

        /// <summary>
        /// Each member forwards its arguments unchanged, so nulls and cancellation reach the remote
        /// client as given.
        /// </summary>
        public static Task<DataSourceProfile[]> GetProfiles(string customerId, CancellationToken cancellationToken = default) => Client.Value.GetProfiles(customerId, cancellationToken);

        public static Task<DataSourceProfile> GetProfile(string profileId, bool requestImportStatus = false, CancellationToken cancellationToken = default) => Client.Value.GetProfile(profileId, requestImportStatus, cancellationToken);

        public static Task SaveProfile(DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default) => Client.Value.SaveProfile(profile, updateImportStatus, cancellationToken);

        public static Task AddProfile(DataSourceProfile profile, CancellationToken cancellationToken = default) => Client.Value.AddProfile(profile, cancellationToken);

        public static Task<DataSourceProfile> UpdateProfile(string originalId, RepositorySource repositorySource, CancellationToken cancellationToken = default) => Client.Value.UpdateProfile(originalId, repositorySource, cancellationToken);

        public static Task DeleteProfile(string profileId, CancellationToken cancellationToken = default) => Client.Value.DeleteProfile(profileId, cancellationToken);

        public static Task UpdateTrustee(string profileId, Permissions permission, CancellationToken cancellationToken = default) => Client.Value.UpdateTrustee(profileId, permission, cancellationToken);

        public static Task UpdateDefault(string profileId, bool isDefault = false, CancellationToken cancellationToken = default) => Client.Value.UpdateDefault(profileId, isDefault, cancellationToken);

        public static Task UpdateDataRetention(string profileId, RetentionOptions retention, CancellationToken cancellationToken = default) => Client.Value.UpdateDataRetention(profileId, retention, cancellationToken);
    }

    /// <summary>
    /// The user directory that trustees are picked from (<see cref="Configuration.UserDirectory"/>,
    /// relative to the site folder).
    /// </summary>
    public static class DirectoryService
    {
        /// <summary>
        /// A null or empty setting passes null to FileUserDirectory. Otherwise the setting is
        /// joined to the site's base folder, and Path.Combine keeps an absolute setting as it is.
        /// </summary>
        private static readonly Lazy<FileUserDirectory> Directory = new Lazy<FileUserDirectory>(() =>
            new FileUserDirectory(string.IsNullOrEmpty(Configuration.UserDirectory) ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Configuration.UserDirectory)));

        /// <summary>
        /// Neither call takes a cancellation token.
        /// </summary>
        public static Task<TrusteeInfo[]> SearchByString(string domain, bool searchUsers, bool searchGroups, string searchString) =>
            Directory.Value.SearchByString(domain, searchUsers, searchGroups, searchString);

        public static Task<string[]> GetScopeList() => Directory.Value.GetScopeList();
    }
}
