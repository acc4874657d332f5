using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Properties;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Controllers
{
    /// <summary>
    /// Controller that serves the localized string resources.
    /// </summary>
    [AllowAnonymous]
    public sealed class ResourcesController : AResourcesController
    {
        /// <summary>
        /// Name of the app.
        /// </summary>
        protected override string AppName
        {
            get { return "Audit Trail Config"; }
        }

        /// <summary>
        /// Gets all resource entries as key-value pairs.
        /// </summary>
        /// <param name="cultureInfo">A culture-specific format settings.</param>
        /// <returns>All resource entries as key-value pairs.</returns>
        protected override IDictionary<string, string> MakeStringCollection(CultureInfo cultureInfo)
        {
            var strType = typeof(string);
            // Only public static string properties of Resource are included, so non-string
            // resources are left out. The culture argument is not used here. Values come from
            // Resource under the current thread culture.
            return typeof(Resource).GetProperties(BindingFlags.Static | BindingFlags.Public).Where(prop => prop.PropertyType == strType)
                .ToDictionary(prop => prop.Name, prop => (string)prop.GetValue(null, null));
        }
    }
}
