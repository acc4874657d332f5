/*
 * Sets up MVC routing: .axd handler requests are left out, and other URLs map as
 * controller/action/id, defaulting to Home, Index and no id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Obnevio.AuditAnalytics.WebAuditConfig
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
