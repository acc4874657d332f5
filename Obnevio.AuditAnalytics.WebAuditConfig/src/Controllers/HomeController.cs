using System.Threading.Tasks;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Controllers
{
    /// <summary>
    /// Controller that handles common home page requests.
    /// </summary>
    [AuditAuthorize]
    public class HomeController : ABaseController
    {
        /// <summary>
        /// Runs when home page requested.
        /// </summary>
        /// <returns>The home page view result.</returns>
        public async Task<ActionResult> Index()
        {
            // The context is built before the browser check, so both the normal view and the
            // Unsupport view get ViewBag data.
            await InitDefaultContext().ConfigureAwait(false);
            if (Utilities.Configuration.AllowOldBrowsers)
            {
                return View();
            }
            // A non-empty result names an unsupported user agent, and the page shows the Unsupport
            // view for it.
            var ua = UserAgentHelper.GetUnsupportUa(Request);
            return string.IsNullOrEmpty(ua) ? View() : View("Unsupport", new { ua });
        }
    }
}
