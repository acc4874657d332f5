/*
 * Holds the import service's progress counters and its repository health summary. Overall counters
 * accumulate for the lifetime of the instance, while current counters are zeroed by ResetCurrent
 * at the start of each round. SetPending and AppendMore set the round's total, and AddProcessed
 * and AddFailed increment atomically so concurrent workers can report. Update recomputes
 * repository health from a status map under a lock and passes it to the perf counters, and
 * ToString renders both counter sets on two lines.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Obnevio.AuditAnalytics.ImportService;

public sealed class ServiceStatus
{
    public string? Operation { get; set; }

    public int MetadataServiceFailed { get; set; }

    private int _overallFailed = 0;
    /// <summary>
    /// Counters with explicit backing fields are the ones incremented through Interlocked, which
    /// needs a field reference.
    /// </summary>
    public int OverallFailed { get { return _overallFailed; } private set { _overallFailed = value; } }

    private int _overallProcessed = 0;
    public int OverallProcessed { get { return _overallProcessed; } private set { _overallProcessed = value; } }

    public int CurrentTotal { get; private set; } = 0;
    private int _currentFailed = 0;
    public int CurrentFailed { get { return _currentFailed; } private set { _currentFailed = value; } }

    private int _currentProcessed = 0;
    public int CurrentProcessed { get { return _currentProcessed; } private set { _currentProcessed = value; } }

    public DateTime CurrentStartedAt { get; private set; }

    /// <summary>
    /// E.g. a total of 10 with 4 processed gives 6 pending.
    /// </summary>
    public int PendingSize => CurrentTotal - CurrentProcessed;

    /// <summary>
    /// E.g. 3 failed out of 12 processed gives 0.25; zero processed gives 0 instead of dividing by
    /// zero.
    /// </summary>
    public double FailureRatio => OverallProcessed == 0 ? 0 : (double)OverallFailed / OverallProcessed;

    public double FailedRepositoryRatio { get; set; }
    public string? UnavailableRepository { get; set; }
    public string? OutdateRepository { get; set; }

    public Configuration Config { get; }

    private readonly object innerLock = new();

    public ServiceStatus(Configuration config)
    {
        Config = config;
    }

    internal void ResetCurrent()
    {
        CurrentTotal = 0;
        CurrentFailed = 0;
        CurrentProcessed = 0;
        CurrentStartedAt = DateTime.Now;
    }

    public void AddProcessed(bool skip = false)
    {
        // A skipped item counts toward the current round only; e.g. three calls with one skip give
        // current +3 and overall +2.
        Interlocked.Increment(ref _currentProcessed);

        if (!skip)
        {
            Interlocked.Increment(ref _overallProcessed);
        }
    }

    /// <summary>
    /// Failures are tallied apart from processed items, so FailureRatio compares the two tallies
    /// rather than a subset of one.
    /// </summary>
    public void AddFailed()
    {
        Interlocked.Increment(ref _overallFailed);
        Interlocked.Increment(ref _currentFailed);
    }

    public void SetPending(int total)
    {
        CurrentTotal = total;
    }

    internal void AppendMore(int more)
    {
        // Grows the current round's total; e.g. SetPending(10) followed by AppendMore(5) gives 15.
        CurrentTotal += more;
    }

    internal void Update(IDictionary<string, RepoStatus>? repos)
    {
        lock (innerLock)
        {
            // With no repositories, the ratio and both id lists are cleared and zeros are
            // recorded.
            if (repos == null || repos.Count == 0)
            {
                FailedRepositoryRatio = 0;
                UnavailableRepository = string.Empty;
                OutdateRepository = string.Empty;
                AuditPerfCounters.RecordIndexingProgress(0, 0, 0);
                return;
            }

            // Unavailable repositories count as failed, so this ratio includes them; e.g. 1 failed
            // and 1 unavailable out of 4 gives 0.5.
            FailedRepositoryRatio = (double)repos.Count(item => IsRepositoryFailed(item.Value)) / repos.Count;

            var unavailableRepoIds = repos.Where(item => IsRepositoryUnavailable(item.Value))
                .Select(item => item.Key).ToArray();
            UnavailableRepository = string.Join(", ", unavailableRepoIds);
            var outdateRepoIds = repos.Where(item => IsRepositoryOutdate(item.Value))
                .Select(item => item.Key).ToArray();
            OutdateRepository = string.Join(", ", outdateRepoIds);

            AuditPerfCounters.RecordIndexingProgress(FailedRepositoryRatio, unavailableRepoIds.Length, outdateRepoIds.Length);
        }
    }

    private bool IsRepositoryFailed(RepoStatus repoStatus)
    {
        // Failed when the failure count reaches HealthMaxRepoContinueFailure or the repository is
        // unavailable.
        return repoStatus.Failed >= Config.HealthMaxRepoContinueFailure
            || IsRepositoryUnavailable(repoStatus);
    }

    private bool IsRepositoryUnavailable(RepoStatus repoStatus)
    {
        // E.g. last processed at 10:00, last success at 07:00 and a two-hour limit: the three-hour
        // gap marks it unavailable.
        return repoStatus.ProcessedAt - repoStatus.LastSucceed > Config.HealthMaxRepoFailureTime;
    }

    private bool IsRepositoryOutdate(RepoStatus repoStatus)
    {
        // Measured from the current time, so a repository goes outdated once it has not been
        // processed within the limit, regardless of success.
        return DateTime.Now - repoStatus.ProcessedAt > Config.HealthMaxRepoFailureTime;
    }

    public override string ToString()
    {
        StringBuilder sb = new();
        sb.Append($"Overall: Processed {OverallProcessed}");
        if (OverallFailed > 0)
        {
            sb.Append($" with {OverallFailed} of them are failed");
        }
        sb.AppendLine();

        sb.Append($"Current: There are {CurrentTotal} need to be handled, currently processed {CurrentProcessed}");
        if (CurrentProcessed > 0)
        {
            // Elapsed time and failures are shown only once at least one item has been processed
            // in the current round.
            sb.Append($" in {DateTime.Now - CurrentStartedAt} with {CurrentFailed} of them are failed.");
        }
        return sb.ToString();
    }
}
