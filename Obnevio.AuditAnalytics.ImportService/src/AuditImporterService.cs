/*
 * Runs a background loop that imports audit events for each data source in repeated rounds while
 * the host is up. StartAsync clears importer locks, creates RunningToken and starts RunSchedule.
 * Each round first calls PrepareSchedule, which refreshes the data source list when the cache has
 * expired and picks the data sources that are due. Next, RunAndWait runs ImportAuditLogAsync for
 * each picked data source in parallel, up to Config.MaxThreadCount at a time. Last,
 * SummarySchedule drops stale statuses and sets WaitTime. RepoStatuses is written by parallel
 * imports and read by every round; StartSchedule, StopSchedule and StartScheduleAsap steer the
 * loop through RunningToken and the StartAsap event.
 */
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Internal;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.ReportTemplateService.Impl;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.RepositoryAccess;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// Imports audit data of data sources to their index catalogs.
    /// </summary>
    public sealed class AuditImporterService : IDisposable, IHostedService
    {
        /// <summary>
        /// Last fetched data source list, reused by rounds until Config.CacheExpireTime has passed
        /// since lastUpdateTime; SummarySchedule also compares statuses against it.
        /// </summary>
        private ADataSource[] repos;
        private CachedProfileManager ProfileManager { get; }
        private IServiceProvider ServiceProvider { get; }
        private IProfileManager StatusSaver { get; }
        private IInfrastructure Infrastructure { get; }
        public ITrackingService TrackingService { get; }
        public IImportStatusReporter StatusReporter { get; }
        public ServiceStatus SrvStatus { get; }
        private Configuration Config { get; }
        /// <summary>
        /// Resolved from the provider on every access rather than stored, and read with null checks
        /// in SummarySchedule.
        /// </summary>
        private ICustomerInitializeScheduler CustomerInitializeScheduler => ServiceProvider.GetService<ICustomerInitializeScheduler>();
        private IAuditCatalogRetriever AuditCatalogRetriever { get; }

        /// <summary>
        /// Set by SummarySchedule at the end of each round; RunSchedule waits this long, with a
        /// floor of one second.
        /// </summary>
        private TimeSpan WaitTime { get; set; }
        /// <summary>
        /// A non-null, uncancelled source means rounds may run; its token is linked into each round
        /// so cancelling it stops in-flight imports.
        /// </summary>
        private CancellationTokenSource RunningToken { get; set; }
        /// <summary>
        /// True only while RunAndWait executes; StopSchedule polls it to know when the current
        /// round has ended.
        /// </summary>
        private bool IsRunningSchedule { get; set; }

        public IReportTemplateManagement ReportTemplateManager { get; }

        private IApplicationLifetime HostLifetime { get; }

        /// <summary>
        /// Per data source id, case-insensitive; updated concurrently from parallel imports through
        /// AddOrUpdate and pruned in SummarySchedule.
        /// </summary>
        internal ConcurrentDictionary<string, RepoStatus> RepoStatuses = new ConcurrentDictionary<string, RepoStatus>(StringComparer.OrdinalIgnoreCase);

        public AuditImporterService(IServiceProvider provider,
             ServiceStatus progress,
             Configuration config,
             ITrackingService trackingService,
             IImportStatusReporter statusReporter,
             IProfileManager profileManager,
             IInfrastructure infrastructure,
             CachedProfileManager cachedProfileManager,
             IReportTemplateManagement reportTemplateManager,
             IApplicationLifetime hostLifetime
            )
        {
            ServiceProvider = provider;
            StatusSaver = profileManager;
            Infrastructure = infrastructure;
            ProfileManager = cachedProfileManager;
            // Resolved eagerly, so a missing registration fails at construction rather than
            // mid-import.
            AuditCatalogRetriever = provider.GetRequiredService<IAuditCatalogRetriever>();
            TrackingService = trackingService;
            StatusReporter = statusReporter;
            Config = config;
            SrvStatus = progress;
            // The callback adds the StartAsap event, and in cloud mode also the customer
            // scheduler, to NeedDisposabled so Dispose releases them.
            CritialComponentInitializer.Initialize("Audit Import Service", () =>
            {
                NeedDisposabled.Add(StartAsap);
                if (config.CloudMode)
                {
                    NeedDisposabled.Add(CustomerInitializeScheduler);
                }
            });

            ReportTemplateManager = reportTemplateManager;
            HostLifetime = hostLifetime;
        }

        /// <summary>
        /// Loader handed to the cached ProfileManager; it loads the profile together with its
        /// import status and writes a status entry before and after the load.
        /// </summary>
        private async Task<DataSourceProfile> GetAuditProfile(string key, CancellationToken cancellationToken)
        {
            await StatusReporter.AddStatus(DateTime.UtcNow, key, "start getting audit profile").ConfigureAwait(false);
            var profile = await StatusSaver.GetProfile(key, requestImportStatus: true, cancellationToken).ConfigureAwait(false);
            await StatusReporter.AddStatus(DateTime.UtcNow, key, "end getting audit profile").ConfigureAwait(false);
            return profile;
        }

        /// <summary>
        /// Cleared before and after each round and only sent to TrackingService when it holds
        /// entries; static, so it is shared by every instance.
        /// </summary>
        internal static ConcurrentDictionary<string, object> PerfPayloads = new ConcurrentDictionary<string, object>();
        /// <summary>
        /// One full round: select due data sources, import them in parallel, then recompute
        /// statuses and WaitTime.
        /// </summary>
        private async Task RunAndWait(CancellationToken cancellationToken)
        {
            var toRunRepos = await PrepareSchedule().ConfigureAwait(false);

            PerfPayloads.Clear();
            AuditPerfCounters.ResetWaitingCatalogs(toRunRepos.Count);
            await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "end updating data source status before schedule").ConfigureAwait(false);

            // Parallel.ForEach blocks until every item finishes; each body waits on its async
            // import, so worker threads stay busy. Any exception rethrown by ImportAuditLogAsync
            // ends the loop and propagates out of this method, skipping SummarySchedule for that
            // round.
            Parallel.ForEach(toRunRepos, new ParallelOptions()
            {
                CancellationToken = cancellationToken,
                MaxDegreeOfParallelism = Config.MaxThreadCount
            }, info =>
            {
                ImportAuditLogAsync(info, cancellationToken).Wait();
            });

            await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "start updating data source status after schedule").ConfigureAwait(false);

            if (PerfPayloads.Count > 0)
            {
                TrackingService?.TrackImportedEvents(PerfPayloads);
            }
            PerfPayloads.Clear();

            // Reached only when every import finished without a propagated exception; firstRound
            // is cleared only then.
            await SummarySchedule().ConfigureAwait(false);
            firstRound = false;
        }

        /// <summary>
        /// Removes statuses of data sources that have disappeared, then sets WaitTime to the gap
        /// before the earliest NextRunTime.
        /// </summary>
        private async Task SummarySchedule()
        {
            // Matches a status's Repository value against the Id of each data source in repos.
            var removedDSs = RepoStatuses.Where(item => !repos.Any(rpo => rpo.Id == item.Value.Repository)).ToArray();
            if (CustomerInitializeScheduler?.Customers != null)
            {
                // Statuses named after a known customer's general data source are kept even though
                // they are missing from repos, because PrepareSchedule adds those data sources
                // from the customer scheduler.
                removedDSs = removedDSs.Where(item => !CustomerInitializeScheduler.Customers.Any(customer => HardCoded.GetGeneralDataSourceName(customer) == item.Value.Repository)).ToArray();
            }

            if (removedDSs.Length > 0)
            {
                foreach (var item in removedDSs)
                {
                    RepoStatuses.TryRemove(item.Key, out _);
                }
                LogHelper.Log(ResourceWrapper.InfoImportRepositoryRemoved, string.Join(", ", removedDSs.Select(item => item.Value.Repository ?? "")));
                SrvStatus.Update(RepoStatuses);
            }

            if (RepoStatuses.IsEmpty)
            {
                // With no statuses, the wait is the schedule interval read as milliseconds.
                WaitTime = TimeSpan.FromMilliseconds(Config.ScheduleInterval);
                LogHelper.Log(ResourceWrapper.InfoSetCriticalVariable, "WaitTime", GetType().Name, WaitTime.ToString());
            }
            else
            {
                // The branch guarantees entries, so the minimum NextRunTime is taken. Example:
                // earliest due 90 s from now gives WaitTime 90 s; a time already past gives 1 s.
                var nextRunTime = RepoStatuses.Select(item => item.Value.NextRunTime).DefaultIfEmpty(DateTime.Now.AddMinutes(Config.ScheduleInterval)).Min();
                if (nextRunTime <= DateTime.Now)
                {
                    WaitTime = TimeSpan.FromSeconds(1);
                }
                else
                {
                    WaitTime = nextRunTime - DateTime.Now;
                }
                LogHelper.Log(ResourceWrapper.InfoSetCriticalVariable, "WaitTime", GetType().Name, WaitTime.ToString());
            }
            await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "end updating data source status after schedule").ConfigureAwait(false);

            LogHelper.Log(ResourceWrapper.InfoSchedulerFinished, SrvStatus.ToString());
        }

        /// <summary>
        /// Builds the list of data sources to import this round and updates the round counters in
        /// SrvStatus.
        /// </summary>
        private async Task<List<ADataSource>> PrepareSchedule()
        {
            var currentTotal = SrvStatus.CurrentTotal;
            SrvStatus.ResetCurrent();

            // lastUpdateTime starts at DateTime.MinValue, so the first round always fetches the
            // list.
            if (DateTime.Now - lastUpdateTime > Config.CacheExpireTime)
            {
                await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "start updating repository info").ConfigureAwait(false);
                //update repositories per period
                try
                {
                    // lastUpdateTime is set only after a successful fetch, so a failed fetch is
                    // retried on the next round.
                    repos = Infrastructure.GetRepositories(true).ToArray();
                    lastUpdateTime = DateTime.Now;

                    // Keeps only data sources whose customer the filter allows and logs how many
                    // were dropped; 10 fetched with 7 allowed logs 3.
                    if (Config.CustomerFilter != null)
                    {
                        var oldLen = repos.Length;
                        repos = repos.Where(rpo => (Config.CustomerFilter).IsAllowed(rpo.CustomerId)).ToArray();
                        LogHelper.Log(ResourceWrapper.DebugImportCustomerFilter, $"{oldLen - repos.Length}");
                    }
                }
                catch (Exception ex) when (AuditExceptionHelper.IsAuditException(ex, ResourceWrapper.WarnRepositoryFailedList.EventID) || AuditExceptionHelper.IsAuditException(ex, ResourceWrapper.WarnRepositoryFailedRetrieve.EventID))
                {
                    // Only the two repository-retrieval warnings reach here; other errors leave
                    // the round. A first round has no earlier list, so an empty one is used; later
                    // rounds keep the previous list.
                    if (firstRound)
                    {
                        repos = new RepositorySource[0];
                    }
                    //the reason is not caused by contant error
                    LogHelper.Log(ResourceWrapper.InfoMetadataserviceUnavailable);
                }
                await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "end updating repository info").ConfigureAwait(false);
            }
            // Pending counts every known data source, including those skipped below; cloud
            // customer data sources are added through AppendMore.
            SrvStatus.SetPending(repos.Length);
            LogHelper.Log(ResourceWrapper.DebugSchedulerRunning, SrvStatus.ToString(), string.Join(", ", repos.Select(item => item.Id)));

            await StatusReporter.AddStatus(DateTime.UtcNow, "NoDataSource", "start updating data source status before schedule").ConfigureAwait(false);

            // One timestamp is captured so all statuses are judged against the same instant.
            var now = DateTime.Now;
            var skippedErrorList = new List<string>();
            var skippedCompletedList = new List<string>();
            var toRunRepos = new List<ADataSource>();
            foreach (var repo in repos)
            {
                // Error-time skips take precedence over normal-time skips; a data source with no
                // status yet, such as a new one, always runs.
                if (RepoStatuses.TryGetValue(repo.Id, out var status))
                {
                    if (status.ShouldSkipForErrorTime(now))
                    {
                        skippedErrorList.Add(repo.Id);
                    }
                    else if (status.ShouldSkipForNormalTime(now))
                    {
                        skippedCompletedList.Add(repo.Id);
                    }
                    else
                    {
                        toRunRepos.Add(repo);
                    }
                }
                else
                {
                    toRunRepos.Add(repo);
                }
            }

            if (Config.CloudMode)
            {
                // Data sources supplied by the customer scheduler are added without any status
                // check and may not be present in repos.
                var customers = CustomerInitializeScheduler.GetDataSourcesToProcess().ToArray();
                toRunRepos.AddRange(customers);
                SrvStatus.AppendMore(customers.Length);
            }

            if (skippedCompletedList.Count > 0)
            {
                LogHelper.Log(ResourceWrapper.DebugSchedulerTaskNormalSkip, string.Join(",", skippedCompletedList));
            }
            if (skippedErrorList.Count > 0)
            {
                LogHelper.Log(ResourceWrapper.DebugSchedulerTaskSkip, string.Join(",", skippedErrorList));
            }
            return toRunRepos;
        }

        /// <summary>
        /// Imports one data source and returns the number of events imported, or 0 when skipped or
        /// not imported. Every path through the try, including early returns and rethrows, runs the
        /// finally block that stores the status and updates counters.
        /// </summary>
        private async Task<long> ImportAuditLogAsync(ADataSource info, CancellationToken cancellationToken)
        {
            await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "start importing audit events").ConfigureAwait(false);
            AuditPerfCounters.ReduceWaitingCatalogs();
            var watch = Stopwatch.StartNew();
            // Default status for a data source with no prior entry; an existing entry replaces it
            // and is mutated in place.
            RepoStatus repoStatus = new RepoStatus { Repository = info.Id, LastSucceed = DateTime.Now };
            var isSkipped = false;
            var imported = 0L;
            try
            {
                await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "get data source status").ConfigureAwait(false);
                if (RepoStatuses.TryGetValue(info.Id, out var status))
                {
                    repoStatus = status;
                    // A skip raises Skipped and marks the call as skipped for SrvStatus; a run
                    // resets the counter to zero.
                    if (!repoStatus.ShouldRun())
                    {
                        repoStatus.Skipped++;
                        isSkipped = true;
                        LogHelper.Log(ResourceWrapper.DebugSchedulerTaskSkip, LogHelper.BuildAttributes("customer_id", info?.CustomerId), repoStatus.Repository);
                        return imported;
                    }
                    else
                    {
                        repoStatus.Skipped = 0;
                    }
                }
                // One locker per data source id, created by a factory resolved from the provider
                // and disposed when the method exits.
                using var locker = ServiceProvider.GetService<Func<string, IImporterLocker>>()(info.Id);
                await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "try getting consul lock").ConfigureAwait(false);
                // Four back-to-back attempts with no delay. If all fail, the method returns 0
                // without marking success or failure, and isSkipped stays false.
                for (var i = 0; i < 4; i++)
                {
                    if (locker.Acquire())
                    {
                        break;
                    }
                    if (i == 3)
                    {
                        LogHelper.Log(ResourceWrapper.DebugThreadingLockedByOthers, LogHelper.BuildAttributes("customer_id", info?.CustomerId), info.Id);
                        return imported;
                    }
                }

                await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "get data source profile").ConfigureAwait(false);
                // Cache key is FullId. The third argument is evaluated on a profile: for
                // queue-enabled profiles it yields whether the index catalog is initialized, and
                // otherwise it yields whether cloud mode is on.
                var profile = await ProfileManager.GetProfile(info.FullId,
                    key => GetAuditProfile(key, cancellationToken),
                    p => p.EnableQueue ? p.IndexCatalog.Initialized : Config.CloudMode
                    ).ConfigureAwait(false);

                if (profile == null)
                {

                    // In cloud mode, a non-general data source without a profile gets a new one
                    // built from config; otherwise the data source counts as skipped.
                    if (Config.CloudMode && !HardCoded.IsGeneralRepo(info.Id))
                    {
                        profile = ProfileHelper.CreateProfile(Config, info);
                    }
                    else
                    {
                        LogHelper.Log(ResourceWrapper.InfoSchedulerSkippingNotInitialized, info.Id, info.CustomerId);
                        isSkipped = true;
                        return 0L;
                    }
                }
                if (profile.IsPaused)
                {
                    LogHelper.Log(ResourceWrapper.InfoSchedulerSkippingPaused, profile.DataSource.Id, profile.DataSource.CustomerId);
                    // A paused profile is recorded as a success, so its status is scheduled
                    // normally rather than treated as failed.
                    repoStatus.Success();
                    return 0L;
                }
                // Cancellation is checked between stages so no further saves start after a stop.
                cancellationToken.ThrowIfCancellationRequested();

                if (Config.CloudMode)
                {
                    // Each report step saves only when its Try method returns true, and passes
                    // updateImportStatus false so the stored import status is left unchanged.
                    if (await profile.TryInitDefaultReports(ReportTemplateManager, StatusReporter).ConfigureAwait(false))
                    {
                        await StatusSaver.SaveProfile(profile, updateImportStatus: false, cancellationToken).ConfigureAwait(false);
                    }

                    if (await profile.TryMigrateReports(ReportTemplateManager, StatusReporter).ConfigureAwait(false))
                    {
                        await StatusSaver.SaveProfile(profile, updateImportStatus: false, cancellationToken).ConfigureAwait(false);
                    }
                }

                cancellationToken.ThrowIfCancellationRequested();

                if (profile.IndexCatalog?.Initialized != true)
                {
                    // In cloud mode a general data source must already have a catalog; it returns
                    // 0 with the status neither succeeded nor failed.
                    if (Config.CloudMode && HardCoded.IsGeneralRepo(profile.DataSource.Id))
                    {
                        LogHelper.Log(ResourceWrapper.WarnInvestigation, profile.GetLogAttributes(), "General catalog should already be initialized.");
                        return 0L;
                    }
                    if (await profile.TryInitIndexCatalog(Config, AuditCatalogRetriever, token: cancellationToken).ConfigureAwait(false))
                    {
                        // A newly initialized catalog starts from a cleared import status, which
                        // is saved along with the profile.
                        profile.ResetImportStatus();
                        await StatusSaver.SaveProfile(profile, updateImportStatus: true, cancellationToken).ConfigureAwait(false);
                    }
                }
                // Recomputed on every run and assigned only to the in-memory profile; it is not
                // saved here.
                profile.IndexCatalog = profile.IndexCatalog.FillIndexCatalogInfo(Config.EffectiveFts, initDefault: true);
                cancellationToken.ThrowIfCancellationRequested();
                await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "start importing audit event").ConfigureAwait(false);
                // Only non-queue repository sources are imported directly; other profiles reach
                // Success with 0 imported.
                if (!profile.EnableQueue && profile.DataSource is RepositorySource)
                {
                    imported = await ServiceProvider.GetRequiredService<IAuditImporter>().ImportAll(profile, locker, cancellationToken).ConfigureAwait(false);
                }

                repoStatus.Success();
            }
            catch (Exception e) when (ExceptionHelper.IsCancelException(e))
            {
                //Task was cancelled
                LogHelper.DebugLevelLog(e);
                // Cancellation is rethrown without marking failure, ending the parallel loop and
                // the round; the finally block still stores the status.
                throw;
            }
            catch (FaultException<AuditResource> ex) when (ex.Detail.EventID == ResourceWrapper.DebugCatalogIndexingCanceled.EventID)
            { }
            catch (FaultException<AuditResource> ex) when (ex.Detail.EventID == ResourceWrapper.ErrorDynamodbThroughputExceeded.EventID || ex.Detail.EventID == ResourceWrapper.WarnDynamodbThroughputExceeded.EventID)
            {
                // Throughput faults are counted as failures and rethrown to end the round, unlike
                // the indexing-cancelled fault above, which is swallowed with no status change.
                repoStatus.Fail();
                SrvStatus.AddFailed();
                //throw to upper level
                throw;
            }
            catch (Exception e)
            {
                // Any other error is counted and logged but swallowed, so the remaining data
                // sources in the round continue.
                repoStatus.Fail();
                SrvStatus.AddFailed();
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorImportingFailed, e, info.Id), LogHelper.BuildAttributes("customer_id", info.CustomerId));
            }
            finally
            {
                // Stores the status for this id on every outcome; an entry added concurrently is
                // overwritten with this call's object.
                RepoStatuses.AddOrUpdate(info.Id, addValue: repoStatus, updateValueFactory: (key, st) => repoStatus);
                watch.Stop();
                // The flags passed are whether any event was imported and whether the status holds
                // any failures.
                AuditPerfCounters.RecordCatalogPerf(watch.ElapsedMilliseconds, imported > 0, repoStatus.Failed > 0);
                SrvStatus.AddProcessed(isSkipped);
                SrvStatus.Update(RepoStatuses);
                await StatusReporter.AddStatus(DateTime.UtcNow, info.Id, "end importing audit events").ConfigureAwait(false);
            }
            return imported;
        }

        /// <summary>
        /// Disposes each registered item separately and logs failures, so one failing item does not
        /// stop the rest from being disposed.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in NeedDisposabled)
            {
                try
                {
                    item.SafeDispose();
                }
                catch (Exception e)
                {
                    LogHelper.Log(e);
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Failed to stop background tasks");
                }
            }
        }

        /// <summary>
        /// Performs any initialization required for the service.
        /// </summary>
        /// <param name="cancellationToken">Indicates the cancellation of the service startup.</param>
        public async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Resolves a locker with no id and clears all locks before any round runs; a
                // failure is logged and thrown, so the service does not start.
                using (var locker = ServiceProvider.GetService<IImporterLocker>())
                {
                    locker.ClearAll();
                }
                // Creating the token here starts rounds immediately, without a StartSchedule call.
                RunningToken = new CancellationTokenSource();
            }
            catch (Exception ex)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorThreadingCleanUp, ex));
            }

            // The loop is tied to the service's own stopping token, not the startup token, and
            // runs without being awaited so startup returns at once.
            scheduleLoop = Task.Run(() => RunSchedule(stopping.Token));
            await Task.CompletedTask.ConfigureAwait(false);
        }

        public async Task StopAsync(CancellationToken cancellationToken)
        {
            // Cancelling stopping ends the loop's wait, and cancelling RunningToken stops an
            // in-flight round through the linked token; the loop is then awaited to finish.
            stopping.Cancel();
            RunningToken?.Cancel();
            await (scheduleLoop ?? Task.CompletedTask).ConfigureAwait(false);
        }

        private readonly CancellationTokenSource stopping = new CancellationTokenSource();
        private Task scheduleLoop;

        /// <summary>
        /// Runs a round whenever the schedule is started (RunningToken is set), then waits WaitTime,
        /// at least a second, or until StartAsap is set, until the host stops.
        /// </summary>
        private async Task RunSchedule(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                // Read once into a local because StopSchedule and StartSchedule replace the
                // property from other threads.
                var running = RunningToken;
                if (running != null && !running.IsCancellationRequested)
                {
                    IsRunningSchedule = true;
                    try
                    {
                        // Either the schedule token or host shutdown cancels the round.
                        using var roundToken = CancellationTokenSource.CreateLinkedTokenSource(running.Token, stoppingToken);
                        await RunAndWait(roundToken.Token).ConfigureAwait(false);
                    }
                    catch (Exception e) when (ExceptionHelper.IsCancelException(e))
                    {
                        LogHelper.DebugLevelLog(e);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log(e);
                    }
                    finally
                    {
                        IsRunningSchedule = false;
                    }
                    // Counted after every attempted round, including rounds that threw.
                    await StatusReporter.IncRoundCount().ConfigureAwait(false);
                }
                try
                {
                    // While the schedule is stopped, the loop polls every second so a later
                    // StartSchedule is noticed. Otherwise it waits WaitTime with a one-second
                    // floor: 0.5 s waits 1 s, and 5 min waits 5 min unless StartAsap is set first.
                    // Host shutdown throws here and exits the loop.
                    StartAsap.Wait(RunningToken == null || WaitTime < TimeSpan.FromSeconds(1) ? TimeSpan.FromSeconds(1) : WaitTime, stoppingToken);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                // Reset so the next wait blocks again after this wake-up.
                StartAsap.Reset();
            }
        }

        /// <summary>
        /// Stays true until a round reaches SummarySchedule; it decides whether a failed fetch
        /// leaves an empty list.
        /// </summary>
        bool firstRound = true;
        private DateTime lastUpdateTime = DateTime.MinValue;

        private readonly List<IDisposable> NeedDisposabled = new List<IDisposable>();
        private ManualResetEventSlim StartAsap = new ManualResetEventSlim(false);

        /// <summary>
        /// Has an effect only when stopped: every status is reset to be due delay seconds from now,
        /// and a new token lets the loop run a round within about a second. With delay 30, all data
        /// sources become due 30 s later.
        /// </summary>
        internal void StartSchedule(double delay = 0)
        {
            if (RunningToken == null)
            {
                var now = DateTime.Now;
                foreach (var item in RepoStatuses.Values)
                {
                    item.Reset(now.AddSeconds(delay));
                }
                RunningToken = new CancellationTokenSource();
            }
            LogHelper.Log(ResourceWrapper.InfoSchedulerStart);
        }

        /// <summary>
        /// Cancels and clears the token, then polls IsRunningSchedule once a second for up to 31
        /// checks. If a round is still running, a fresh token is set, which leaves the schedule
        /// running, and an exception is thrown.
        /// </summary>
        internal void StopSchedule()
        {
            if (RunningToken == null)
            {
                return;
            }
            LogHelper.Log(ResourceWrapper.InfoSchedulerStop);
            RunningToken.Cancel();
            RunningToken = null;
            for (var i = 0; i <= 30; i++)
            {
                if (!IsRunningSchedule)
                {
                    return;
                }
                Thread.Sleep(1000);
            }
            RunningToken = new CancellationTokenSource();
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugScheduleStopFailed));
        }

        /// <summary>
        /// Makes every status due now and wakes the loop; when RunningToken is null, no round runs
        /// and the loop just waits again.
        /// </summary>
        internal void StartScheduleAsap()
        {
            var now = DateTime.Now;
            foreach (var item in RepoStatuses.Values)
            {
                item.Reset(now);
            }
            StartAsap.Set();
        }

        /// <summary>
        /// Same start as StartSchedule with the given delay, and additionally wakes the loop at
        /// once instead of letting it wait out the current interval.
        /// </summary>
        internal void SetStartAsapWhenStartSchedule(int delay)
        {
            if (RunningToken == null)
            {
                var now = DateTime.Now;
                foreach (var item in RepoStatuses.Values)
                {
                    item.Reset(now.AddSeconds(delay));
                }
                RunningToken = new CancellationTokenSource();
            }
            StartAsap.Set();
            LogHelper.Log(ResourceWrapper.InfoSchedulerStart);
        }
    }
}
