/*
 * Caches schema details at two levels. Load keeps one SchemaDetails per schema id in a
 * process-wide dictionary that is never evicted here, fetching from the profile manager on a miss.
 * GetOrAdd caches per data source id in the default MemoryCache with a sliding expiration taken
 * from configuration, resolving the schema id through the data source's profile on a miss. Remove
 * evicts a data source entry so its next lookup reloads the profile.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Caching;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using ConfigurationSettings = Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport.Utilities
{
    internal static class SchemaDetailsManager
    {
        private static readonly ConcurrentDictionary<string, SchemaDetails> Schemas = new ConcurrentDictionary<string, SchemaDetails>();
        /// <summary>
        /// Lazy, so the configured lifetime in minutes is read on the first cache insert.
        /// </summary>
        private static readonly Lazy<CacheItemPolicy> CacheRepoPolicy = new Lazy<CacheItemPolicy>(() => new CacheItemPolicy
        {
            SlidingExpiration = TimeSpan.FromMinutes(ConfigurationSettings.Configuration.SchemaCacheLiftTime)
        });
        private static readonly MemoryCache Cache = MemoryCache.Default;

        public static SchemaDetails GetOrAdd(ADataSource dataSource)
        {
            if (Cache.Contains(dataSource.Id))
            {
                return Cache.Get(dataSource.Id) as SchemaDetails;
            }
            // Blocks on the async load; the profile is looked up by FullId while the cache key is
            // Id.
            var schemaDetails = LoadSchemaDetails(dataSource.FullId).ConfigureAwait(false).GetAwaiter().GetResult(); ;

            // Details of the "lfs" schema are not cached per data source, so every such lookup
            // reads the profile again.
            if (schemaDetails.Schema.Id != "lfs")
            {
                Cache.Add(dataSource.Id, schemaDetails, CacheRepoPolicy.Value);
            }

            return schemaDetails;
        }

        public static async Task<SchemaDetails> Load(string schemaId)
        {
            if (string.IsNullOrEmpty(schemaId))
            {
                throw new ArgumentNullException(nameof(schemaId));
            }

            if (!Schemas.TryGetValue(schemaId, out var schemaDetails))
            {
                schemaDetails = new SchemaDetails(await ManualInjection.ProfileManager.GetAuditSchemaById(schemaId).ConfigureAwait(false));
                // If concurrent calls both fetched, GetOrAdd keeps the first stored instance and
                // every caller gets that one.
                schemaDetails = Schemas.GetOrAdd(schemaId, schemaDetails);
            }

            return schemaDetails;
        }

        public static void Remove(string dataSourceId)
        {
            Cache.Remove(dataSourceId);
        }

        private static async Task<SchemaDetails> LoadSchemaDetails(string profileId)
        {
            var schemaId = (await ManualInjection.ProfileManager.GetProfile(profileId).ConfigureAwait(false)).SchemaId;

            if (string.IsNullOrEmpty(schemaId))
            {
                // A profile without a schema id falls back to "unified" for a general repository
                // and to "commonSchema" otherwise.
                schemaId = HardCoded.IsGeneralRepo(profileId) ? "unified" : "commonSchema";
            }

            return await Load(schemaId).ConfigureAwait(false);
        }
    }
}
