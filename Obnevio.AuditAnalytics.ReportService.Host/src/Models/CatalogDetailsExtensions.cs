/*
 * Completes a catalog's connection settings from the service configuration and then borrows a
 * pooled search client built from those settings, so FillSearchCatalogInfo is meant to run before
 * GetFtsClient.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.FTSClient;
using Obnevio.SearchUtility.Pooling;

namespace Obnevio.AuditAnalytics.ReportService.Models;

internal static class CatalogDetailsExtensions
{
    internal static CatalogDetails FillSearchCatalogInfo(this CatalogDetails catalog, ServiceConfig options)
    {
        if (catalog == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(catalog.Host))
        {
            catalog.Host = options.FtsConfig.Host;
        }
        // In cloud mode the catalog name is prefixed to the host, e.g. catalog "c1" and host
        // "fts.local" become "c1.fts.local"; the StartsWith check keeps a repeated call from
        // prefixing twice.
        if (options.CloudMode && !string.IsNullOrEmpty(catalog.Catalog) && !catalog.Host.StartsWith(catalog.Catalog))
        {
            catalog.Host = catalog.Catalog + "." + catalog.Host;
        }
        if (catalog.Port <= 1024) // adjust invalid port
        {
            catalog.Port = options.FtsConfig.Port;
        }
        if (options.FtsConfig?.ApiVersion > 0)
        {
            catalog.ApiVersion = options.FtsConfig.ApiVersion;
        }
        // Timeout is copied only when the catalog has not set its own, whereas ApiVersion above
        // replaces the catalog's value whenever the configured one is positive.
        if (options.FtsConfig?.Timeout > 0 && !catalog.IsTimeoutSet)
        {
            catalog.Timeout = options.FtsConfig.Timeout;
        }

        if (options.CloudMode)
        {
            return new CloudCatalogDetails(catalog);
        }

        return catalog;
    }

    internal static PoolObjectHolder<FtsClient> GetFtsClient(this CatalogDetails catalog, int? timeout = null)
    {
        var clientPools = FtsClientPool.Instance;
        // Clients come from the shared FtsClientPool; a non-null timeout overrides
        // catalog.Timeout, and callers in this document release the holder with using.
        return clientPools.BorrowObject(new FtsClientStartInfo
        {
            Host = catalog.Host,
            Port = catalog.Port,
            ApiVersion = catalog.ApiVersion,
            Timeout = timeout ?? catalog.Timeout,
        });
    }
}
