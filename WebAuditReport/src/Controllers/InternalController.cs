using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.Utility;
using System.Net;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace WebAuditReport.Controllers
{
    /// <summary>  Controller associated with internal endpoints such as metrics. </summary>
    [RoutePrefix("internal")]
    [AllowAnonymous]
    public class InternalController : Controller
    {
        /// <summary>  Route the request for metrics. </summary>
        [HttpGet]
        [Route("metrics")]
        public async Task<ActionResult> Metrics()
        {
            // With Prometheus turned off, the endpoint answers 400. It allows anonymous access.
            if (!Configuration.UsePrometheus)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            var info = await AuditPerfCounters.GetPerformanceMetricsText().ConfigureAwait(false);
            return Content(info, "text/plain");
        }
    }
}
