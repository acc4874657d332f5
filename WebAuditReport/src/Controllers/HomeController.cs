/*
 * Serves the main page. Before each action it swaps in an Unsupport view for browsers the
 * user-agent helper flags, unless old browsers are allowed. The index action builds the page
 * context and refuses users who have no permitted repositories or no readied repositories.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using WebAuditReport.TimezoneConverter;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using WebAuditReport.Utilities;

namespace WebAuditReport.Controllers
{
    public class HomeController : BaseController
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (Configuration.AllowOldBrowsers)
            {
                return;
            }

            string unsupportUa = UserAgentHelper.GetUnsupportUa(Request);
            if (string.IsNullOrEmpty(unsupportUa))
            {
                return;
            }

            // Assigning Result replaces the requested action with the Unsupport view, which
            // receives the detected user agent.
            filterContext.Result = View("Unsupport", new { ua = unsupportUa });
        }

        public ActionResult Index()
        {
            InitDefaultContext();
            return View();
        }

        protected override void InitDefaultContext()
        {
            // Attributes are gathered before the base context is built so either thrown exception
            // is logged with customer and repository.
            var attributes = HttpExtensions.GetLogAttributes()
                .Append("customer_id", ClaimsReader.CustomerId)
                .Append("data_source", Repository);

            base.InitDefaultContext();

            // "?.Any() != true" treats null like empty, so both cases throw the logged
            // no-permission exception.
            if (AllowedRepositories?.Any() != true)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnAccesscontrolNoPermission), attributes);
            }

            // Checked only after access is confirmed, so a user with sources that are not yet
            // ready gets the not-ready message instead.
            if (ReadiedRepositories?.Any() != true)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnAuditNotReadyForCurrentCustomer), attributes);
            }
        }
    }
}
