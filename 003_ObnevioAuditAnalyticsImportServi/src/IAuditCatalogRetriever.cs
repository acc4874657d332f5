using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// Returns the catalog's local file path and its URI as a pair, given a repository and its
    /// catalog details.
    /// </summary>
    interface IAuditCatalogRetriever
    {
        Task<(string filePath, string fileUri)> GetAuditCatalog(
            ADataSource repo, CatalogDetails catalog,
            CatalogHelper catalogHelper,
            CancellationToken token = default);
    }
}
