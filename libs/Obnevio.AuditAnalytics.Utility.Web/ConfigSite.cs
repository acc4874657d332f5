using System;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Http.Filters;

namespace Obnevio.AuditAnalytics.Utility.Web
{
    /// <summary>
    /// A failure of a Web API call to answer with its status code and message (see ApiExceptionFilterAttribute).
    /// </summary>
    public class ApiException : HttpException
    {
        public ApiException(string message, HttpStatusCode statusCode) : base((int)statusCode, message)
        {
        }
    }

    /// <summary>
    /// Lets the browser keep a successful Web API answer for a minute.
    /// </summary>
    public sealed class CacheFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            if (actionExecutedContext.Response?.IsSuccessStatusCode == true)
            {
                actionExecutedContext.Response.Headers.CacheControl = new CacheControlHeaderValue { Private = true, MaxAge = TimeSpan.FromMinutes(1) };
            }
        }
    }

    public static class PrincipalExtensions
    {
        /// <summary>
        /// The account name without its domain, the domain ("DOMAIN\name"), and the SID from the
        /// identity's primary SID claim (null when it has none).
        /// </summary>
        public static (string displayName, string domain, SecurityIdentifier sid) GetCurrentUserInfo(this IPrincipal principal)
        {
            var name = principal?.Identity?.Name ?? string.Empty;
            var slash = name.IndexOf('\\');
            var sid = (principal?.Identity as ClaimsIdentity)?.Claims.FirstOrDefault(c => c.Type == ClaimTypes.PrimarySid)?.Value;
            return (name.Substring(slash + 1), slash > 0 ? name.Substring(0, slash) : string.Empty, string.IsNullOrEmpty(sid) ? null : new SecurityIdentifier(sid));
        }
    }
}
