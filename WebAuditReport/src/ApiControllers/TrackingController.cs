/*
 * Receives page-view and custom events from clients and writes each one, serialized as JSON, to
 * the log through LogHelper. Both actions copy the posted properties and then add keys from the
 * query string.
 */
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace WebAuditReport.ApiControllers
{
    [RoutePrefix("api/Tracking")]
    public class TrackingController : ApiController
    {
        [HttpPost]
        public void Page(string name, string category, [FromBody] IDictionary<string, object> properties)
        {
            // The copy keeps the bound dictionary unchanged; name and category overwrite any
            // posted keys with the same name. A missing body leaves properties null, and the copy
            // constructor throws ArgumentNullException.
            var eventProperties = new Dictionary<string, object>(properties);
            eventProperties["name"] = name;
            eventProperties["category"] = category;
            LogHelper.Log(ResourceWrapper.InfoTrackingPage, JsonConvert.SerializeObject(eventProperties));
        }

        [HttpPost]
        public void Track(string eventName, [FromBody] IDictionary<string, object> properties)
        {
            var eventProperties = new Dictionary<string, object>(properties);
            eventProperties["eventName"] = eventName;
            LogHelper.Log(ResourceWrapper.InfoTrackingTrack, JsonConvert.SerializeObject(eventProperties));
        }
    }
}
