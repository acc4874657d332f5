/*
 * Resolves the full-text catalog for a data source. It fills in a default name, looks the catalog
 * up by id or name, and returns the existing catalog. If none exists, it creates and starts one
 * when auto-creation is enabled, and otherwise fails.
 */
using System.Threading;
using System.Threading.Tasks;

using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;

using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal class AutoAuditCatalogRetriever : IAuditCatalogRetriever
    {
        public AutoAuditCatalogRetriever(Configuration config)
        {
            FtsOptions = config.EffectiveFts;
            enableAutoCreate = config.CatalogRetrieveConfig.EffectiveEnableAutoCreate;
        }

        private bool enableAutoCreate;

        private FtsOptions FtsOptions { get; }

        /// <summary>
        /// A passed CatalogDetails is updated in place with the built name. The lookup key is
        /// Catalog when set and CatalogName otherwise; a result with an empty Catalog counts as
        /// missing.
        /// </summary>
        public async Task<(string catalogName, string catalogId)> GetAuditCatalog(ADataSource repo, CatalogDetails catalog, CatalogHelper catalogHelper, CancellationToken token = default)
        {
            catalog = catalog ?? new CatalogDetails();
            if (string.IsNullOrEmpty(catalog.CatalogName))
            {
                catalog.CatalogName = FtsOptions.BuildCatalogName(repo);
            }
            string catalogId = catalog.Catalog;
            if (string.IsNullOrEmpty(catalogId))
            {
                catalogId = catalog.CatalogName;
            }
            var existCatalog = await catalogHelper.GetCatalog(catalogId, token).ConfigureAwait(false);
            if (string.IsNullOrEmpty(existCatalog?.Catalog))
            {
                if (!this.enableAutoCreate)
                {
                    // With auto-creation off, a missing catalog is an error that carries the data
                    // source Id.
                    throw AuditResourceHelper.CreateException(ResourceWrapper.WarnImportCatalogNotExist, repo.Id);
                }
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("data_source", repo), $"Creating catalog for {repo}");
                // Creation receives catalog.Catalog, which may be empty; the id returned here is
                // then used both to start the catalog and as the result.
                catalogId = await catalogHelper.CreateCatalog(catalog.CatalogName, catalog.Catalog, catalog.CatalogPath, token).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("data_source", repo), $"Starting catalog for {repo}");
                await catalogHelper.StartCatalogDirectly(catalogId, token).ConfigureAwait(false);
                return (catalog.CatalogName, catalogId);
            }
            return (existCatalog?.CatalogName, existCatalog?.Catalog);
        }
    }
}
