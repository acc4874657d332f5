using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;

namespace Obnevio.AuditAnalytics.Utility.Web
{
    /// <summary>
    /// Serves the UI strings of a site, as JSON, in the request's culture.
    /// </summary>
    public abstract class AResourcesController : Controller
    {
        protected abstract string AppName { get; }

        protected abstract IDictionary<string, string> MakeStringCollection(CultureInfo cultureInfo);

        [HttpGet]
        public ActionResult Index()
        {
            var culture = LocaleHelper.GetUserCulture(System.Web.HttpContext.Current.Request);
            return Json(new { app = AppName, strings = MakeStringCollection(culture) }, JsonRequestBehavior.AllowGet);
        }
    }
}
