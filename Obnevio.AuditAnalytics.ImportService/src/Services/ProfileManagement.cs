using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Services;

/// <summary>
/// ProfileManagement encapsulates the Importer Service operations that modify Data Source
/// Profiles. It synchronizes all the operations with a lock to the scheduled import operations.
/// </summary>
public sealed class ProfileManagement : IDisposable
{
    private readonly SemaphoreSlim processingLock = new(1, 1);
    private AuditImporterService AuditImporterService { get; }
    private IProfileManager ProfileManager { get; }
    private Configuration Configuration { get; }

    /// <summary>
    /// Creates an instance of the ProfileManagement service.
    /// </summary>
    /// <param name="profileManager">Injected ProfileManager implementation.</param>
    /// <param name="auditImporterService">Injected AuditImporterService implementation.</param>
    /// <param name="configuration">Injected Configuration.</param>
    public ProfileManagement(
        IProfileManager profileManager,
        AuditImporterService auditImporterService,
        Configuration configuration)
    {
        AuditImporterService = auditImporterService;
        ProfileManager = profileManager;
        Configuration = configuration;
    }

    /// <summary>
    /// Starts SxS catalog indexing on the specified data source.
    /// </summary>
    /// <param name="dataSourceIds">Array of <see cref="DataSource.Id"/> to start SxS Indexing on.</param>
    /// <param name="cancellationToken">Optional cancellation token to cancel the operation.</param>
    public async Task StartSxsIndexing(IEnumerable<string> dataSourceIds, CancellationToken cancellationToken = default)
    {
        // A null list returns before the schedule is stopped, so nothing needs to be restored.
        if (dataSourceIds == null)
            return;

        // Stopping the schedule before taking the lock keeps a new scheduled import from starting
        // while this call waits for the running one to finish.
        AuditImporterService.StopSchedule();
        await processingLock.WaitAsync().ConfigureAwait(false);
        LogHelper.Log(ResourceWrapper.InfoCatalogSxs, string.Join(", ", dataSourceIds));
        try
        {
            // Profiles are handled one at a time under the same lock, and a failure stops the
            // loop, leaving later ids untouched and earlier ones already saved.
            foreach (var dataSourceId in dataSourceIds)
            {
                var profile = await ProfileManager.GetProfile(dataSourceId, false, cancellationToken).ConfigureAwait(false);
                await profile.SetupSxsCatalog(Configuration, cancellationToken).ConfigureAwait(false);
                await ProfileManager.SaveProfile(profile, true, cancellationToken).ConfigureAwait(false);
            }
        }
        finally
        {
            // This runs even when setup or save throws, so the schedule is always re-armed and the
            // lock released, and a failed call cannot stall imports.
            AuditImporterService.SetStartAsapWhenStartSchedule(30);
            processingLock.Release();
        }
    }

    /// <summary>
    /// Starts SxS catalog indexing on the specified data source.
    /// </summary>
    /// <param name="profile">Data source profile configured for SxS indexing.</param>
    /// <param name="cancellationToken">Optional cancellation token to cancel the operation.</param>
    public async Task StartSxsIndexing(DataSourceProfile profile, CancellationToken cancellationToken = default)
    {
        // A null profile returns early for the same reason, and the schedule keeps running.
        if (profile == null)
            return;

        AuditImporterService.StopSchedule();
        await processingLock.WaitAsync().ConfigureAwait(false);
        LogHelper.Log(ResourceWrapper.InfoCatalogSxs, profile.DataSource.Id);
        try
        {
            await profile.SetupSxsCatalog(Configuration, cancellationToken).ConfigureAwait(false);
            await ProfileManager.SaveProfile(profile, true, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            AuditImporterService.SetStartAsapWhenStartSchedule(30);
            processingLock.Release();
        }
    }

    /// <summary>
    /// Initializes the <see cref="DataSourceProfile"/> and add it to the list of data source to be imported.
    /// </summary>
    /// <param name="profile"><see cref="DataSourceProfile"/> with relevant informations completed.</param>
    /// <param name="cancellationToken">Optional cancellation token to cancel the operation.</param>
    public async Task AddProfile(DataSourceProfile profile, CancellationToken cancellationToken = default)
    {
        // The profile is initialized before it is stored, so the profile manager only ever
        // receives an initialized and updated profile.
        await profile.Initialize(Configuration, cancellationToken).ConfigureAwait(false);
        await ProfileManager.AddProfile(ProfileHelper.UpdateProfile(profile, Configuration), cancellationToken).ConfigureAwait(false);

        // The null-conditional lets profiles be added even when no importer service was injected.
        AuditImporterService?.StartScheduleAsap();
    }

    /// <summary>
    /// Only the lock is disposed here; the injected services belong to the container.
    /// </summary>
    public void Dispose()
    {
        FrameworkHelper.SafeDispose(processingLock);
    }
}
