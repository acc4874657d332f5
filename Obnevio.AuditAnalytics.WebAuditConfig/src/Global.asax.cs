/*
 * Sets up the config site: Web API, MVC routes and global filters are registered once at start,
 * then each request gets a synchronization context, the anonymous principal when anonymous mode is
 * on, and error handling. Application_PostAuthenticateRequest runs after authentication, so in
 * anonymous mode the anonymous principal replaces any identity already set. Application_Error
 * renders the error controller's page in place and redirects to ~/Error only when that rendering
 * itself throws.
 */
using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.WebAuditConfig.Controllers;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities;

namespace Obnevio.AuditAnalytics.WebAuditConfig
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// The user of the site's anonymous mode, with the anonymous logon SID.
        /// </summary>
        internal static readonly IPrincipal AnonymousPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.Name, "Anonymous"),
            new Claim(ClaimTypes.PrimarySid, "S-1-5-7"),
        }, "Anonymous"));

        protected void Application_Start(object sender, EventArgs e)
        {
            MvcHandler.DisableMvcResponseHeader = true;
            // Web API routes go into the route table before the MVC routes, so they are matched
            // first.
            GlobalConfiguration.Configure(WebApiConfig.Register);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // Hosts without ASP.NET's own context (Mono) get one that keeps HttpContext.Current.
            if (SynchronizationContext.Current == null || SynchronizationContext.Current is RequestSynchronizationContext)
            {
                // An existing RequestSynchronizationContext is replaced as well, so the context
                // always wraps this request's Context rather than an earlier one.
                SynchronizationContext.SetSynchronizationContext(new RequestSynchronizationContext(Context));
            }
        }

        protected void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            if (Configuration.AllowAnonymous)
            {
                Context.User = AnonymousPrincipal;
            }
        }

        /// <summary>
        /// Shows an unhandled error on the error pages: not found, else the exception with its status code.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            var ex = Server.GetLastError()?.GetRealException();
            if (ex == null)
            {
                return;
            }
            LogHelper.WarnLevelLog(ex);
            try
            {
                var contextBase = new HttpContextWrapper(Context);
                var errorRoute = new RouteData();
                errorRoute.Values.Add("controller", "Error");
                // Only an HttpException carries its own status; any other exception is shown as
                // 500, and 404 alone gets the NotFound page.
                var httpCode = (ex as HttpException)?.GetHttpCode() ?? 500;
                if (httpCode == 404)
                {
                    errorRoute.Values.Add("action", "NotFound");
                }
                else
                {
                    // A missing route, controller or action makes this line throw, which sends the
                    // request to the catch and its redirect.
                    var routeData = RouteTable.Routes.GetRouteData(contextBase);
                    errorRoute.Values.Add("action", "Exception");
                    errorRoute.Values.Add("exception", new HandleErrorInfo(ex, routeData.GetRequiredString("controller"), routeData.GetRequiredString("action")));
                    errorRoute.Values.Add("statusCode", httpCode);
                }
                // Clearing the response drops partial output, and clearing the error stops ASP.NET
                // from showing its own error page over this one.
                Response.Clear();
                Server.ClearError();
                IController errorController = new ErrorController();
                errorController.Execute(new RequestContext(contextBase, errorRoute));
            }
            catch (Exception innerEx)
            {
                LogHelper.Log(innerEx);
                Response.Redirect("~/Error");
            }
        }
    }
}
