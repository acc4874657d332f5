/*
 * Renders the error pages, filling the shared ViewBag context before each action and setting the
 * HTTP status code the page is returned with.
 */
using System;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace WebAuditReport.Controllers
{
    public class ErrorController : BaseController
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Context is built first, so the error views get language, help link and user data
            // like the other pages.
            InitDefaultContext();
            base.OnActionExecuting(filterContext);
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Exception(int statusCode, HandleErrorInfo exception)
        {
            // The status code comes from the caller rather than being fixed, unlike NotFound.
            Response.StatusCode = statusCode;
            return View(exception);
        }

        public ActionResult NotFound(string url = null)
        {
            Response.StatusCode = 404;
            return View();
        }
    }
}
