using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Web;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Resources;

namespace WebAuditReport.Controllers
{
    /// <summary>  Used to called to get back the languages for the UI. </summary>
    [AllowAnonymous]
    public class ResourcesController : AResourcesController
    {
        /// <summary>  Value of AppName, used for resource lookup. </summary>
        protected override string AppName { get { return "Audit Trail"; } }

        /// <summary>  A default implementation of MakeStrings to return a dictionary from all string constants in the generated resource file. </summary>
        protected override IDictionary<string, string> MakeStringCollection(CultureInfo cultureInfo)
        {
            // Only static non-public string properties are collected, so members of other types
            // are skipped.
            System.Type strType = typeof(string);
            var properties = typeof(LocalizeStrings).GetProperties(BindingFlags.NonPublic | BindingFlags.Static).Where(prop => prop.PropertyType == strType);
            // The culture argument is not used. Values come from the current UI culture through
            // the generated resource properties.
            return properties.ToDictionary(prop => prop.Name, prop => (string)prop.GetValue(null, null));
        }
    }
}
