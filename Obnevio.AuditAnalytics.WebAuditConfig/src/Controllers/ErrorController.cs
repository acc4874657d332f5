using System.Threading.Tasks;
using System.Web.Mvc;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Controllers
{
    /// <summary>
    /// Controller that handles common application errors.
    /// </summary>
    [AllowAnonymous]
    public class ErrorController : ABaseController
    {
        /// <summary>
        /// A helper action method for /error, which contains session context.
        /// </summary>
        /// <returns>The default view result.</returns>
        public async Task<ActionResult> Index()
        {
            // This loads session context so the error page can show the user and app state.
            await InitDefaultContext().ConfigureAwait(false);
            return View();
        }

        /// <summary>
        /// Error page for unhandled exceptions.
        /// </summary>
        /// <param name="statusCode">The status code to be set in the response.</param>
        /// <param name="exception">The exception that was never handled.</param>
        /// <returns>The error view result.</returns>
        public ActionResult Exception(int statusCode, HandleErrorInfo exception)
        {
            // The caller decides the status code, so one view serves every unhandled error.
            Response.StatusCode = statusCode;
            return View(exception);
        }

        /// <summary>
        /// Error page for 404 not found condition.
        /// </summary>
        /// <returns>The not found view result.</returns>
        public ActionResult NotFound()
        {
            Response.StatusCode = 404;
            return View();
        }

        /// <summary>
        /// Error page for permission issues.
        /// </summary>
        /// <returns>The access denied view result.</returns>
        public ActionResult AccessDenied()
        {
            // Access denied is reported as 401 rather than 403.
            Response.StatusCode = 401;
            return View();
        }
    }
}
