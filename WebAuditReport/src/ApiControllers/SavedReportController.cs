/*
 * Serves the web API for saved audit reports: it lists, loads, shares, renames, deletes and saves
 * report templates, and it exports a report to a file under the configured export folder. Each
 * action first normalizes the data source through CheckPermission, then resolves it with
 * GetDataSource, then calls the report template service, which is created once per controller
 * instance for the requesting user. Report ids from the client are short forms, and
 * ConvertIdToBackEnd turns them into GUID strings before they reach the service. Name conflicts on
 * save or rename come back as "EXISTS" or "RESERVED" codes, not as faults. The two export flows
 * each return an id that their own status and cancel actions then take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.TrusteeService;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using WebAuditReport.ExportReport;
using WebAuditReport.Models;
using WebAuditReport.TimezoneConverter;
using WebAuditReport.Utilities;
using AuditConfiguration = Obnevio.AuditAnalytics.AuditCommon.Settings.Configuration;

namespace WebAuditReport.ApiControllers
{
    [RoutePrefix("api/SavedReport")]
    public class SavedReportController : ReportBaseController
    {
        /// <summary>
        /// Read from ManualInjection on every access; nothing is cached here.
        /// </summary>
        private ITrusteeService TrusteeInfoService => ManualInjection.TrusteeService;

        /// <summary>
        /// Backing field for ReportManager. It stays null until the first action that needs the
        /// service.
        /// </summary>
        private IReportTemplateService reportManager;

        /// <summary>
        /// Created lazily with the current UserInfo and then reused for the rest of this controller
        /// instance, so every call in one request goes to the same user-bound service.
        /// </summary>
        private IReportTemplateService ReportManager => reportManager ?? (reportManager = ManualInjection.GetReportTemplateService(UserInfo));

        [HttpGet]
        public async Task<ReportListItem[]> List(string dataSource, string timeZone = null, bool writable = false)
        {
            // CheckPermission takes the value by ref and may rewrite it, so it must run before
            // GetDataSource, which resolves the rewritten value.
            CheckPermission(ref dataSource);
            var ds = GetDataSource(dataSource);

            // A null timeZone is passed straight into the settings, and the conversion helper
            // decides what it means.
            TimezoneSettings timezoneSettings = new TimezoneSettings { Timezone = timeZone };
            // The writable flag goes through to the service unchanged. The Select below is lazy,
            // so the owner lookups run only when ToArray enumerates it at the return.
            var reports = (await ReportManager.GetReports(ds.FullId, writable).ConfigureAwait(false))
                .Select(report =>
                {
                    string reportShortId = report.ShortId;
                    string reportName = ReportNameHelper.GetDisplayName(report.Name);
                    // The stored time is UTC. It is converted to the caller's zone and then
                    // formatted with the current culture's default ToString.
                    string lastModifiedTime = TimeZoneHelper.ConvertDisplayFromUtc(timezoneSettings, report.LastModifiedTime).ToString();
                    // Only an explicit true marks the item public, so a missing flag reads as
                    // private.
                    bool isPublic = report.IsPublic == true;
                    string owner;
                    // Reserved report names show the localized SYSTEM owner and skip the trustee
                    // lookup entirely.
                    if (ReportNameHelper.IsReservedNames(report.Name, AuditConfiguration.IsCloud))
                    {
                        owner = Resources.LocalizeStrings.SYSTEM;
                    }
                    else if (string.IsNullOrEmpty(report.Owner))
                    {
                        owner = string.Empty;
                    }
                    else
                    {
                        try
                        {
                            // Runs one blocking lookup for each listed report that has an owner.
                            // Nothing is cached, so a list of 20 owned reports makes 20 calls.
                            var username = TrusteeInfoService.GetUser(CustomerId, report.Owner).ConfigureAwait(false).GetAwaiter().GetResult();
                            // If the user is not found, the owner is null rather than empty.
                            owner = username?.DisplayName;
                        }
                        catch (Exception ex)
                        {
                            // A failed lookup is logged as a warning and leaves the owner blank,
                            // so one bad owner does not fail the whole list.
                            LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnIdentityRetrieveUsername, ex, report.Owner, CustomerId));
                            owner = string.Empty;
                        }
                    }

                    return new ReportListItem(reportShortId, reportName, lastModifiedTime, isPublic, owner);
                });

            // The sort is by the item's Name, which is the display name built above, not the
            // stored name.
            return reports.OrderBy(r => r.Name).ToArray();
        }

        [HttpGet]
        public async Task<object> Get(bool isDraft = false, string reportId = null, string dataSource = null)
        {
            // The data source is optional here. When a report id is given, the report's own stored
            // data source is used further down.
            if (dataSource != null)
            {
                CheckPermission(ref dataSource);
            }

            OverallReportParams param;
            SchemaDetails schema;
            // The literal "draft" is handled like a missing id and takes the new-report branch.
            if (!string.IsNullOrEmpty(reportId) && reportId != "draft")
            {
                // The log attributes are built before the id conversion so that a conversion
                // failure is logged with the data source.
                var logAttrs = GetLogAttributes(dataSource);
                try
                {
                    reportId = ConvertIdToBackEnd(reportId);
                }
                catch (System.ServiceModel.FaultException<AuditResource> ex)
                when (ex.Detail.EventID == ResourceWrapper.WarnMalformedId.EventID)
                {
                    // A malformed id is reported as a lack of permission, so a client cannot tell
                    // a malformed id from one it may not see.
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForReport), logAttrs);
                }

                logAttrs.Append("report_id", reportId);

                var ds = GetDataSource(dataSource);
                // The id was converted to GUID form above. A missing report raises the same
                // no-permission error as a malformed id.
                var report = await ReportManager.LoadReport(ds.FullId, reportId, isDraft).ConfigureAwait(false);
                if (report == null) throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForReport), logAttrs);
                // The stored report's data source replaces the one in the request, and the schema
                // and readiness check use it. GetSchema may normalize the value again by ref.
                dataSource = report.Metadata.DataSource;
                schema = GetSchema(ref dataSource);
                CheckDataSourceReady(dataSource);
                param = new OverallReportParams(CustomerId, new QueryParams { Repository = dataSource, SchemaId = schema.Schema.Id })
                {
                    ReportName = report.Metadata.Name,
                };

                // Fill copies the saved content into the parameters. The id and name are set
                // afterwards, so the metadata values win over anything Fill wrote.
                report.Content.Fill(param);
                param.ReportId = report.Metadata.ShortId;
                param.ReportName = report.Metadata.Name;
            }
            else
            {
                // A new report has nothing to take a data source from, so one must be supplied and
                // a 400 is returned otherwise.
                if (string.IsNullOrEmpty(dataSource)) throw new HttpException(400, Resources.LocalizeStrings.ERROR_REQUIRE_REPOSITORY);
                CheckDataSourceReady(dataSource);
                schema = GetSchema(ref dataSource);
                param = new OverallReportParams(CustomerId, new QueryParams { Repository = dataSource, SchemaId = schema?.Schema.Id });
                // A new report starts with the schema's auto-selected columns synced into the
                // column display state.
                param.ColumnDisplayState.SyncDisplayColWithAvailable(param.Options.GetAutoSelectedColumns());
            }

            // Both branches apply the default date-range filter before the response is built.
            var dateRangeFilter = param.GetDefaultDateRangeFilter();
            param.ApplyDefaultFilters(dateRangeFilter, true);

            // The anonymous object is serialized as the response. SupportedAuditkeySpecialFields
            // maps the fixed client keys eventId, eventTime and eventType to this schema's index
            // field names. The event tree is sorted by name, and the descriptions use the current
            // thread culture.
            return new
            {
                Repository = param.Repository,
                ReportId = param.ReportId,
                Name = ReportNameHelper.GetDisplayName(param.ReportName),
                SchemaId = param.SchemaId,
                SelectedCriterionSets = param.GetAllFormattedConstraints(param.SelectedCriterionSets),
                PreSelectedCriterionSets = param.GetAllFormattedConstraints(param.PreSelectedCriterionSets),
                SelectedEvents = param.SelectedEvents,
                TimeZone = param.TimeZone,
                ChartParams = param.ChartParams,
                Global = param.GlobalObjectSearchOption,
                PrimarySortColumn = param.PrimarySortColumn,
                PrimarySortDir = param.PrimarySortDir,
                SecondarySortColumn = param.SecondarySortColumn,
                SecondarySortDir = param.SecondarySortDir,
                SelectedColumns = param.ColumnDisplayState,
                AutoSelectedColumns = schema.WholeEventSelection.GetAutoSelectedColumns(),
                SupportedAuditkeySpecialFields = new Dictionary<string,string>{ {"eventId", param.IndexKeyName}, {"eventTime", param.IndexTimestampName},{"eventType", param.IndexTypeName} } ,
                EventTree = schema.GetEventTree().OrderBy(eg => eg.Name).ToArray(),
                NoFilterColumns = schema.GetNoFilterColumns(),
                Description = schema.GetColumnDescription(Thread.CurrentThread.CurrentCulture),
                IsDraft = isDraft,
                EventSources = schema.GetEventSources(),
            };
        }

        [HttpPost]
        public async Task<string> Share(string dataSource, string reportId)
        {
            // Same order as elsewhere: normalize, then resolve, then convert the id inside the
            // service call.
            CheckPermission(ref dataSource);
            var ds = GetDataSource(dataSource);

            await ReportManager.ShareReport(ds.FullId, ConvertIdToBackEnd(reportId)).ConfigureAwait(false);
            // Null means success. Any failure arrives as an exception from the service.
            return null;
        }

        [HttpPost]
        public async Task<string> Rename(string dataSource, string reportId, string newName, bool force = false)
        {
            CheckPermission(ref dataSource);
            var ds = GetDataSource(dataSource);

            // A reserved name is rejected locally before the service is contacted and gives the
            // same "RESERVED" code the service fault would give.
            if (ReportNameHelper.IsReservedNames(newName, AuditConfiguration.IsCloud))
            {
                return @"RESERVED";
            }

            try
            {
                // On success the service's own string is returned. A malformed id throws a
                // WarnMalformedId fault here, which matches neither filter below and propagates.
                return await ReportManager.RenameReport(ds.FullId, ConvertIdToBackEnd(reportId), newName, force).ConfigureAwait(false);
            }
            catch (System.ServiceModel.FaultException<AuditResource> ex)
            when (ex.Detail.EventID == ResourceWrapper.WarnValidationReportNameExist.EventID)
            {
                // A name conflict becomes the "EXISTS" code, and force is passed to the service as
                // given.
                return @"EXISTS";
            }
            catch (System.ServiceModel.FaultException<AuditResource> ex)
            when (ex.Detail.EventID == ResourceWrapper.WarnValidationReportNameReserved.EventID)
            {
                return @"RESERVED";
            }
        }

        [HttpDelete]
        public async Task<bool> Delete(string dataSource, string reportId, bool shared)
        {
            CheckPermission(ref dataSource);
            var ds = GetDataSource(dataSource);

            // The service's boolean result is returned unchanged.
            return await ReportManager.DeleteReport(ds.FullId, ConvertIdToBackEnd(reportId)).ConfigureAwait(false);
        }

        [HttpPost]
        public async Task<object> Post([FromBody] QueryParams query, string reportName, bool shared, string dataSource, string reportId = null, bool force = false)
        {
            // The body's repository must equal the query argument exactly. The comparison uses the
            // raw value, before GetSchema normalizes it by ref.
            if (query.Repository != dataSource)
                throw new HttpException(400, Resources.LocalizeStrings.ERROR_REQUIRE_REPOSITORY);

            // The schema is resolved here so the version below can be compared with the query's
            // SchemaId.
            var schemaDetails = GetSchema(ref dataSource);
            var ds = GetDataSource(dataSource);

            // A reserved name is answered with an error object, not an exception.
            if (ReportNameHelper.IsReservedNames(reportName, AuditConfiguration.IsCloud))
            {
                return new { Error = "RESERVED" };
            }

            var param = new OverallReportParams(CustomerId, query);

            var report = new SavedReport { SchemaId = query.SchemaId };
            // The version records whether the query used the data source's current schema. For
            // example, SchemaId "lfs" with a current schema "lfs" gives 2, a different non-"lfs"
            // id that matches gives 3, and any mismatch gives -1, which later adds the migration
            // warning.
            if (query.SchemaId == "lfs")
            {
                report.Version = schemaDetails.Schema.Id == query.SchemaId ? 2 : -1;
            }
            else
            {
                report.Version = schemaDetails.Schema.Id == query.SchemaId ? 3 : -1;
            }

            // Copies the query-derived parameters into the saved content. This must run after the
            // version is set so the content is complete before it is wrapped.
            report.FromOverallReportParams(param);
            ReportTemplate template = new ReportTemplate
            {
                Metadata = new ReportMetadata()
                {
                    Id = string.IsNullOrEmpty(reportId) ? null : ConvertIdToBackEnd(reportId),
                    DataSource = ds.Id,
                    Name = reportName,
                    Owner = UserId,
                    IsPublic = shared,
                    Writable = true
                },
                Content = report
            };

            try
            {
                // Returns the stored report's short id, plus a localized warning when the version
                // is -1.
                var reportMetadata = await ReportManager.SaveReport(ds.FullId, template, force).ConfigureAwait(false);
                return new
                {
                    reportId = reportMetadata.ShortId,
                    warning = report.Version == -1 ?
                    string.Format(Resources.LocalizeStrings.STR_WARN_SCHEMA_MIGRATION_MIGRATED, dataSource)
                    :
                    null
                };
            }
            catch (System.ServiceModel.FaultException<AuditResource> ex)
            {
                // Only the two name faults become error codes. Any other fault is rethrown with
                // its stack preserved.
                if (ex.Detail.EventID == ResourceWrapper.WarnValidationReportNameExist.EventID)
                {
                    return new { Error = "EXISTS" };
                }
                else if (ex.Detail.EventID == ResourceWrapper.WarnValidationReportNameReserved.EventID)
                {
                    return new { Error = "RESERVED" };
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// This route has no data source in the path, so dataSourceId binds from the query string.
        /// All work is delegated to Export.
        /// </summary>
        [HttpPost]
        [Route("{reportId}/export")]
        public Task<IHttpActionResult> ExportWithDsIdUnsafeChar(string dataSourceId, string reportId, string destFile, string tz = null, [FromUri]string[] additionalSources = null, int? timeout = 36000000)
        {
            return Export(dataSourceId, reportId, destFile, tz, additionalSources, timeout);
        }

        [HttpPost]
        [Route("{dataSourceId}/{reportId}/export")]
        public async Task<IHttpActionResult> Export(string dataSourceId, string reportId, string destFile, string tz = null, [FromUri]string[] additionalSources = null, int? timeout = 36000000)
        {
            // Writing files on the server is refused with 405 in cloud mode, before any other
            // check.
            if (AuditConfiguration.IsCloud)
                throw new HttpException(405, "Method not allowed in current environment");

            CheckPermission(ref dataSourceId);

            // The id is converted before destFile is checked, so a malformed id fails before a
            // missing file name does.
            reportId = ConvertIdToBackEnd(reportId);

            if (string.IsNullOrEmpty(destFile))
            {
                return BadRequest(string.Format(Resources.LocalizeStrings.STR_ERROR_REQUIRED, nameof(destFile)));
            }
            // Several data sources can only be written to CSV. The extension checks are
            // case-sensitive, so "a.CSV" fails here.
            if (additionalSources?.Length > 0 && !destFile.EndsWith(".csv"))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportTypeMultipleSources, destFile));
            }
            if (!destFile.EndsWith(".csv") && !destFile.EndsWith(".xlsx") && !destFile.EndsWith(".xls"))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportType, destFile));
            }

            string exportPath;
            // A rooted path is only normalized. A relative one is placed under the export folder.
            // Both must then pass the prefix check below.
            if (System.IO.Path.IsPathRooted(destFile))
            {
                exportPath = System.IO.Path.GetFullPath(destFile);
            }
            else
            {
                exportPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(AuditConfiguration.ExportFolder, destFile));
            }

            // The FileInfo's Directory is used below to create any missing folders under the
            // export folder.
            System.IO.FileInfo file = new System.IO.FileInfo(exportPath);
            // GetFullPath has already collapsed "." and ".." segments. A name like "..\x.csv"
            // therefore resolves above the folder and is rejected here, as is a sibling folder
            // whose name only begins with the export folder's.
            if (!exportPath.StartsWith(AuditConfiguration.ExportFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportPath, destFile, AuditConfiguration.ExportFolder));
            }
            try
            {
                // Creates any missing subfolders. A failure is rethrown as a path validation error
                // that wraps the cause.
                if (!file.Directory.Exists)
                {
                    file.Directory.Create();
                }
            }
            catch (Exception e)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportPath, e, destFile, AuditConfiguration.ExportFolder));
            }

            var ds = GetDataSource(dataSourceId);
            // The report is loaded through the requested data source. The data source is then
            // resolved again from the report's own metadata, and that one, plus each additional
            // source, must be ready.
            var report = await ReportManager.LoadReport(ds.FullId, reportId).ConfigureAwait(false);
            if (report == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForReport));
            }

            ds = GetDataSource(report.Metadata.DataSource);
            CheckDataSourceReady(ds.Id);
            if (additionalSources?.Length > 0)
            {
                foreach (var src in additionalSources)
                {
                    CheckDataSourceReady(src);
                }
            }

            // The repository is the requested, normalized dataSourceId, not the report's stored
            // data source.
            var param = new OverallReportParams(CustomerId, new QueryParams { Repository = dataSourceId, SchemaId = report.Content.SchemaId })
            {
                ReportName = report.Metadata.Name,
            };
            report.Content.Fill(param);
            param.ReportId = report.Metadata.ShortId;
            param.ReportName = report.Metadata.Name;

            // A non-empty tz overrides the time zone that Fill copied from the saved report.
            if (!string.IsNullOrEmpty(tz))
            {
                param.TimeZone = tz;
            }

            var dateRangeFilter = param.GetDefaultDateRangeFilter();
            param.ApplyDefaultFilters(dateRangeFilter, true);

            // operationId is a fresh tracking id for logs. The client's operation id, or a new
            // GUID when the request has none, is the one the returned token is built from.
            var operationId = Guid.NewGuid().ToString();
            var userId = Identity.GetTrackingId(User);
            string clientOptionId = Request.GetOperationId();
            if (string.IsNullOrEmpty(clientOptionId))
            {
                clientOptionId = Guid.NewGuid().ToString();
            }

            LogHelper.Log(ResourceWrapper.InfoReportExportToFile, LogHelper.BuildAttributes("at_track_id", operationId).Append("user_id", userId).Append("operation_id", clientOptionId), reportId, exportPath, dataSourceId);

            // A null column list also fails, since null?.Length > 0 is false.
            if (!(param.SelectedColumns?.Length > 0))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportColumnsCount));
            }

            Token token = Token.TryParse(clientOptionId);
            ExportReportService export = new ExportReportService(Identity.GetUserStorageId(User), CustomerId, token, report.Metadata.Name);
            // ".csv" selects CSV. Both ".xlsx" and ".xls" fall through to EXCEL.
            ExportType type = ExportType.EXCEL;
            if (exportPath.EndsWith(".csv"))
            {
                type = ExportType.CSV;
            }
            ExportEntryArgs args = new ExportEntryArgs
            {
                exportType = type,
                userId = userId,
                trackId = operationId,
                customerId = CustomerId,
                query = param,
                destFile = exportPath,
                additionalSources = additionalSources,
                timeout = timeout
            };
            // The returned task is not awaited, so the action returns the token without waiting
            // for the export. The state is saved right after the start call.
            export.StartExportFunc(args).ConfigureAwait(false);
            export.SaveState();

            return Ok(token.ToString());
        }

        [HttpGet]
        [Route("export/{token}/status")]
        public ExportStatus ExportStatus(string token)
        {
            // Looks up the export entry through the token and reports its newest status.
            return Token.Parse(token).GetExportEntry().GetNewestStatus();
        }

        [HttpDelete]
        [Route("export/{token}/cancel")]
        public void ExportCancel(string token)
        {
            Token tokenObj = null;
            try
            {
                // If Parse throws, tokenObj stays null and the finally block skips the service
                // cancel.
                tokenObj = Token.Parse(token);
                tokenObj.CancelExport();
            }
            finally
            {
                // The finally block still attempts the long-operation cancel when CancelExport
                // throws. That exception then propagates after the block.
                if (tokenObj != null)
                {
                    try
                    {
                        ManualInjection.ReportService.CancelLongOperation(CustomerId, null, tokenObj.GetOperationId().ToString());
                    }
                    catch (Exception e)
                    {
                        // A failure of the second cancel is logged, not thrown, so it never hides
                        // the outcome of CancelExport.
                        LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnExportCancel, e));
                    }
                }
            }
        }

        [HttpPost]
        [Route("{reportId}/raw")]
        public async Task<IHttpActionResult> ExportRawWithDsIdUnsafeChar(string dataSourceId, string reportId, string destFile, [FromUri]string[] additionalSources = null, int? timeout = 36000000)
        {
            // Route variant with dataSourceId taken from the query string. It awaits and returns
            // Raw's result.
            return await Raw(dataSourceId, reportId, destFile, additionalSources, timeout);
        }

        [HttpPost]
        [Route("{dataSourceId}/{reportId}/raw")]
        public async Task<IHttpActionResult> Raw(string dataSourceId, string reportId, string destFile, [FromUri]string[] additionalSources = null, int? timeout = 36000000)
        {
            if (AuditConfiguration.IsCloud)
                throw new HttpException(405, "Method not allowed in current environment");

            CheckPermission(ref dataSourceId);

            reportId = ConvertIdToBackEnd(reportId);

            if (string.IsNullOrEmpty(destFile))
            {
                return BadRequest(string.Format(Resources.LocalizeStrings.STR_ERROR_REQUIRED, nameof(destFile)));
            }
            // A raw export is CSV only, and a wrong extension gives a 400 here rather than a
            // logged fault.
            if (!destFile.EndsWith(".csv"))
            {
                return BadRequest(string.Format(Resources.LocalizeStrings.STR_ERROR_RAW_EXPORT_TYPE, nameof(destFile)));
            }

            string exportPath;
            if (System.IO.Path.IsPathRooted(destFile))
            {
                exportPath = System.IO.Path.GetFullPath(destFile);
            }
            else
            {
                // Relative names go under a "Raw" subfolder, while the prefix check below only
                // requires the export folder itself.
                exportPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(AuditConfiguration.ExportFolder, "Raw", destFile));
            }

            try
            {
                System.IO.FileInfo file = new System.IO.FileInfo(exportPath);
                // The check sits inside the try, so its own rejection is caught below and thrown
                // again as the same path error, wrapping the first.
                if (!exportPath.StartsWith(AuditConfiguration.ExportFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar))
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportPath, destFile, AuditConfiguration.ExportFolder));
                }
                if (!file.Directory.Exists)
                {
                    file.Directory.Create();
                }
            }
            catch (Exception e)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportPath, e, destFile, AuditConfiguration.ExportFolder));
            }

            var ds = GetDataSource(dataSourceId);
            var report = await ReportManager.LoadReport(ds.FullId, reportId).ConfigureAwait(false);
            if (report == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForReport));
            }

            ds = GetDataSource(report.Metadata.DataSource);
            CheckDataSourceReady(ds.Id);

            // The set removes duplicates using the default case-sensitive comparer. For example,
            // report source "A" with additional ["A","B","B"] gives {"A","B"}, and only "B" is
            // readiness-checked in the loop.
            var dataSources = new HashSet<string> { ds.Id };
            if (additionalSources?.Length > 0)
            {
                foreach (var src in additionalSources)
                {
                    if (dataSources.Add(src))
                    {
                        CheckDataSourceReady(src);
                    }
                }
            }

            var param = new OverallReportParams(CustomerId, new QueryParams { Repository = dataSourceId, SchemaId = report.Content.SchemaId })
            {
                ReportName = report.Metadata.Name,
            };
            report.Content.Fill(param);
            param.ReportId = report.Metadata.ShortId;
            param.ReportName = report.Metadata.Name;

            var dateRangeFilter = param.GetDefaultDateRangeFilter();
            param.ApplyDefaultFilters(dateRangeFilter, true);

            var operationId = Guid.NewGuid().ToString();
            var userId = Identity.GetTrackingId(User);
            string clientOptionId = Request.GetOperationId();
            if (string.IsNullOrEmpty(clientOptionId))
            {
                clientOptionId = Guid.NewGuid().ToString();
            }

            LogHelper.Log(ResourceWrapper.InfoReportExportToFile, LogHelper.BuildAttributes("at_track_id", operationId).Append("user_id", userId).Append("operation_id", clientOptionId), reportId, exportPath, dataSourceId);

            if (!(param.SelectedColumns?.Length > 0))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugValidationExportColumnsCount));
            }

            // Each selected column is matched first against the standard fields and then against
            // the customized fields of the selected events. An unmatched column becomes null.
            var allCustomized = param.Options.GetAllCustomizedFields(param.SelectedEvents).ToArray();
            var fields = param.SelectedColumns.Select(it => Array.Find(param.DataFieldManager.Fields, itt => itt.FieldID == it) ?? Array.Find(allCustomized, itt => itt.FieldID == it))
                .ToArray();
            var exporter = new DataExporter(param.Schema, param.SelectedEvents, fields.ToArray());
            // Column headers are the exporter's display names, in the order the columns were
            // selected.
            var columns = param.SelectedColumns.Select(col => exporter.GetColumnDisplayName(col)).ToArray();

            // The remotable parameters carry the data source's customer id and the client
            // operation id. The export service call is awaited before that id is returned.
            var overallParam = param.getRemotableOverallReportParams(ds.CustomerId, clientOptionId);
            overallParam.Timeout = timeout;
            await ManualInjection.ExportService.Raw(overallParam, dataSources.ToArray(), columns, exportPath).ConfigureAwait(false);
            return Ok(clientOptionId);
        }

        [HttpGet]
        [Route("raw/{trackId}/status")]
        public async Task<IHttpActionResult> GetRawExportStatus(string trackId)
        {
            // Only ids that parse as GUIDs reach the export service. Anything else gets a 400.
            if (Guid.TryParse(trackId, out Guid trackIdGuid))
            {
                var status = await ManualInjection.ExportService.Status(trackIdGuid).ConfigureAwait(false);
                return Ok(status);
            }
            return BadRequest(string.Format(Resources.LocalizeStrings.STR_ERROR_BAD_PARAMETER, nameof(trackId)));
        }

        [HttpDelete]
        [Route("raw/{trackId}/cancel")]
        public async Task<IHttpActionResult> CancelRawExport(string trackId)
        {
            // Same GUID rule as the status action. Cancel returns 200 once the service call
            // completes.
            if (!Guid.TryParse(trackId, out Guid trackIdGuid))
            {
                return BadRequest(string.Format(Resources.LocalizeStrings.STR_ERROR_BAD_PARAMETER, nameof(trackId)));
            }
            await ManualInjection.ExportService.Cancel(trackIdGuid).ConfigureAwait(false);
            return Ok();
        }

        string ConvertIdToBackEnd(string reportId)
        {
            try
            {
                // The result is the GUID in its default hyphenated string form.
                Guid guid = ShortGuidHelper.ToGuid(reportId);
                return guid.ToString();
            }
            catch (InvalidCastException)
            {
                // Only InvalidCastException is mapped to WarnMalformedId, and Get relies on that
                // event id to answer with no permission. Other exception types propagate
                // unchanged.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnMalformedId, reportId));
            }
        }
    }
}
