/*
 * Registers MVC routes, which are matched in the order added, so attribute routes are tried before
 * any convention route. Legacy .aspx requests go to a redirection action, and the predefined
 * report, report and draft routes come before the general default route.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace WebAuditReport
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapMvcAttributeRoutes();

            routes.MapRoute(
                name: "AspxRoute",
                url: "{page}.aspx",
                defaults: new { controller = "LegacyRedirection", action = "Aspx" }
             );

            routes.MapRoute(
                name: "pre-set report",
                url: "reports/predefined/{report}",
                defaults: new { controller = "ReportTemplate", action = "Open" },
                constraints: new { report = "^(deletions)|(failed-logons)|(page-creation)" }
            );

            routes.MapRoute(
                name: "reports",
                url: "reports/{.*}",
                defaults: new { controller = "Home", action = "Index" }
            );

            routes.MapRoute(
                name: "drafts",
                url: "reports/drafts/{.*}",
                defaults: new { controller = "Home", action = "Index" }
            );

            routes.MapRoute(
                name: "default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                constraints: new { controller = @"[^\-]+" }
            );
        }
    }
}
