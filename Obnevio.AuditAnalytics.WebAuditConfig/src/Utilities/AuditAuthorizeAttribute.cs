using System.Web;
using System.Web.Mvc;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Utilities
{
    /// <summary>
    /// Skips authorization entirely when anonymous access is enabled in configuration.
    /// </summary>
    public sealed class AuditAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            return Configuration.AllowAnonymous || base.AuthorizeCore(httpContext);
        }
    }
}
