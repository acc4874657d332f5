/*
 * Fetches FTS version info from the configured search server when it is first needed, keeping only
 * the highest API version and the binary version, and caches the result in a static field. A null
 * fetch is not cached, so the next access queries the server again. Validate clears the cache when
 * validation throws, so a later access fetches fresh info.
 */
using Obnevio.AuditAnalytics.AuditUtils.Models;
using Obnevio.AuditAnalytics.ImportService.Models;
using System.Linq;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    public static class FtsValidation
    {
        public static FtsVersionInfo? FtsVersion
        {
            get
            {
                if (ftsVersion == null)
                {
                    var ftsInfo = CatalogHelper.GetFtsVersion(Configuration.Instance.EffectiveFts.SearchServer);
                    if (ftsInfo == null)
                    {
                        return null;
                    }
                    // Max() throws InvalidOperationException if the server reports no API
                    // versions.
                    ftsVersion = new FtsVersionInfo(ftsInfo.ApiVersion.Max(), ftsInfo.BinaryVersion);
                }
                return ftsVersion;
            }
            set =>
                ftsVersion = value;
        }
        private static FtsVersionInfo? ftsVersion;

        public static void Validate()
        {
            try
            {
                // With no version info available, nothing is validated and no exception is raised.
                FtsVersion?.Validate();
            }
            catch
            {
                ftsVersion = null;
                throw;
            }
        }
    }
}
