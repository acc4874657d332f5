/*
 * Sets up the reporting web application and handles its request and error events. Start-up hides
 * the MVC version header, starts a periodic temp-file cleanup timer, and registers Web API,
 * routes, filters, bundles, tracking, counters and the report service endpoint. Each request must
 * use the exact casing of the application path, and outside cloud mode it gets an operation ID.
 * Unhandled errors are logged and rendered by running ErrorController directly with a hand-built
 * route, except that token failures on browser requests end the federated session.
 */
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Services;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.Routing;
using WebAuditReport.Controllers;
using WebAuditReport.Utilities;
using RouteData = System.Web.Routing.RouteData;

namespace WebAuditReport
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// The static field keeps the timer referenced, since an unreferenced
        /// System.Threading.Timer can be garbage collected and stop firing.
        /// </summary>
        internal static Timer CleanupFilesTimer = null;
        private const int CLEAN_TIMER_DUE = 60 * 1000;
        private const int CLEAN_FILE_PERIOD = 30 * 60 * 1000;

        internal static readonly string WebApiExecutionPath = "~/api";
        internal const string WebApiPrefix = "api";
        /// <summary>
        /// Matches paths such as ~/api/Report/GetList; only the start of the path is anchored.
        /// </summary>
        internal static readonly Regex GetReqExp = new Regex("^~/api/[^/]+/Get", RegexOptions.Compiled);
        

        protected void Application_Start(object sender, EventArgs e)
        {
            MvcHandler.DisableMvcResponseHeader = true;

            AuditResource.AppendAttributes = () => LogHelper.BuildAttributes("module_name", "Reporting Site");

            // CleanupFiles runs on a thread-pool thread after 60 * 1000 ms (one minute), then
            // every 30 * 60 * 1000 ms (thirty minutes).
            CleanupFilesTimer = new Timer(CleanupFiles, null, CLEAN_TIMER_DUE, CLEAN_FILE_PERIOD);
            GlobalConfiguration.Configure(WebApiConfig.Register);
            AreaRegistration.RegisterAllAreas();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            BundleConfig.RegisterBundles(BundleTable.Bundles);
            TrackingHelper.Initialize(Configuration.LfTrackingKey, Configuration.LfTrackingEnv);
            AuditPerfCounters.CreateInstance(Configuration.UsePrometheus, true);
            ManualInjection.Init(Configuration.ReportServiceEndpoint);
        }

        /// <summary>
        /// Make sure the request path in correct letter case.
        /// </summary>
        public void Application_BeginRequest(Object sender, EventArgs e)
        {
            var curPath = this.Request.Url.PathAndQuery;
            var appPath = this.Request.ApplicationPath;
            // Ordinal comparison makes this case-sensitive, so a request for /reports/x?y under
            // application path /Reports is redirected to /Reports/x?y, keeping the rest of the
            // path and the query unchanged.
            if (!curPath.StartsWith(appPath, StringComparison.Ordinal))
            {
                Response.StatusCode = 301;
                Response.Redirect($"{appPath}{curPath.Substring(appPath.Length)}");
                this.CompleteRequest();
                return;
            }

            // Generate operation ID
            if (!Configuration.IsCloud)
            {
                // The 32-digit hex GUID (format N) is stored in Context.Items for later code in
                // this request and echoed in the X-OperationID header.
                var operationId = Guid.NewGuid().ToString("N");
                Context.Items["OperationId"] = operationId;
                Response.AddHeader("X-OperationID", operationId);
            }
        }

        private static bool IsWebApiRequest(HttpContext context)
        {
            return context.Request.AppRelativeCurrentExecutionFilePath?.StartsWith(WebApiExecutionPath) ?? false;
        }

        private static void CleanupFiles(object o)
        {
            TempFileManager.Cleanup();
        }

        protected void Application_End(object sender, EventArgs e)
        {
            TrackingHelper.Cleanup();
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            var ex = Server.GetLastError()?.GetRealException();
            if (ex == null)
            {
                return;
            }
            // Token-validation failures, and out-of-range errors on the validFrom parameter, are
            // logged at warning level as session problems.
            if (ex is SecurityTokenException || (ex is ArgumentOutOfRangeException arge && string.Equals("validFrom", arge.ParamName, StringComparison.OrdinalIgnoreCase)))
            {
                LogHelper.WarnLevelLog(ex);
                // Only requests that accept HTML are signed out of WS-Federation and sent to
                // ~/Error/Session; others fall through to the normal error rendering below.
                if (Request.AcceptTypes?.Any(a => string.Equals(a, "application/xhtml+xml") || string.Equals(a, "text/html")) == true)
                {
                    FederatedAuthentication.WSFederationAuthenticationModule.SignOut("~/Error/Session");
                    Server.ClearError();
                    return;
                }
            }

            // Faults carrying an AuditResource are not logged here; every other exception is
            // wrapped as an unhandled-exception warning.
            if (!(ex is FaultException<AuditResource>))
            {
                LogHelper.WarnLevelLog(AuditResourceHelper.CreateException(ResourceWrapper.WarnExceptionUnhandled, ex, "web", ex.Message));
            }

            try
            {
                var contextBase = new HttpContextWrapper(HttpContext.Current);
                // Supplies the controller and action names for HandleErrorInfo; GetRequiredString
                // throws when either is missing, and the catch below handles that.
                var routeData = GetRouteData(contextBase);


                // Construct the error page to display the error
                var errorRoute = new RouteData();
                errorRoute.Values.Add("controller", "Error");
                // A 404 goes to NotFound without details; other HTTP exceptions keep their own
                // status code, and non-HTTP exceptions become 500.
                if (ex is HttpException httpEx)
                {
                    var httpCode = httpEx.GetHttpCode();
                    if (httpCode == 404)
                    {
                        errorRoute.Values.Add("action", "NotFound");
                    }
                    else
                    {
                        errorRoute.Values.Add("action", "Exception");
                        errorRoute.Values.Add("exception", new HandleErrorInfo(
                            ex, routeData.GetRequiredString("controller"), routeData.GetRequiredString("action")));
                        errorRoute.Values.Add("statusCode", httpCode);
                    }
                }
                else
                {
                    errorRoute.Values.Add("action", "Exception");
                    errorRoute.Values.Add("exception", new HandleErrorInfo(
                        ex, routeData.GetRequiredString("controller"), routeData.GetRequiredString("action")));
                    errorRoute.Values.Add("statusCode", 500);
                }
                Response.TrySkipIisCustomErrors = true;
                IController errorController = new ErrorController();
                // Executing the controller in place, instead of redirecting, keeps the original
                // URL in the browser.
                errorController.Execute(new RequestContext(contextBase, errorRoute));
                if (User?.Identity?.IsAuthenticated == true)
                {
                    // Response.End raises ThreadAbortException, which the catch filter below lets
                    // through.
                    Response.End();
                }
                Server.ClearError();
            }
            catch (Exception innerEx) when (!(innerEx is ThreadAbortException))
            {
                // If rendering the error page itself fails, that failure is logged and the client
                // is redirected to the plain ~/Error page.
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnErrorpageTransform, innerEx));
                Response.Redirect($"~/Error");
            }
        }

        private static RouteData GetRouteData(HttpContextWrapper context)
        {
            var routeData = RouteTable.Routes.GetRouteData(context);
            // Attribute-routed Web API requests match a wrapper whose MS_DirectRouteMatches value
            // holds the real matches; the first one supplies the controller and action names.
            if (routeData != null && routeData.Values.ContainsKey("MS_DirectRouteMatches"))
                routeData = (routeData.Values["MS_DirectRouteMatches"] as IEnumerable<RouteData>).First();
            return routeData;
        }
    }
}
