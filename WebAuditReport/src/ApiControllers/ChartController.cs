/*
 * Serves a POST endpoint that turns a chart definition and query from the request body into a
 * rendered chart by forwarding it to an analytics engine. Load checks the body, resolves the
 * schema and the data source profile, then enriches the chart JSON in place: common text field
 * ids, creator and timezone info, an optional retention floor on the filter, the catalog in
 * migrated mode, and a type conversion for deprecated catalogs. The enriched chart is posted with
 * size, direction and language to the engine's Svg endpoint through one shared HttpClient, and the
 * engine's response is passed back unchanged on success. Failures become JSON bodies with a
 * localized message and isError set.
 */
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.TrusteeService;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using WebAuditReport.ChartControl;
using WebAuditReport.Models;
using Resources;
using WebAuditReport.TimezoneConverter;
using WebAuditReport.Utilities;
using static WebAuditReport.Utilities.ManualInjection;
using AuditConfiguration = Obnevio.AuditAnalytics.AuditCommon.Settings.Configuration;

namespace WebAuditReport.ApiControllers
{
    /// <summary>
    /// Api Chart controller
    /// </summary>
    [RoutePrefix("api/Chart")]
    public sealed class ChartController : ReportBaseController
    {
        // Event type, to be compared with magic string 'eventName'.
        private const string eventType = "eventName";
        // DataType is tagField
        private const int tagFieldType = 5;
        // DataType is string
        private const int stringFieldType = 1;

