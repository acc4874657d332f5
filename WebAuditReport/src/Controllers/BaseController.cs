/*
 * Provides the shared request plumbing for the MVC controllers. It reads the report and repository
 * from the query string, and lazily builds the claims provider and then the data-source access
 * control from the signed-in user's claims. Before authentication it redirects to HTTPS on the
 * configured host. InitDefaultContext fills ViewBag with language, help link, user name and a JSON
 * context that lists the readied repositories. The repository, claims provider and access control
 * are cached in instance fields, and the access control needs the claims provider to be built
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Filters;
using System.Web.Routing;
using System.Web.UI;
using WebAuditReport.Controllers;
using WebAuditReport;
using WebAuditReport.Filters;
using WebAuditReport.TimezoneConverter;
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.AuditCommon.AccessControl;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WebAuditReport.Utilities;

namespace WebAuditReport.Controllers
{
    [AuditAuthentication, AuditAuthorize]
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// Cached repository name: null means the query string has not been read yet, and an empty
        /// string means it held no repository.
        /// </summary>
        private string repository;
        private IDataSourceAccessControl dsAcl;
        private IReportingClaimsProvider claimsProvider;

        /// <summary>
        /// One shared converter, so dates in the serialized page context are written in JavaScript
        /// Date constructor form.
        /// </summary>
        private static readonly JavaScriptDateTimeConverter JsDateConverter = new JavaScriptDateTimeConverter();

        /// <summary>
        /// The absolute web request path.
        /// </summary>
        public static string ApiBase => VirtualPathUtility.ToAbsolute(Global.WebApiExecutionPath);

        protected HttpContext Context => System.Web.HttpContext.Current;

        protected string ReportGuid => Request.QueryString["report"];

        protected string Repository
        {
            get
            {
                // Reads "repo" first and falls back to "repository" when "repo" is missing or
                // empty, so "?repository=x" gives "x". The result is never null afterwards, so the
                // query string is read only once.
                if (repository == null)
                {
                    repository = Request.QueryString["repo"];
                    if (string.IsNullOrEmpty(repository))
                    {
                        repository = Request.QueryString["repository"] ?? string.Empty;
                    }
                }

                return repository;
            }
        }

        /// <summary>
        /// Not cached: the claims reader is fetched from User on every access.
        /// </summary>
        protected IClaimsReader ClaimsReader => Identity.GetClaimsReader(User);

        protected IReportingClaimsProvider ClaimsProvider
        {
            get
            {
                if (claimsProvider != null)
                {
                    return claimsProvider;
                }

                // Built once from the claims reader and the profile manager, and reused by
                // DsAccessControl.
                claimsProvider = new LocalReportingClaimsProvider(ClaimsReader, ManualInjection.ProfileManager);
                return claimsProvider;
            }
        }

        /// <summary>
        /// Created on first use, which also forces ClaimsProvider to be built.
        /// </summary>
        protected IDataSourceAccessControl DsAccessControl => dsAcl ?? (dsAcl = new DataSourceAccessControl(new DataSourceAccessControlPolicy(), ClaimsProvider));

        protected IEnumerable<string> AllowedRepositories => DsAccessControl.GetAllSources();

        /// <summary>
        /// Differs from AllowedRepositories only by passing true to GetAllSources; this is the list
        /// sent to the page context.
        /// </summary>
        protected IEnumerable<string> ReadiedRepositories => DsAccessControl.GetAllSources(true);

        protected IDictionary<string, object> GetLogAttributes(string dataSource = null)
        {
            // Starts from the request's log attributes and tags them with the caller's customer
            // and user ids.
            var attributes = HttpExtensions.GetLogAttributes()
                .Append("customer_id", ClaimsReader.CustomerId)
                .Append("user_id", ClaimsReader.Id);

            // data_source is added only for a non-empty name, so null and "" both leave it out.
            if (!string.IsNullOrEmpty(dataSource))
            {
                attributes.Append("data_source", dataSource);
            }

            return attributes;
        }

        protected override void OnAuthentication(AuthenticationContext filterContext)
        {
            if (!string.IsNullOrEmpty(Configuration.Hostname))
            {
                if (!Request.IsSecureConnection || !Configuration.Hostname.Equals(Request.Url.Host, StringComparison.OrdinalIgnoreCase))
                {
                    var uriBuild = new UriBuilder("https", Configuration.Hostname)
                    {
                        Path = Request.Path,
                        Query = string.IsNullOrEmpty(Request.Url.Query) ? string.Empty : Request.Url.Query?.Substring(1)
                    };
                    filterContext.Result = new RedirectResult(uriBuild.ToString());
                    // Setting Result short-circuits the pipeline, so base authentication is
                    // skipped for the redirected request.
                    return;
                }
            }

            base.OnAuthentication(filterContext);
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            ViewBag.IsCloud = Configuration.IsCloud;
        }

        /// <summary>
        /// The assembly version string is computed on first access and shared across all requests.
        /// </summary>
        public static Lazy<string> Version = new Lazy<string>(() => typeof(BaseController).Assembly.GetName().Version.ToString());
        protected virtual void InitDefaultContext()
        {
            ViewBag.lang = CultureInfoExtensionHelper.GetLfLang(LocaleHelper.GetUserCulture(Context.Request));
            // Cloud uses the cloud help link format. Otherwise the format is composed from the
            // directory and run-report resources, and in both cases the browser language is then
            // substituted into it.
            ViewBag.HelpLink = string.Format(Configuration.IsCloud ? Resources.LocalizeStrings.HELP_LINK_CLOUD : string.Format(Resources.LocalizeStrings.HELP_LINK_FORMAT, Resources.LocalizeStrings.HELP_LINK_DIRECTORY, Resources.LocalizeStrings.HELP_LINK_RUN_REPORT), LocaleHelper.GetBrowserLanguage(Context.Request));

            var serializeSetting = Formatting.None;
            string trackingId = string.Empty;
            // Anonymous requests leave username null and trackingId empty in the serialized
            // context.
            if (User.Identity.IsAuthenticated)
            {
                ViewBag.username = ClaimsReader.Name;
                trackingId = ClaimsReader.TrackingId;
            }

            // On-premises only, this blocks synchronously on the profile manager's default data
            // source; cloud always sends an empty redirect.
            var dataSrouceRedirect = Configuration.IsCloud ? string.Empty : ManualInjection.ProfileManager.GetDefault().ConfigureAwait(false).GetAwaiter().GetResult();

            // Serialized without indentation and stored as a string for the view to embed; it also
            // reads ReadiedRepositories, which builds the access control.
            ViewBag.LfAtContext = JsonConvert.SerializeObject(new
            {
                username = ViewBag.username,
                trackingId,
                allowedRepositories = ReadiedRepositories,
                dataSourceRedirect = dataSrouceRedirect,
                ApiBase,
                IsCloud = Configuration.IsCloud,
                IsCloudDevEnv = Configuration.IsCloudDevEnv,
                UiTimeZones = TimeZoneHelper.UiTimezoneList.Value,
                isAnalyticsEngineEnabled = Configuration.AnalyticsEngineEnabled,
                hideSourceSelector = Configuration.HideSourceSelector,
                hideObjectSearchOption = Configuration.HideObjectSearchOption,
                reservedNames = ReportNameHelper.GetResrvedNames()
            }, serializeSetting, JsDateConverter);
        }
    }
}
