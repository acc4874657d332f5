/*
 * Exposes the injected health check at two routes, translating its status into an HTTP status code
 * while returning the full result as the body.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{

    /// <summary>
    /// Both routes reach GetHealth; Order sets their precedence, with the shorter path first.
    /// </summary>
    [Route("api/v1/[controller]", Order = 1)]
    [Route("api/v1/import-service/[controller]", Order = 2)]
    [ApiController]
    public class HealthCheckController : ControllerBase, IHealthCheck
    {
        private IHealthCheck HealthCheck { get; }

        public HealthCheckController(IHealthCheck healthCheck)
        {
            HealthCheck = healthCheck;
        }

        [HttpGet]
        public async Task<HealthCheckResult> GetHealth(CancellationToken cancellationToken = default)
        {
            var result = await HealthCheck.GetHealth().ConfigureAwait(false);
            // Healthy maps to 200, Critical to 500 and Warning to 429; any other status leaves the
            // response code as it was.
            switch (result.Status)
            {
                case HealthStatus.Healthy:
                    HttpContext.Response.StatusCode = StatusCodes.Status200OK;
                    break;
                case HealthStatus.Critical:
                    HttpContext.Response.StatusCode = StatusCodes.Status500InternalServerError;
                    break;
                case HealthStatus.Warning:
                    HttpContext.Response.StatusCode = StatusCodes.Status429TooManyRequests;
                    break;
            }

            return result;
        }
    }
}
