/*
 * Serves data source administration: a validation probe that reports registration, validity,
 * existence and access flags, plus per-source reindex, pause, resume and pause-status calls. The
 * stateful calls share one pattern: build or take the full data source id and load its profile
 * through IProfileManager. They return 400 if no profile exists, delegate the change to
 * DataSourceManagement and save the profile it returns. Exceptions from the validation probe are
 * caught, logged as warnings and reported in the result's Message rather than failing the request.
 */
using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.HttpClient;
using Microsoft.AspNetCore.Mvc;
using Obnevio.RepositoryAccess;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Models = Obnevio.AuditAnalytics.ImportService.Models;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/import-service/[controller]")]
    [ApiController]
    public class DataSourceController : ControllerBase
    {
        private IProfileManager ProfileManager { get; }
        private DataSourceManagement DataSourceManagement { get; }

        public DataSourceController(IServiceProvider services, IProfileManager profileManager)
        {
            ProfileManager = profileManager;
            // DataSourceManagement is resolved from the container at construction, so
            // GetRequiredService throws and the controller cannot be built if it is not
            // registered.
            DataSourceManagement = services.GetRequiredService<DataSourceManagement>();
        }

        [HttpPost("validate")]
        public async Task<ActionResult<Models.DataSourceValidationResult>> ValidateDataSource(RepositorySource dataSource, bool checkCredential = false, CancellationToken cancellationToken = default)
        {
            // Registration is judged only by whether a stored profile exists for the source's
            // FullId; it does not influence the checks that follow.
            var profile = await ProfileManager.GetProfile(dataSource.FullId, false, cancellationToken).ConfigureAwait(false);
            var result = new Models.DataSourceValidationResult();
            if (profile != null)
            {
                result.IsReigstered = true;
            }
            // With no server name the source is reported valid, existing and accessible without
            // contacting any repository, and checkCredential is ignored.
            if (string.IsNullOrEmpty(dataSource.ServerName))
            {
                result.IsAccessable = true;
                result.IsExist = true;
                result.IsValid = true;
                return Ok(result);
            }

            // checkCredential picks the probe: Validate sets IsAccessable and assumes existence,
            // while the else branch only asks IsExist.
            if (checkCredential)
            {
                try
                {
                    result.IsAccessable = RepositoryValidator.Validate(dataSource);
                    result.IsValid = true;
                    result.IsExist = true;
                }
                catch (AccessDeniedException ex)
                {
                    // Access denied still shows the repository answered, so the source counts as
                    // valid and existing, IsAccessable stays unset and the message is kept.
                    LogHelper.WarnLevelLog(ex);
                    result.Message = ex.Message;
                    result.IsValid = true;
                    result.IsExist = true;
                }
                catch (ObnevioRepositoryException ex)
                {
                    LogHelper.WarnLevelLog(ex);
                    result.IsValid = true;
                    // For these listed error codes the source is valid but not marked as existing;
                    // any other repository error code marks it as existing. The message is
                    // reported either way.
                    if (ex.ErrorCode == 9046
                        || ex.ErrorCode == 9018
                        || ex.ErrorCode == 9025
                        || ex.ErrorCode == 9109)
                    {
                        result.Message = ex.Message;
                    }
                    else
                    {
                        result.IsExist = true;
                        result.Message = ex.Message;
                    }
                }
                catch (HttpException ex) when (ex.InnerException is Win32Exception winex && winex.NativeErrorCode == 12175)
                {
                    // Reached only when the HttpException wraps a Win32Exception with this native
                    // code; it is reported with the localized invalid-SSL warning naming the
                    // server. An HttpException with any other native code falls through to the
                    // general catch.
                    var log = LogHelper.Log(I18n.Properties.ResourceWrapper.WarnValidationInvalidSsl, dataSource.ServerName);
                    result.Message = log.LocalizedFullMessage;
                }
                catch (HttpException ex) when (ex.InnerException is Win32Exception winex && winex.NativeErrorCode == 12007)
                {
                    // Same pattern as above, reported with the localized invalid-server warning.
                    var log = LogHelper.Log(I18n.Properties.ResourceWrapper.WarnValidationInvalidServer, dataSource.ServerName);
                    result.Message = log.LocalizedFullMessage;
                }
                catch (Exception ex)
                {
                    // Any other failure leaves IsValid, IsExist and IsAccessable unset and returns
                    // the exception text.
                    LogHelper.WarnLevelLog(ex);
                    result.Message = ex.Message;
                }
            }
            else
            {
                try
                {
                    // Existence only; IsAccessable is never set on this branch.
                    result.IsExist = RepositoryValidator.IsExist(dataSource);
                    result.IsValid = true;
                }
                catch (NoConnectionException ex)
                {
                    // A missing connection leaves IsValid and IsExist unset, unlike a repository
                    // error, which still marks the source valid.
                    LogHelper.WarnLevelLog(ex);
                    result.Message = ex.Message;
                }
                catch (ObnevioRepositoryException ex)
                {
                    LogHelper.WarnLevelLog(ex);
                    // Handled the same way as the repository error in the credential branch.
                    result.IsValid = true;
                    if (ex.ErrorCode == 9046
                        || ex.ErrorCode == 9018
                        || ex.ErrorCode == 9025
                        || ex.ErrorCode == 9109)
                    {
                        result.Message = ex.Message;
                    }
                    else
                    {
                        result.IsExist = true;
                        result.Message = ex.Message;
                    }
                }
                catch (HttpException ex) when (ex.InnerException is Win32Exception winex && winex.NativeErrorCode == 12175)
                {
                    var log = LogHelper.Log(I18n.Properties.ResourceWrapper.WarnValidationInvalidSsl, dataSource.ServerName);
                    result.Message = log.LocalizedFullMessage;
                }
                catch (HttpException ex) when (ex.InnerException is Win32Exception winex && winex.NativeErrorCode == 12007)
                {
                    var log = LogHelper.Log(I18n.Properties.ResourceWrapper.WarnValidationInvalidServer, dataSource.ServerName);
                    result.Message = log.LocalizedFullMessage;
                }
                catch (Exception ex)
                {
                    // Unexpected failures are logged as warnings and returned in Message with a
                    // 200 response, not raised.
                    LogHelper.WarnLevelLog(ex);
                    result.Message = ex.Message;
                }
            }

            // Every handled outcome returns 200, so callers must read the flags and Message to
            // tell the results apart.
            return Ok(result);
        }

        [HttpPost("{customerId}/{dataSource}/reindex")]
        public async Task<ActionResult> ReIndex(string customerId, string dataSource, string schemaId = "", bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            // The route parts are combined with the configured CloudMode into the FullId used to
            // look up the profile.
            var dataSourceId = RepositorySource.BuildDataSource(customerId, dataSource, Models.Configuration.Instance.CloudMode).FullId;
            LogHelper.Log(I18n.Properties.ResourceWrapper.InfoRequestReindex, dataSourceId);
            var profile = await ProfileManager.GetProfile(dataSourceId, false, cancellationToken).ConfigureAwait(false);
            // Unknown sources get 400 before any state is changed.
            if (profile == null)
            {
                return BadRequest(new { Message = $"{dataSourceId} is not initialized yet." });
            }

            try
            {
                // ReIndex returns the updated profile, which is saved with true as the second
                // argument. A cancellation raised by either call lands in the
                // OperationCanceledException handler and returns 200.
                profile = await DataSourceManagement.ReIndex(profile, schemaId, stopSchedule, cancellationToken).ConfigureAwait(false);
                await ProfileManager.SaveProfile(profile, true, cancellationToken).ConfigureAwait(false);
                return Ok(new { Message = $"Audit Catalog for {dataSourceId} has been cleared" });
            }
            catch (FaultException<AuditResource> ex) when (I18n.Properties.ResourceWrapper.WarnDatasourceIsProcessing.EventID == ex.Detail.EventID)
            {
                // Only a fault whose EventID equals that of the processing warning maps to 500
                // with the stopSchedule hint; other faults are not caught here.
                return StatusCode(500, new { Message = $"{dataSourceId} is on processing now. Please wait for a while or use '?stopSchedule=true' API" });
            }
            catch (OperationCanceledException)
            {
                return Ok(new { Message = "Operation cancelled" });
            }
        }

        [HttpPost("{customerId}/{dataSource}/pause")]
        public async Task<ActionResult> Pause(string customerId, string dataSource, bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            var dataSourceId = RepositorySource.BuildDataSource(customerId, dataSource, Models.Configuration.Instance.CloudMode).FullId;
            var profile = await ProfileManager.GetProfile(dataSourceId, false, cancellationToken).ConfigureAwait(false);
            if (profile == null)
            {
                return BadRequest(new { Message = $"{dataSourceId} is not initialized yet." });
            }

            // An already paused profile returns 200 without calling DataSourceManagement.
            if (profile.IsPaused)
            {
                return Ok(new { Message = $"{dataSourceId} is already paused." });
            }

            try
            {
                profile = await DataSourceManagement.Pause(profile, stopSchedule, cancellationToken).ConfigureAwait(false);
            }
            catch (FaultException<AuditResource> ex) when (I18n.Properties.ResourceWrapper.WarnDatasourceIsProcessing.EventID == ex.Detail.EventID)
            {
                return StatusCode(500, new { Message = $"{dataSourceId} is on processing now. Please wait for a while or use '?stopSchedule=true' API" });
            }

            // Cancellation is checked after Pause returns, so a cancelled request skips
            // SaveProfile and the returned profile is not stored.
            if (cancellationToken.IsCancellationRequested)
            {
                return Ok(new { Message = "Operation cancelled" });
            }

            // Saved with false as the second argument, unlike ReIndex.
            await ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
            return Ok(new { Message = $"Processing for {dataSourceId} has been paused" });
        }

        [HttpPost("{customerId}/{dataSource}/resume")]
        public async Task<ActionResult> Resume(string customerId, string dataSource, bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            var dataSourceId = RepositorySource.BuildDataSource(customerId, dataSource, Models.Configuration.Instance.CloudMode).FullId;
            var profile = await ProfileManager.GetProfile(dataSourceId, false, cancellationToken).ConfigureAwait(false);
            if (profile == null)
            {
                return BadRequest(new { Message = $"{dataSourceId} is not initialized yet." });
            }

            if (!profile.IsPaused)
            {
                return Ok(new { Message = $"{dataSourceId} was not paused." });
            }

            // Unlike Pause, no processing fault is caught here, so such a fault is not turned into
            // the 500 message.
            profile = await DataSourceManagement.Resume(profile, stopSchedule, cancellationToken).ConfigureAwait(false);
            if (cancellationToken.IsCancellationRequested)
            {
                return Ok(new { Message = "Operation cancelled" });
            }

            await ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
            return Ok(new { Message = $"Processing for {dataSourceId} has been resumed" });
        }

        [HttpGet("{dataSourceId}/ispaused")]
        public async Task<ActionResult> IsPause(string dataSourceId, CancellationToken cancellationToken = default)
        {
            // Takes the full data source id from the route directly rather than building it from
            // customer and source names.
            var profile = await ProfileManager.GetProfile(dataSourceId, false, cancellationToken).ConfigureAwait(false);
            if (profile == null)
            {
                return BadRequest(new { Message = $"{dataSourceId} is not initialized yet." });
            }

            return Ok(new { Message = $"{dataSourceId} is " + (profile.IsPaused ? "paused" : "not paused"), IsPause = profile.IsPaused });
        }
    }
}
