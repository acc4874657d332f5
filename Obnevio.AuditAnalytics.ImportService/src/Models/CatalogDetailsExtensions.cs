/*
 * Fills in missing catalog details from FTS options, turns a catalog into FtsDetails, and borrows
 * pooled FtsClient holders for supervisor, index, single-node and config endpoints. Every client
 * path ends in BuildFtsClient, which borrows from the shared FtsClientPool using host, port, API
 * version and timeout. In cloud mode a host may carry a catalog-id prefix, which Normalize strips
 * and GetConfigClient adds. CatalogRetrieveConfig holds nullable settings with derived effective
 * values, and its Validate method logs ignored options and falls back to automatic retrieval when
 * no file path is set.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Obnevio.SearchUtility.Pooling;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ImportService.Models;

internal static class CatalogDetailsExtensions
{
    /// <summary>
    /// A null catalog becomes a new CatalogDetails for the configured index server, or stays null
    /// when initDefault is false. A non-null catalog is passed to AutoCorrectIndexServer and the
    /// same instance is returned.
    /// </summary>
    internal static CatalogDetails FillIndexCatalogInfo(this CatalogDetails catalog, FtsOptions ftsOptions, bool initDefault = true)
    {
        if (catalog == null)
        {
            return initDefault ? new CatalogDetails(ftsOptions.IndexServer) : null;
        }

        ftsOptions.AutoCorrectIndexServer(catalog);

        return catalog;
    }

    /// <summary>
    /// Same pattern as the index variant, using the configured search server and
    /// AutoCorrectSearchServer.
    /// </summary>
    internal static CatalogDetails FillSearchCatalogInfo(this CatalogDetails catalog, FtsOptions ftsOptions, bool initDefault = true)
    {
        if (catalog == null)
        {
            return initDefault ? new CatalogDetails(ftsOptions.SearchServer) : null;
        }

        ftsOptions.AutoCorrectSearchServer(catalog);

        return catalog;
    }

    /// <summary>
    /// An empty host falls back to the configured index server host. In cloud mode, a host that
    /// starts with the catalog name (case-insensitive) has that name and one following separator
    /// removed, so catalog "abc" with host "abc.host" gives "host".
    /// </summary>
    public static FtsDetails Normalize(this CatalogDetails indexCatalog, Configuration config)
    {
        if (indexCatalog == null)
            return null;

        var host = indexCatalog.Host;
        if (string.IsNullOrEmpty(host))
        {
            host = config.EffectiveFts.IndexServer.Host;
        }
        else if (config.CloudMode && !string.IsNullOrEmpty(indexCatalog.Catalog) && host.StartsWith(indexCatalog.Catalog, StringComparison.OrdinalIgnoreCase))
        {
            // The +1 skips one separator character. A host equal to the catalog name with nothing
            // after it makes Substring throw ArgumentOutOfRangeException.
            host = host.Substring(indexCatalog.Catalog.Length + 1);
        }

        FtsDetails result = new(indexCatalog)
        {
            Host = host,
        };

        return result;
    }

    internal static PoolObjectHolder<FtsClient> GetSupervisor(this FtsDetails indexServer, Configuration config, int? timeout = null)
    {
        // A configured supervisor takes precedence, and the index server itself is used only when
        // none is set.
        return config.EffectiveFts.Supervisor != null ? BuildFtsClient(config.EffectiveFts.Supervisor, timeout) : BuildFtsClient(indexServer, timeout);
    }

    internal static PoolObjectHolder<FtsClient> GetIndexClient(this FtsDetails indexServer, Configuration config, string catalogId, int? timeout = null)
    {
        // Outside cloud mode the index server is used as is and catalogId has no effect.
        if (!config.CloudMode)
        {
            return BuildFtsClient(indexServer, timeout);
        }

        var host = indexServer.Host;
        if (!string.IsNullOrEmpty(catalogId) && !host.StartsWith(catalogId))
            host = catalogId + "." + host;
        CloudCatalogDetails catalogDetails = new(indexServer) { Catalog = catalogId };

        return BuildFtsClient(catalogDetails, timeout);
    }

    internal static PoolObjectHolder<FtsClient> GetSpecificNodeClient(this FtsDetails ftsServer, string FtsNodeEndPoint)
    {
        // Only the host is replaced by the node endpoint. The remaining connection details come
        // from ftsServer.
        return BuildFtsClient(new FtsNodeDetails(ftsServer) { Host = FtsNodeEndPoint });
    }

    internal static PoolObjectHolder<FtsClient> GetConfigClient(this FtsDetails indexServer, Configuration config, string catalogId)
    {
        if (!config.CloudMode)
        {
            return BuildFtsClient(indexServer);
        }

        FtsDetails configCatalog;
        // When the given server is the configured default index server and a config server host
        // exists, that config server is used, prefixed with the catalog id: "c1" and "cfg" give
        // "c1.cfg".
        if (string.Equals(indexServer.Host, config.EffectiveFts.IndexServer.Host, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(config.EffectiveFts.ConfigServer?.Host))
        {
            configCatalog = new FtsDetails(config.EffectiveFts.ConfigServer);
            if (!string.IsNullOrEmpty(catalogId))
                configCatalog.Host = $"{catalogId}.{config.EffectiveFts.ConfigServer.Host}";
        }
        else
        {
            // This is a fallback when the index-catalog is not default one.
            var configCatalogHost = config.EffectiveFts.IndexServer.Host.Replace("index-catalog", "config-catalog");
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Non default index-catalog {indexServer.Host} is used, try to use {configCatalogHost} as config-catalog.");
            // The fallback starts from the configured index server, not from the given
            // indexServer. It replaces "index-catalog" with "config-catalog" in that host and adds
            // the catalog-id prefix when one is given.
            configCatalog = new FtsDetails(config.EffectiveFts.IndexServer);
            if (!string.IsNullOrEmpty(catalogId))
                configCatalogHost = catalogId + "." + configCatalogHost;
            configCatalog.Host = configCatalogHost;
        }
        return BuildFtsClient(new CloudCatalogDetails(configCatalog) { Catalog = catalogId });
    }


    private static PoolObjectHolder<FtsClient> BuildFtsClient(FtsDetails ftsInfo, int? timeout = null)
    {
        // A non-null timeout argument overrides the server's own Timeout.
        return FtsClientPool.Instance.BorrowObject(new()
        {
            Host = ftsInfo.Host,
            Port = ftsInfo.Port,
            ApiVersion = ftsInfo.ApiVersion,
            Timeout = timeout ?? ftsInfo.Timeout
        });
    }
}

public class CatalogRetrieveConfig
{
    public CatalogRetrieveType? CatalogRetrieve { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public CatalogRetrieveType EffectiveCatalogRetrieve => CatalogRetrieve.GetValueOrDefault();

    public string FilePath { get; set; }

    public bool? EnableAutoCreate { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public bool EffectiveEnableAutoCreate => EnableAutoCreate ?? EffectiveCatalogRetrieve == CatalogRetrieveType.Auto;

    private static IDictionary<string, object> GetLogAttributes()
    {
        return LogHelper.BuildAttributes("module_name", "Catalog Helper");
    }

    /// <summary>
    /// Only logs warnings for settings that the chosen retrieve type ignores. The single state
    /// change is in the last branch.
    /// </summary>
    public void Validate()
    {
        switch (EffectiveCatalogRetrieve)
        {
            case CatalogRetrieveType.Auto:
                if (!string.IsNullOrEmpty(FilePath))
                {
                    LogHelper.Log(ResourceWrapper.WarnConfigurationIgnore, GetLogAttributes(), "file_path", "CatalogRetrieveType = auto");
                }
                break;
            case CatalogRetrieveType.MetadataService:
                if (!string.IsNullOrEmpty(FilePath))
                {
                    LogHelper.Log(ResourceWrapper.WarnConfigurationIgnore, GetLogAttributes(), "file_path", "CatalogRetrieveType = metadata service");
                }
                if (EffectiveEnableAutoCreate)
                {
                    LogHelper.Log(ResourceWrapper.WarnConfigurationIgnore, GetLogAttributes(), "enable_auto_create", "CatalogRetrieveType = metadata service");
                }
                break;
            default:
                if (string.IsNullOrEmpty(FilePath))
                {
                    LogHelper.Log(ResourceWrapper.WarnConfigurationCatalogFilePathNotSet, GetLogAttributes(), "local_file");
                    // Any other retrieve type without a file path is switched to Auto, which also
                    // makes EffectiveEnableAutoCreate true when EnableAutoCreate is unset.
                    CatalogRetrieve = CatalogRetrieveType.Auto;
                }
                break;
        }
    }
}
