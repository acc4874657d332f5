/*
 * Supplies data sources from the local profile manager: the repository list is the data source of
 * every stored profile, fetched asynchronously, with a synchronous variant that blocks on that
 * call. The customer list is one fixed id, and looking up a single repository by id always throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;

namespace Obnevio.AuditAnalytics.ImportService;

public sealed class LocalInfrastructure : IInfrastructure
{
    private IProfileManager StatusSaver { get; }

    public LocalInfrastructure(IProfileManager statusSaver) { this.StatusSaver = statusSaver; }

    public IEnumerable<ADataSource> GetRepositories(bool excludeDisabled = true)
    {
        // Blocks the calling thread until the profile manager's asynchronous fetch completes.
        return GetRepositoriesAsync(excludeDisabled).ConfigureAwait(false).GetAwaiter().GetResult();
    }

    public IEnumerable<string> GetAllCustomers()
    {
        return new[] { "123456789" };
    }

    #region Async methods
    public async Task<IEnumerable<ADataSource>> GetRepositoriesAsync(bool excludeDisabled = true, CancellationToken cancellationToken = default)
    {
        var profiles = await StatusSaver.GetProfiles(cancellationToken).ConfigureAwait(false);
        // Yields null when the profile manager returns null; otherwise an array holding one data
        // source per profile, in profile order.
        return profiles?.Select(r => r.DataSource).ToArray();
    }

    public ADataSource? GetRepositoryInfo(string dataSourceId)
    {
        throw new NotSupportedException("This operation is only supported in cloud.");
    }
    #endregion
}
