/*
 * MVC filter that, when anonymous access is configured, puts one shared anonymous principal on
 * both the filter context and HttpContext.User. In the challenge step it answers 401 for any
 * request whose user is missing or unauthenticated.
 */
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Filters;

namespace WebAuditReport
{
    public class AuditAuthenticationAttribute : ActionFilterAttribute, IAuthenticationFilter
    {
        public const string AuthenticateType = "ForTestOnly";
        /// <summary>
        /// GenericIdentity counts as authenticated because its name is not empty, so this principal
        /// passes the challenge below.
        /// </summary>
        public static readonly IPrincipal AnonymousPrincipal = new GenericPrincipal(new GenericIdentity("Anonymous", AuthenticateType), new[] { "Users" });

        public void OnAuthentication(AuthenticationContext filterContext)
        {
            if (Configuration.AllowAnonymous)
            {
                filterContext.Principal = AnonymousPrincipal;
                filterContext.HttpContext.User = AnonymousPrincipal;
            }
        }

        public void OnAuthenticationChallenge(AuthenticationChallengeContext filterContext)
        {
            // A result already set by an earlier filter is kept unchanged.
            if (filterContext.Result != null)
            {
                return;
            }
            IPrincipal user = filterContext.HttpContext.User;
            if (user is null || !user.Identity.IsAuthenticated)
            {
                filterContext.Result = new HttpUnauthorizedResult();
            }
        }
    }
}
