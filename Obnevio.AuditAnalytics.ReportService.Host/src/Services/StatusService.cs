/*
 * Records when each customer's data source was last searched and reports whether it has been idle
 * longer than the configured timeout. Timestamps live in a static, case-insensitive dictionary
 * shared by all instances.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Services;

internal sealed class StatusService : IStatusService, IStatusRecorder
{
    private static readonly ConcurrentDictionary<string, long> Cache = new(StringComparer.OrdinalIgnoreCase);
    private long IdleTimeout { get; }

    public StatusService(ServiceConfig config)
    {
        // Kept in ticks to compare directly with DateTime.Now.Ticks, so 30 minutes is
        // 18,000,000,000 ticks.
        IdleTimeout = TimeSpan.FromMinutes(config.IdleTimeout).Ticks;
    }

    private string BuildKey(string customerId, string dataSource)
    {
        return $"{customerId}:{dataSource}:search";
    }

    public void AddSearchedDataSource(string customerId, string dataSource)
    {
        var key = BuildKey(customerId, dataSource);
        Cache.AddOrUpdate(key, DateTime.Now.Ticks, (_, _) => DateTime.Now.Ticks);
    }

    public async Task<bool> IsDataSourceIdle(string customerId, string dataSource, CancellationToken cancellationToken = default)
    {
        var key = BuildKey(customerId, dataSource);
        // A source never recorded counts as idle, and an idle one is removed, so it stays idle
        // until the next recorded search.
        if (Cache.TryGetValue(key, out var searchedAt))
        {
            if (DateTime.Now.Ticks - searchedAt > IdleTimeout)
            {
                Cache.TryRemove(key, out _);
                return true;
            }
            return false;
        }
        return await Task.FromResult(true).ConfigureAwait(false);
    }
}