        /// <summary>
        /// The main action for this controller class.  Returns an svg of a chart.
        /// </summary>
        /// <param name="data"> the chart data</param>
        /// <param name="width"> the users width</param>
        /// <param name="height"> the users height</param>
        /// <param name="trackId"> user tracking id</param>
        /// <param name="rtl"> preference for rtl</param>
        /// <param name="cancelToken"> cancellation token</param>
        /// <returns> a http response message</returns>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("")]
        public async Task<HttpResponseMessage> Load([FromBody] JObject data, double width, double height, string trackId, bool rtl, CancellationToken cancelToken)
        {
            // A request without a body is rejected with a 400 before any schema or profile lookup.
            if (data == null)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(new { message = "Missing request body", isError = true }), Encoding.UTF8, "application/json")
                };
            }
            // The language comes from the caller's culture and is sent in the engine request body
            // as language.
            var lang = Context.Request.GetUserCulture().GetLfLang();
            JObject chart = data["chart"] as JObject;
            var queryParams = data["query"].ToObject<QueryParams>();
            var auditSchema = GetSchema(queryParams);
            // migrated
            if (auditSchema.Schema.Id == "commonSchema" && queryParams.SchemaId == "lfs")
            {
                // A query that still asks for the lfs schema when the resolved schema is already
                // the common one ends the request with a thrown exception, not a response message.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugSchemaMigrationMigrated, queryParams.Repository), null);
            }
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Starting getting chart data...");
            // These report params supply the timezone settings, data timezone, repository and
            // selected events used further down.
            var param = new OverallReportParams(CustomerId, queryParams);

            if (chart == null)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(new { message = "Missing chat in request body", isError = true }), Encoding.UTF8, "application/json")
                };
            }
            // Add text fields that exist in all schema version in case they are deleted by user
            chart["alwaysExistTextFields"] = JToken.FromObject(auditSchema.Schema.EventProperties
                .Where(it => it.IsCommon && (it.Type == PropertyType.EnumString || it.Type == PropertyType.String || it.Type == PropertyType.TagField))
                .Select(it => it.Id).ToArray());
            // Reading Value runs the lazy factory on the first call only; null means the
            // configured engine URI could not be combined, and because Lazy keeps that null, every
            // later request gets the same 400.
            var endpoint = AESvgEndpoint.Value;
            if (endpoint == null)
            {
                return new HttpResponseMessage(HttpStatusCode.BadRequest)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(new { message = LocalizeStrings.STR_ERROR_CHART_INVALIDE_CERT, isError = true }), Encoding.UTF8, "application/json")
                };
            }

            var claims = User.GetClaimsReader();
            // The creator is always recorded as an on-premises repository user whose username and
            // name are the tracking id from the caller's claims, whatever the deployment mode.
            var createdBy = new ReportingTrusteeInfo()
            {
                TrusteeType = TrusteeType.RepositoryUser
            };
            createdBy.CustomerId = "OnPremises";
            createdBy.Type = 0;
            createdBy.Username = claims.TrackingId;
            createdBy.Name = claims.TrackingId;
            chart["createdBy"] = JToken.FromObject(createdBy);
            // The timezone ids of the client settings and of the stored data travel inside the
            // chart as userInfo.
            chart["userInfo"] = JToken.FromObject(new
            {
                ClientTimezone = TimeZoneHelper.GetTimeZone(param.TimezoneSettings).Id,
                DataTimeZone = param.DataTimeZoneInfo.Id,
            });
            var dataSource = chart["dataSource"];
            // The data source name is read before the cloud branch removes dataSource, because it
            // is still needed for the log attributes, the profile lookup and the X-DataSource
            // header.
            var dataSourceId = dataSource["dataSourceName"].ToString();
            if (AuditConfiguration.IsCloud)
            {
                chart.Remove("dataSource");
            }
            var rOptId = HttpExtensions.GetOperationId();
            // This operation's own id is a GUID in the N format, 32 hex digits without hyphens; it
            // and the root id go both into log attributes and into request headers.
            var optId = Guid.NewGuid().ToString("N");
            var logAttrs = GetLogAttributes(dataSourceId)
                .Append("root_operation_id", rOptId)
                .Append("operation_id", optId)
                .Append("action_id", trackId);
            var dataSourceObj = ADataSource.BuildDataSource(CustomerId, dataSourceId, AuditConfiguration.IsCloud);
            // The profile is looked up by the data source's full id; the request's cancel token is
            // not passed here, only to the engine call below.
            var profile = await ProfileManager.GetProfile(dataSourceObj.FullId, false, default(CancellationToken)).ConfigureAwait(false);
            // A missing profile ends the request with a thrown exception.
            if (profile == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAuditNotReadyForCurrentCustomer), null);
            }
            if (profile.Retention != null)
            {
                // Limitation is taken as seconds; the floor is then moved back to midnight on the
                // first day of its month, so a floor on the 17th becomes the 1st at 00:00:00,
                // formatted with a literal Z.
                var dateFloor = DateTime.UtcNow.AddSeconds(-(profile.Retention.Limitation));
                var dateLimit = new DateTime(dateFloor.Year, dateFloor.Month, 1).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
                // The current left branch of the filter query is wrapped in an and-node whose left
                // side is timestamp >= dateLimit; the anonymous object reads the old left before
                // the assignment replaces it, so the original condition survives as the right
                // side. The path filter.cqlFilter.query must exist in the chart.
                chart["filter"]["cqlFilter"]["query"]["left"] = JToken.FromObject(new
                {
                    left = new
                    {
                        key = auditSchema.Schema.KeyNames.Timestamp,
                        operatorInfo = new { value = ">=", type = 7 },
                        value = dateLimit,
                        type = 1
                    },
                    right = chart["filter"]["cqlFilter"]["query"]["left"],
                    operatorInfo = new { value = "and", type = 1 },
                    type = 2
                });
            }


            var catalog = new ReportingCatalogConfig(profile);
            var deprecatedCatalogSettings = AuditConfiguration.DeprecatedTemplateGeneralCatalog;

            // Only in migrated mode is the catalog built from the profile embedded in the chart.
            if (AuditConfiguration.Mode == Mode.Migrated)
            {
                chart["catalog"] = JToken.FromObject(catalog);
            }

            // For general catalog zero columns bug fixing.
            // Convert dimension & measure field type from tagField (5) to string (1).
            try
            {
                // Only catalog ids listed in the deprecated setting enter this block; all other
                // catalogs send their fields unchanged.
                if (Array.IndexOf(deprecatedCatalogSettings, catalog.Id) != -1)
                {
                    // Fields are gathered from x-axis dimensions and y-axis measures first and
                    // then edited; the tokens are children of chart, so the edits reach the
                    // request body.
                    List<JToken> fields = new List<JToken>();

                    if (chart["xAxisFields"] is JArray xAxisFields)
                    {
                        foreach (JToken axisField in xAxisFields)
                        {
                            var xAxisJFIV = axisField["dimension"]["field"];
                            if (xAxisJFIV != null) fields.Add(xAxisJFIV);
                        }
                    }
                    if (chart["yAxisFields"] is JArray yAxisFields)
                    {
                        foreach (JToken axisField in yAxisFields)
                        {
                            var yAxisJFIV = axisField["measure"]["field"];
                            if (yAxisJFIV != null) fields.Add(yAxisJFIV);
                        }
                    }

                    foreach (var field in fields)
                    {
                        // field.type = 5, both eventSource and eventName will be converted to dataType 1.
                        if (String.Equals(field["id"].Value<string>(), "eventSource") || String.Equals(field["id"].Value<string>(), eventType))
                        {
                            // Only tag field type 5 is changed to string type 1; any other type is
                            // kept.
                            if (field["type"].Value<int>() == tagFieldType)
                            {
                                field["type"] = stringFieldType;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing dimension or measure node, is logged and the
                // request goes on with whatever fields were already converted.
                LogHelper.Log(ResourceWrapper.DebugGeneralException, "Failed to convert field type for old customer, details: " + ex.Message);
            }

            // The stopwatch times only the engine call, since it stops as soon as SendAsync
            // returns.
            var stopWatch = Stopwatch.StartNew();
            var userId = claims.TrackingId;
            // Log chart request attributes
            LogHelper.Log(ResourceWrapper.InfoChartSendRequest, logAttrs);
            try
            {
                // The body carries the enriched chart plus size, direction and language; content
                // and request are disposed when the block ends, while the response is not, because
                // it is handed back to the caller.
                using (var content = HttpApiHelper.CreateHttpContent(new { chart, width, height, rtl, language = lang }))
                using (var request = new HttpRequestMessage(HttpMethod.Post, endpoint) { Content = content })
                {
                    request.Headers.Add("X-CustomerId", CustomerId);
                    request.Headers.Add("X-DataSource", dataSourceId);
                    request.Headers.Add("X-RootOperationId", rOptId);
                    request.Headers.Add("X-OperationId", optId);
                    request.Headers.Add("X-ActionId", trackId);
                    // The shared client's 10-minute timeout bounds this call, and the action's
                    // cancel token aborts it when signalled.
                    var response = await httpClient.SendAsync(request, cancelToken).ConfigureAwait(false);
                    stopWatch.Stop();
                    // Any non-success status from the engine is logged with the response and
                    // replaced by a generic 500, so the engine's own body does not reach the
                    // client.
                    if (!response.IsSuccessStatusCode)
                    {
                        LogHelper.Log(ResourceWrapper.ErrorGeneralMessage, logAttrs, response.ToString());
                        return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                        {
                            Content = new StringContent(JsonConvert.SerializeObject(new { message = LocalizeStrings.STR_ERROR_FAILED_CONNECT_CHART, isError = true }), Encoding.UTF8, "application/json")
                        };
                    }

                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, string.Format("Got chart svg in {0}s.", (object)stopWatch.Elapsed.TotalSeconds));
                    var trackingValues = TrackingHelper.TrackingService;
                    // Tracking is optional; without a tracking service the chart is still
                    // returned.
                    if (trackingValues != null)
                    {
                        TrackingHelper.TrackUserAction(trackingValues, "BuiltChart", userId, param.Repository, new Dictionary<string, object>
                        {
                            { "totalTime", stopWatch.ElapsedMilliseconds},
                            { "eventTypes", string.Join(",", param.SelectedEvents)},
                            { "fuzzyQuery", param.GetTrackableQuery()},
                            { "sortOption", param.GetTrackableSortOpt()}
                        });
                    }

                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "Finished getting chart data");
                    // The engine's response is returned as it is, so its status, headers and
                    // content pass straight through.
                    return response;
                }
            }
            catch (EndpointNotFoundException)
            {
                return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(new { message = LocalizeStrings.STR_ERROR_CHART_CONNECTION_FAILURE, isError = true }), Encoding.UTF8, "application/json")
                };
            }
            catch (TaskCanceledException)
            {
                // Both a signalled cancel token and the client timeout arrive here as
                // TaskCanceledException; either way a 500 with the connection message is returned.
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "User canceled a chart request.");
                return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(new { message = LocalizeStrings.STR_ERROR_CHART_CONNECTION_FAILURE, isError = true }), Encoding.UTF8, "application/json")
                };
            }
            catch (HttpRequestException ex)
            {
                // An AuthenticationException two levels down or a SocketException three levels
                // down is reported with the certificate message; any other request failure is
                // rethrown by the bare throw with its stack kept.
                if (ex.InnerException?.InnerException is AuthenticationException || ex.InnerException?.InnerException?.InnerException is System.Net.Sockets.SocketException)
                {
                    return new HttpResponseMessage(HttpStatusCode.InternalServerError)
                    {
                        Content = new StringContent(JsonConvert.SerializeObject(new { message = LocalizeStrings.STR_ERROR_CHART_INVALIDE_CERT, isError = true }), Encoding.UTF8, "application/json")
                    };
                }
                else
                {
                    throw;
                }
            }
        }

        #region Static members

        /// <summary>
        /// A single static client serves every request, so connections are reused across calls.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient() { Timeout = TimeSpan.FromMinutes(10) };
        // lazily access the endpoint
        private static readonly Lazy<Uri> AESvgEndpoint = new Lazy<Uri>(() =>
        {
            try
            {
                // The relative path is resolved against the configured base; by Uri rules, if the
                // base path does not end in a slash its last segment is replaced.
                return new Uri(AuditConfiguration.AnalyticsEngineUri, "api/LocalAuth/Svg");
            }
            catch (UriFormatException e)
            {
                // Only a format error is caught; it is logged, and the null returned below is
                // cached by Lazy, which Load turns into a 400.
                LogHelper.WarnLevelLog(e);
            }
            return null;
        });

        #endregion
    }
}
