using System.Collections.Generic;
using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.ImportService
{
    public interface IInfrastructure
    {
        /// <summary>
        /// Disabled repositories are excluded by default.
        /// </summary>
        IEnumerable<ADataSource> GetRepositories(bool excludeDisabled = true);

        ADataSource GetRepositoryInfo(string dataSourceId);

        /// <summary>
        /// Gets the customers sharing the same Importer with this one.
        /// </summary>
        IEnumerable<string> GetAllCustomers();
    }
}
