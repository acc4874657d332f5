/*
 * Decides whether the drive holding a folder or catalog has less than 1 GiB free, caching each
 * catalog's path in a static concurrent dictionary keyed by catalog id. Any exception is logged at
 * debug level and reported as not overloaded.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    internal static class DiskUsageHelper
    {
        private static readonly IDictionary<string, string> CatalogPathCache = new ConcurrentDictionary<string, string>();

        public static bool IsOverload(string folder)
        {
            try
            {
                var root = Path.GetPathRoot(folder);
                DriveInfo drive = new DriveInfo(root);
                // Shifting right by 30 divides by 2^30 and drops the remainder; for example,
                // 1,073,741,823 bytes gives 0 (overloaded), and 1.5 GiB gives 1 (not overloaded).
                long freeGB = drive.AvailableFreeSpace >> 30;
                return freeGB < 1L;
            }
            catch (Exception e)
            {
                LogHelper.DebugLevelLog(e);
            }
            return false;
        }

        public static async Task<bool> IsOverload(string catalogId, CatalogHelper catalogHelper)
        {
            try
            {
                // A missing key, or a null entry left by CleanCachedStatus, triggers a fresh
                // catalog lookup.
                if (!CatalogPathCache.TryGetValue(catalogId, out string catalogPath) || string.IsNullOrEmpty(catalogPath))
                {
                    // Without a helper the path cannot be resolved, so the catalog is treated as
                    // not overloaded.
                    if (catalogHelper == null)
                    {
                        return false;
                    }
                    var catalog = await catalogHelper.GetCatalog(catalogId).ConfigureAwait(false);
                    if (string.IsNullOrEmpty(catalog?.CatalogPath))
                    {
                        return false;
                    }
                    catalogPath = catalog.CatalogPath;
                    CatalogPathCache[catalogId] = catalogPath;
                }
                return IsOverload(catalogPath);
            }
            catch (Exception e)
            {
                LogHelper.DebugLevelLog(e);
            }
            return false;
        }

        public static void CleanCachedStatus(string catalogId)
        {
            // The entry is set to null rather than removed; the next IsOverload call treats null
            // as a cache miss and looks the catalog up again.
            CatalogPathCache[catalogId] = null;
        }
    }
}
