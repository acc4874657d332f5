/*
 * Grants every request when the AllowAnonymous configuration flag is set; otherwise it defers to
 * the standard MVC authorization check.
 */
using System.Web;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport.Filters
{
    public sealed class AuditAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            if (Configuration.AllowAnonymous)
            {
                return true;
            }

            return base.AuthorizeCore(httpContext);
        }
    }
}
