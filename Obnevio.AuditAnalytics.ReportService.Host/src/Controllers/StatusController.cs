/*
 * Serves the idle check for one customer's data source at
 * api/v1/status-service/{customerId}/{dataSource}/is-idle. The controller implements
 * IStatusService itself and delegates each call to another injected IStatusService.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Controllers
{
    [ApiController]
    [Route("api/v1/status-service")]
    public class StatusController : ControllerBase, IStatusService
    {
        private IStatusService StatusService { get; }

        public StatusController(IStatusService statusService)
        {
            this.StatusService = statusService;
        }

        [HttpGet("{customerId}/{dataSource}/is-idle")]
        public async Task<bool> IsDataSourceIdle(string customerId, string dataSource, CancellationToken cancellationToken = default)
        {
            // The bool is sent back directly as the response body, with no error mapping.
            return await StatusService.IsDataSourceIdle(customerId, dataSource, cancellationToken).ConfigureAwait(false);
        }
    }
}
