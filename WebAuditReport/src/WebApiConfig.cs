using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using Obnevio.AuditAnalytics.Utility.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace WebAuditReport
{
    static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Return JSON by default, instead of XML
            // https://stackoverflow.com/a/19265642/1758469
            config.Formatters.Remove(config.Formatters.XmlFormatter);

            // Attribute routing.
            config.MapHttpAttributeRoutes();

            // Convention-based routing.
            // Eg : "api/products/ListProduct"
            config.Routes.MapHttpRoute(
                name: "WithActionApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            // DefaultApi : have to keep for jQueryAdminLTE plugin callback til we switch off it.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );

            // While AntiForgeryToken now fulfills CSRF protection, still need "Unauthorized" for
            // api endpoints with improper impersonation and "DevAccessOnly".
            config.Filters.Add(new AuditApiAuthAttribute());

            // For fall back, authorization cookie name should be same with the one in Web.config.
            config.Filters.Add(new AuditApiAuthorizeAttribute());
            
            // Registered after the two auth filters; the true argument is passed to the exception
            // filter as shown.
            config.Filters.Add(new ApiExceptionFilterAttribute(true));

            // Attempts to set the current locale based on information in the request
            config.Filters.Add(new ApiLocaleActionFilterAttribute());

            // For Json indention
            config.Formatters.JsonFormatter.SerializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateParseHandling = DateParseHandling.None, // https://stackoverflow.com/questions/43355477/c-sharp-serialize-date-as-iso-8601
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy()
                }
            };
        }
    }
}
