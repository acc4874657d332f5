/*
 * Sets Web API up to answer in JSON only, to route by attributes and then by controller and
 * action, to apply exception and locale filters, and to write camelCase JSON.
 */
using System.Web.Http;
using Obnevio.AuditAnalytics.Utility.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Obnevio.AuditAnalytics.WebAuditConfig
{
    static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Return JSON by default, instead of XML
            config.Formatters.Remove(config.Formatters.XmlFormatter);

            // Attribute routes are mapped first, so they take precedence over the convention route
            // below.
            config.MapHttpAttributeRoutes();

            // Convention-based routing, for the actions without a route of their own, e.g. "api/Config/FirstRun".
            config.Routes.MapHttpRoute(
                name: "WithActionApi",
                routeTemplate: "api/{controller}/{action}"
            );

            config.Filters.Add(new ApiExceptionFilterAttribute(true));
            config.Filters.Add(new ApiLocaleActionFilterAttribute());

            // Null members are left out when writing, and date-like strings are read as strings,
            // not as DateTime.
            config.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.None,
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy()
                }
            };
        }
    }
}
