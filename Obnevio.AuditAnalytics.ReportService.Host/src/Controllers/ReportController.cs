/*
 * Passes report searches and long-operation cancellations from HTTP to the injected IReportService
 * under api/v1/report-service/report, with no validation of its own.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Controllers
{
    [ApiController]
    [Route("api/v1/report-service/[controller]")]
    public class ReportController : ControllerBase
    {
        public IReportService ReportService { get; }

        public ReportController(IReportService reportService)
        {
            this.ReportService = reportService;
        }

        [HttpPost("search")]
        public async Task<ActionResult<SearchResult>> Search([FromBody] RemotableOverallReportParams param, int pageNum, int pageSize, CancellationToken cancellationToken = default)
        {
            // pageNum and pageSize are simple types, so they bind from the query string while
            // param comes from the body, and they reach the service unchecked.
            return await ReportService.Search(param, pageNum, pageSize, cancellationToken).ConfigureAwait(false);
        }

        [HttpPost("cancel")]
        public async Task<IActionResult> CancelLongOperation(string customerId, string dataSource, string operationId)
        {
            // Answers 200 only after the service call finishes, and an exception from that call
            // propagates instead.
            await ReportService.CancelLongOperation(customerId, dataSource, operationId).ConfigureAwait(false);
            return Ok();
        }
    }
}
