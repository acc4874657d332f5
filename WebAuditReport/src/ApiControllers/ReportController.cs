/*
 * Serves report search and export over Web API and hands the work to
 * ManualInjection.ReportService. Search stores the caller's operation id in the static
 * SearchingRequests map, under a key made from the user name and track id. It sends the query only
 * while that entry still exists, and it removes the entry in a finally block. CancelLongOperation
 * removes the same entry and asks the backend to stop that operation, so a cancel that lands
 * before the send makes the search fail. Export starts an export tied to a Token parsed from the
 * operation id and returns the token text, which the status and cancel endpoints parse back.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using WebAuditReport.ExportReport;
using WebAuditReport.Models;
using WebAuditReport.Utilities;
using System.Runtime.Caching;
using System.Net.Http;
using System.Threading;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Web.Http;
using System.Diagnostics;
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.ReportService;
using static Obnevio.AuditAnalytics.Utility.Helper.FrameworkHelper;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace WebAuditReport.ApiControllers
{
    [RoutePrefix("api/Report")]
    public sealed class ReportController : ReportBaseController
    {
        /// <summary>
        /// Keys are per user and per track id: UserName "u1" and trackId "7" give "u1-7". Two users
        /// with the same track id do not collide, but one user reusing a track id shares a single
        /// entry.
        /// </summary>
        private string GetSearchRequestId(string trackId) => UserName + "-" + trackId;

        /// <summary>
        /// Record the operation id for each search request
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> SearchingRequests = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Returns an anonymous object with the rows, the column headers and the total. If display
        /// formatting throws, it returns an empty array instead. optSteps numbers the debug step
        /// logs 1.1, 1.2 and so on.
        /// </summary>
        [HttpPost]
        public async Task<object> Search([FromBody] QueryParams query, int page, int pageSize, string trackId, CancellationToken cancelToken)
        {
            string searchReqId = GetSearchRequestId(trackId);
            var optId = Request.GetOperationId();
            // With no operation id on the request, a new GUID is used, so the backend operation
            // and any later cancel always have an id to refer to.
            if (string.IsNullOrEmpty(optId))
            {
                optId = Guid.NewGuid().ToString();
            }

            // An existing entry is overwritten, so a second search with the same key replaces the
            // first one's operation id, and a cancel then reaches only the newest.
            SearchingRequests.AddOrUpdate(searchReqId, optId, (key, oldVal) =>
            {
                return optId;
            });

            var optSteps = 0;
            LogHelper.Log(ResourceWrapper.DebugSearchSteps, GetLogAttributes(query?.Repository).Append("at_track_id", trackId),
                $"1.{++optSteps}", "checking permissions");
            // The permission check runs before any query conversion or backend call.
            CheckPermission(query);

            var logAttrs = GetLogAttributes(query.Repository).Append("at_track_id", trackId);
            LogHelper.Log(ResourceWrapper.DebugSearchSteps, logAttrs, $"1.{++optSteps}", "converting AT query to SQL.");
            var param = new OverallReportParams(CustomerId, query);
            Stopwatch stopWatch = Stopwatch.StartNew();

            // The backend parameters carry optId; CancelLongOperation later passes that same id to
            // the backend to stop this search.
            RemotableOverallReportParams reportParam = param.getRemotableOverallReportParams(CustomerId, optId);
            if (query.SchemaId == "lfs")
            {
                // A copy of the repository is passed by ref, so GetSchema cannot change
                // query.Repository. For the "lfs" schema id, a repository that resolves to
                // "commonSchema" is rejected.
                var dataSource = query.Repository;
                if (GetSchema(ref dataSource).Schema.Id == "commonSchema")
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugSchemaMigrationMigrated, query.Repository), null);
                }
            }
            SearchResult dtReport;
            try
            {
                LogHelper.Log(ResourceWrapper.DebugSearchSteps, logAttrs,
                    $"1.{++optSteps}", "send search request to backend.");
                // If a cancel already removed the entry, the backend is never called and the
                // search fails with the failed-search message.
                if (SearchingRequests.TryGetValue(searchReqId, out var val))
                {
                    dtReport = await ManualInjection.ReportService.Search(reportParam, page, pageSize, cancelToken).ConfigureAwait(false);
                }
                else
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugLfftsFailedSearch), logAttrs);
                }
            }
            catch (FaultException<AuditResource> e) when (e.Detail.EventID == ResourceWrapper.WarnLfftsException.EventID)
            {
                // This backend fault is rethrown wrapped as a failed search.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugLfftsFailedSearch, e), logAttrs);
            }
            catch (FaultException<AuditResource> e) when (e.Detail.EventID == ResourceWrapper.DebugPubOperationTimeout.EventID)
            {
                // On a backend timeout, the backend operation is also cancelled and the original
                // fault propagates unchanged.
                CancelLongOperation(param.Repository, trackId);
                throw;
            }
            catch (Exception e) when (ExceptionHelper.IsCancelException(e))
            {
                // On cancellation, the backend operation is stopped and a failed-search error is
                // thrown. CancelLongOperation has already removed the map entry here, so the
                // finally removal finds nothing.
                stopWatch.Stop();
                CancelLongOperation(param.Repository, trackId);
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugLfftsFailedSearch), logAttrs);
            }
            finally
            {
                // The entry is removed on every outcome. A cancel arriving after this point finds
                // no entry and does nothing.
                SearchingRequests.TryRemove(searchReqId, out var val);
            }
            if (dtReport == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugLfftsFailedSearch), logAttrs);
            }

            // The elapsed time here covers query conversion and the backend search; the stopwatch
            // keeps running until the header is built.
            LogHelper.Log(ResourceWrapper.DebugPerformanceSearch, logAttrs, stopWatch.ElapsedMilliseconds.ToString());
            AuditPerfCounters.RecordSearchPerf(param.Repository, stopWatch.ElapsedMilliseconds);
            LogHelper.Log(ResourceWrapper.DebugSearchSteps, logAttrs, $"1.{++optSteps}", "apply displaying filters to search results.");
            try
            {
                param.ApplyDisplayFilters(dtReport);
            }
            catch (Exception e)
            {
                // The warning records which of dtReport, its Items and the DataFieldManager were
                // null, and the request returns an empty array instead of failing.
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnSearchResultFormat, e,
                    $"dtReport {(dtReport == null ? "is" : "is not")} null; dtReport.Items {(dtReport?.Items == null ? "is" : "is not")} null; OverallReportParams.DataFieldManager {(param?.DataFieldManager == null ? "is" : "is not")} null"),
                    logAttrs);
                return new string[] { };
            }

            LogHelper.Log(ResourceWrapper.DebugSearchSteps, logAttrs, $"1.{++optSteps}", "build table header.");

            // Each selected column becomes a header entry: FieldID becomes field, the display
            // type's name becomes fieldType, and constrainable becomes filterable.
            ListingColumn[] selectedCols = (from el in param.GetAllSelectedColumns()
                                            select new ListingColumn()
                                            {
                                                field = el.FieldID,
                                                fieldType = el.GetDisplayType().ToString(),
                                                showInDlg = el.showInDlg,
                                                filterable = el.constrainable
                                            }).ToArray();
            stopWatch.Stop();
            var ts = TrackingHelper.TrackingService;
            // Usage tracking happens only when a tracking service is configured.
            if (ts != null)
            {
                var eventName = "SearchedData";
                var userId = Identity.GetClaimsReader(User).TrackingId;
                var customerId = param.Repository;

                // filtersCount takes the PreFilters count when PreFilters is non-null, otherwise
                // the Filters count, otherwise 0. For example, null PreFilters and three Filters
                // give 3, while empty PreFilters give 0 even when Filters has entries.
                var fields = new Dictionary<string, object>
                    {
                        { "totalTime", stopWatch.ElapsedMilliseconds },
                        { "totalResults", dtReport?.Total },
                        { "eventTypes", string.Join(",", param.SelectedEvents) },
                        { "fuzzyQuery", param.GetTrackableQuery() },
                        { "sortOption", param.GetTrackableSortOpt() },
                        { "trackId", trackId },
                        { "filtersCount", param.PreFilters?.Count() ?? param.Filters?.Count() ?? 0 },
                        { "selectedColumnsCount", selectedCols.Count() }
                    };

                TrackingHelper.TrackUserAction(ts, eventName, userId, customerId, fields);
            }

            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "Finished getting grid data");
            return new
            {
                data = dtReport?.Items,
                header = selectedCols,
                total = dtReport?.Total ?? 0
            };
        }

        /// <summary>
        /// Acts only when an entry exists for this user and track id. It removes the entry and
        /// cancels the backend operation by the stored id. A WarnLfftsException fault is logged at
        /// debug level and swallowed; any other fault propagates.
        /// </summary>
        [HttpDelete]
        public void CancelLongOperation(string dataSource, string trackId)
        {
            var cancelReqId = GetSearchRequestId(trackId);
            if (SearchingRequests.TryRemove(cancelReqId, out var reqId))
            {
                LogHelper.Log(ResourceWrapper.InfoUserCancelReq, dataSource, reqId);
                try
                {
                    ManualInjection.ReportService.CancelLongOperation(CustomerId, dataSource, reqId);
                }
                catch (FaultException<AuditResource> e) when (e.Detail.EventID == ResourceWrapper.WarnLfftsException.EventID)
                {
                    LogHelper.DebugLevelLog(e);
                }
            }
        }

        [HttpPost]
        [Route("Export")]
        public string Export([FromBody] QueryParams query, ExportType type, string trackId)
        {
            // Permission is checked before a token is created or any export starts.
            CheckPermission(query);

            var userId = Identity.GetTrackingId(User);
            string optId = Request.GetOperationId();
            if (string.IsNullOrEmpty(optId))
            {
                optId = Guid.NewGuid().ToString();
            }

            // The token comes from the operation id; the cancel endpoint reads the id back with
            // GetOperationId to stop the backend work.
            Token token = Token.TryParse(optId);

            var exportReq = new ExportReportService(Identity.GetUserStorageId(User), CustomerId, token, query.ReportName);

            if (exportReq != null)
            {
                ExportEntryArgs args = new ExportEntryArgs()
                {
                    exportType = type,
                    userId = userId,
                    trackId = trackId,
                    customerId = CustomerId,
                    query = new OverallReportParams(CustomerId, query)
                };
                // The export is started without waiting for it to finish. The state is saved right
                // away, and the caller gets the token text to poll for status.
                exportReq.StartExportFunc(args).ConfigureAwait(false);
                exportReq.SaveState();
            }

            return token.ToString();
        }

        [HttpGet]
        [Route("Export")]
        public ExportStatus ExportStatus(string dataSource, string token)
        {
            // Returns null when the token has no export entry; otherwise it returns the newest
            // status.
            var entry = Token.Parse(token).GetExportEntry();
            if (entry == null)
            {
                return null;
            }
            return entry.GetNewestStatus();
        }

        [HttpDelete]
        [Route("Export")]
        public bool Export(string dataSource, string token)
        {
            // Returns the result of CancelExport. If Token.Parse throws, _token stays null, so the
            // finally block skips the backend cancel and the exception propagates.
            Token _token = null;
            try
            {
                _token = Token.Parse(token);
                return _token.CancelExport();
            }
            finally
            {
                if (_token != null)
                {
                    try
                    {
                        // The backend operation is cancelled by the token's operation id. A
                        // failure here is only logged as a warning and does not change the return
                        // value.
                        ManualInjection.ReportService.CancelLongOperation(CustomerId, dataSource, _token.GetOperationId().ToString());
                    }
                    catch (Exception e)
                    {
                        LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnExportCancel, e));
                    }
                }
            }
        }
    }
}
