/*
 * Exposes export tracking under api/v1/report-service/export. A POST starts a raw export and
 * returns a Guid, while GET and DELETE take a Guid trackId from the route to read status or
 * cancel. Each action checks its input, then hands the values and the cancellation token to the
 * injected IExportService and returns its result.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.ApiConnector;

namespace Obnevio.AuditAnalytics.ReportService.Controllers
{
    [ApiController]
    [Route("api/v1/report-service/[controller]")]
    public class ExportController : ControllerBase
    {
        private IExportService ExportService { get; }

        public ExportController(IExportService exportService)
        {
            this.ExportService = exportService;
        }

        [HttpDelete("{trackId}")]
        public async Task<IActionResult> Cancel(Guid trackId, CancellationToken cancellationToken = default)
        {
            // A trackId equal to Guid.Empty counts as missing and gets a 400 without the service
            // being called.
            if (trackId == default)
            {
                return BadRequest(new ApiErrorResponse() { Title = "trackId is required" });
            }
            await ExportService.Cancel(trackId, cancellationToken).ConfigureAwait(false);
            return Ok();
        }

        [HttpPost("raw")]
        public async Task<ActionResult<Guid>> Raw(ExportRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                return BadRequest(new ApiErrorResponse() { Title = "request is required" });
            }

            // The request is unpacked into four separate arguments, and ActionResult<Guid> wraps
            // the Guid the service returns into a 200 response.
            return await ExportService.Raw(request.Params, request.DataSources, request.Headers, request.ExportFile, cancellationToken).ConfigureAwait(false);
        }

        [HttpGet("{trackId}")]
        public async Task<ActionResult<ExportStatus>> Get(Guid trackId, CancellationToken cancellationToken = default)
        {
            if (trackId == default)
            {
                return BadRequest(new ApiErrorResponse() { Title = "trackId is required" });
            }
            return await ExportService.Status(trackId, cancellationToken).ConfigureAwait(false);
        }
    }
}
