using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// Returns the catalog's name and id as a pair, given a repository and its catalog details.
    /// </summary>
    interface IAuditCatalogRetriever
    {
        Task<(string catalogName, string catalogId)> GetAuditCatalog(
            ADataSource repo, CatalogDetails catalog,
            CatalogHelper catalogHelper,
            CancellationToken token = default);
    }
}
