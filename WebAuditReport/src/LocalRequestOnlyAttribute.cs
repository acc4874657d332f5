/*
 * Web API authorization that accepts only requests the request context reports as local.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace WebAuditReport
{
    public sealed class LocalRequestOnlyAttribute : AuthorizeAttribute
    {
        protected override bool IsAuthorized(HttpActionContext context)
        {
            return context.RequestContext.IsLocal;
        }
    }
}
