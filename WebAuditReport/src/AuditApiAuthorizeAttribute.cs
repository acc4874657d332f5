/*
 * Web API authorization that lets every request through when anonymous access is configured, and
 * otherwise defers to the standard AuthorizeAttribute checks.
 */
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using System.Net.Http;
using System.Security.Principal;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace WebAuditReport
{
    public sealed class AuditApiAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            if (Configuration.AllowAnonymous)
            {
                return true;
            }
            else
            {
                return base.IsAuthorized(actionContext);
            }
        }
    }
}
