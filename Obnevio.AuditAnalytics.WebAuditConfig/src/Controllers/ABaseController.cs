using System;
using System.Configuration;
using System.Net.Http;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;
using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Controllers
{
    /// <summary>
    /// A base class for MVC controllers.
    /// </summary>
    public abstract class ABaseController : Controller
    {
        /// <summary>
        /// This has to be lazy, since during System.Web pre-application
        /// stage HttpContext.Current is null.
        /// http://stackoverflow.com/questions/32818790/mvc-5-master-page-returns-null-exception-if-content-in-a-nested-view-uses-auth
        /// </summary>
        protected HttpContext Context
        {
            get { return System.Web.HttpContext.Current; }
        }

        /// <summary>
        /// The base URL of the worker web API, can be used on the client side to access API.
        /// </summary>
        public static string ApiBase
        {
            get { return apiBase.Value; }
        }

        /// <summary>
        /// The current version of this web site, can be used on the client side to check resource cache.
        /// </summary>
        public static string Version
        {
            get { return version.Value; }
        }

        /// <summary>
        /// Redirect to HTTPS on the configured host name, when one is configured.
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnAuthentication(System.Web.Mvc.Filters.AuthenticationContext filterContext)
        {
            // Redirects when the request is not HTTPS or the host differs from the configured
            // name, ignoring case. An empty setting skips the redirect entirely.
            if (!string.IsNullOrEmpty(Utilities.Configuration.Hostname) && !(Request.IsSecureConnection && Utilities.Configuration.Hostname.Equals(Request.Url.Host, StringComparison.OrdinalIgnoreCase)))
            {
                // The redirect keeps the request path and query. The leading "?" is dropped
                // because UriBuilder adds its own, so "?a=1" becomes "a=1".
                var builder = new UriBuilder("https", Utilities.Configuration.Hostname)
                {
                    Path = Request.Path,
                    Query = string.IsNullOrEmpty(Request.Url.Query) ? string.Empty : Request.Url.Query?.Substring(1)
                };
                filterContext.Result = new RedirectResult(builder.ToString());
            }
            else
            {
                // The base authentication runs only when no redirect was set.
                base.OnAuthentication(filterContext);
            }
        }

        /// <summary>
        /// To obtain and set the default context when the user lands on the web page.
        /// </summary>
        protected virtual async Task InitDefaultContext()
        {
            // User details come from the principal rather than the session, so every page load
            // reflects the current caller.
            var (displayName, domain, sid) = User.GetCurrentUserInfo();
            ViewBag.username = Identity.GetClaimsReader(User).Name;
            ViewBag.lang = LocaleHelper.GetUserCulture(Context.Request).GetLfLang();
            var catalogFolder = string.Empty;
            // The static flag lets the service be skipped once migration is known to be done. It
            // is only ever cleared, never set back to true here.
            var needMigration = IsNeedMigration;
            Migratable data = null;
            if (needMigration)
            {
                needMigration = await Management.GetNeedMigration().ConfigureAwait(false);
                if (needMigration)
                {
                    // Migration data is fetched only while the service still reports pending work,
                    // so MigrationState stays null otherwise.
                    data = await Management.GetMigrateableData().ConfigureAwait(false);
                }
                else
                {
                    IsNeedMigration = false;
                }
            }

            if (Models.GlobalStatus.FirstRun)
            {
                // The service is asked only while FirstRun is still true. Once it reports false,
                // no later request asks again.
                Models.GlobalStatus.FirstRun = await Management.CheckFirstRun().ConfigureAwait(false);
                if (Models.GlobalStatus.FirstRun)
                {
                    var config = await Management.GetFtsConfg(false).ConfigureAwait(false);
                    // The catalog folder is only filled during first run. Otherwise it stays an
                    // empty string in the page context.
                    catalogFolder = config.CatalogFolder;
                }
            }

            bool isDiskFull = false;
            // A failed disk check is logged at debug level and reported as not full, so the page
            // still renders.
            try
            {
                isDiskFull = await Management.IsDiskFull().ConfigureAwait(false);
            }
            catch (Exception disk)
            {
                LogHelper.DebugLevelLog(disk);
            }

            // This is the client-side context as compact JSON. Sid becomes an empty string when
            // absent.
            ViewBag.LfAtContext = JsonConvert.SerializeObject(new
            {
                SubPath = ApiBase,
                Username = displayName,
                Sid = sid?.ToString() ?? string.Empty,
                Domain = domain,
                HostName = Environment.MachineName,
                NeedMigration = needMigration,
                MigrationState = data?.State,
                IsFirstRun = Models.GlobalStatus.FirstRun,
                CatalogFolder = catalogFolder,
                IsDiskFull = isDiskFull,
            }, Formatting.None);
        }

        /// <summary>
        /// To lazy load the absolute path of the web API execution path.
        /// </summary>
        private static readonly Lazy<string> apiBase = new Lazy<string>(() => VirtualPathUtility.ToAbsolute(ApiHelper.WebApiExecutionPath));

        /// <summary>
        /// To lazy load the assembly version of the web app.
        /// </summary>
        private static readonly Lazy<string> version = new Lazy<string>(() => typeof(ABaseController).Assembly.GetName().Version.ToString());

        /// <summary>
        /// Flag used to determine if the application has migration work remaining.
        /// </summary>
        public static bool IsNeedMigration = true;

        /// <summary>
        /// Flag for whether this is the first run of the application.
        /// </summary>
        public static bool IsFirstRun = true;
    }
}
