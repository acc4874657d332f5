/*
 * Maps each data source id to the catalog it imports into, and keeps that map in a JSON file that
 * is read once at construction and rewritten after each catalog is created. A lookup reuses a
 * remembered catalog only when the catalog helper confirms it still exists. Otherwise, if
 * auto-create is enabled, it settles the catalog name, creates and starts a catalog through the
 * helper, records the new id and saves. A missing or unreadable file leaves the map empty, and an
 * unreadable one is also backed up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;

using Newtonsoft.Json;

using I18nResx = Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal class FileAuditCatalogRetriever : IAuditCatalogRetriever
    {
        private readonly string filePath;

        private readonly bool enableAutoCreate;

        private readonly object fileLocker = new();

        /// <summary>
        /// Used only by Save; ignoring default values leaves null or default properties out of the
        /// file, and Load's JsonConvert call restores them as defaults.
        /// </summary>
        private static readonly JsonSerializer Serializer = new JsonSerializer
        {
            DefaultValueHandling = DefaultValueHandling.Ignore,
            Formatting = Formatting.Indented,
        };

        private FtsOptions FtsOptions { get; }

        // Key is data source id.
        private Dictionary<string, CatalogDetails> catalogList = new();

        public FileAuditCatalogRetriever(Configuration config)
        {
            FtsOptions = config.EffectiveFts;
            filePath = config.CatalogRetrieveConfig.FilePath!;
            enableAutoCreate = config.CatalogRetrieveConfig.EffectiveEnableAutoCreate;
            // Loading in the constructor fills the map before any GetAuditCatalog call can consult
            // it.
            Load();
        }

        public async Task<(string catalogName, string catalogId)> GetAuditCatalog(ADataSource repo, CatalogDetails catalog, CatalogHelper catalogHelper, CancellationToken token = default)
        {
            // Reuse needs three things: an entry for the id, a non-empty catalog id, and the
            // helper confirming the name/id pair exists. Any other case falls through with
            // catalogInfo kept, possibly stale, so its name and id can be reused below.
            if (catalogList.TryGetValue(repo.Id, out var catalogInfo))
            {
                if (!string.IsNullOrEmpty(catalogInfo?.Catalog))
                {
                    if (await catalogHelper.IsCatalogExist(repo.Id, catalogInfo.CatalogName!, catalogInfo.Catalog!, token).ConfigureAwait(false))
                    {
                        // Catalog is already exist in catalogList and FTS.
                        return (catalogInfo.CatalogName, catalogInfo.Catalog);
                    }
                }
            }

            // With auto-create off, a stale or absent entry ends here with an exception carrying
            // the data source id.
            if (!enableAutoCreate)
            {
                // Not found and cannot create, we just quit.
                throw LogHelper.LogWhenThrow(
                    AuditResourceHelper.CreateException(I18nResx.WarnImportCatalogNotExist, repo.Id),
                    null);
            }

            var logAttrs = LogHelper.BuildAttributes("data_source", repo);

            LogHelper.Log(I18nResx.DebugGeneralMessage, logAttrs, $"Creating catalog for {repo}");

            // Name precedence is the caller's name, then the remembered name, then one built from
            // the FTS options; e.g. caller empty and stored "AuditA" gives "AuditA".
            if (string.IsNullOrEmpty(catalog.CatalogName))
            {
                catalog.CatalogName = string.IsNullOrEmpty(catalogInfo?.CatalogName)
                    ? FtsOptions.BuildCatalogName(repo)
                    : catalogInfo.CatalogName;
            }

            if (string.IsNullOrEmpty(catalog.Catalog))
            {
                if (!string.IsNullOrEmpty(catalogInfo?.Catalog))
                {
                    catalog.Catalog = catalogInfo.Catalog;
                }
            }

            // The previously stored catalog id, or null when there was no entry, is handed to
            // CreateCatalog together with the settled name.
            var catalogId = await catalogHelper.CreateCatalog(catalog.CatalogName, catalogInfo?.Catalog, token: token).ConfigureAwait(false);

            LogHelper.Log(I18nResx.DebugGeneralMessage, logAttrs, $"Starting catalog for {repo}");
            // The catalog is started before the map is updated, so a failure here throws and
            // leaves the old entry and the file unchanged.
            await catalogHelper.StartCatalog(catalogId, token: token).ConfigureAwait(false);

            // Save the catalog in local operation.
            catalogInfo = new CatalogDetails
            {
                CatalogName = catalog.CatalogName,
                Catalog = catalogId,
            };
            // Replaces any stale entry for this id; Save then writes the whole map, not only this
            // entry.
            catalogList[repo.Id] = catalogInfo;
            Save();

            return (catalogInfo.CatalogName, catalogInfo.Catalog);
        }

        private void Load()
        {
            // A missing file is only logged, and the map stays as the empty dictionary it was
            // initialised with.
            if (!File.Exists(filePath))
            {
                LogHelper.Log(I18nResx.ErrorConfigurationLoad, "catalog list", filePath, "Not found");
                return;
            }

            lock (fileLocker)
            {
                try
                {
                    using (FileStream fs = new FileStream(filePath!, FileMode.Open))
                    {
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            var content = reader.ReadToEnd();
                            // JSON that deserializes to null, such as the literal null, still
                            // yields an empty map.
                            this.catalogList = JsonConvert.DeserializeObject<Dictionary<string, CatalogDetails>>(content)
                                ?? new Dictionary<string, CatalogDetails>();
                        }
                    }

                    return;
                }
                catch (Exception e)
                {
                    // Any read or parse failure is logged, the bad file is passed to the backup
                    // helper, and the map keeps its current contents.
                    LogHelper.Log(I18nResx.ErrorConfigurationLoad, "catalog list", filePath, e.Message);
                    BackupConfigHelper.BackupInvalidConfig(filePath);
                    return;
                }
            }
        }

        private void Save()
        {
            lock (fileLocker)
            {
                using (SafeFileSaver safeFileSaver = new(filePath))
                {
                    // The inner using closes the writer, which flushes all JSON to FileToWrite
                    // before FinishWriteToNewFile is called; false means existing content is
                    // overwritten rather than appended.
                    using (var sw = new StreamWriter(safeFileSaver.FileToWrite, false))
                    {
                        Serializer.Serialize(sw, this.catalogList);
                    }

                    safeFileSaver.FinishWriteToNewFile();
                    return;
                }
            }
        }
    }
}
