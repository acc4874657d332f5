using System.Web.Mvc;

namespace WebAuditReport.Controllers
{
    /// <summary>
    /// Where legacy links that lead nowhere are sent: the not-found page, with the page's context.
    /// </summary>
    public class NotFoundController : ErrorController
    {
        public ActionResult Error(string page)
        {
            Response.StatusCode = 404;
            return View("~/Views/Error/NotFound.cshtml");
        }
    }
}
