/*
 * A test endpoint that streams a posted request body as UTF-8 text into
 * IAuditImporter.ImportEvents for the data source named in the route, then answers with a fixed
 * acknowledgement.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/test/import-service/[controller]")]
    [ApiController]
    public class LogImportController : ControllerBase
    {
        public IConfiguration Config { get; }
        public IAuditImporter Importer { get; }

        public IInfrastructure Infrastructure { get; }

        public LogImportController(IConfiguration config, IAuditImporter importer, IInfrastructure infrastructure)
        {
            Config = config;
            Importer = importer;
            Infrastructure = infrastructure;
        }

        /// <summary>
        /// Bodies over 10485760 bytes (10 × 1024 × 1024) are rejected by the size limit before the
        /// action runs.
        /// </summary>
        [HttpPost("{dataSourceId}")]
        [RequestSizeLimit(10485760)]
        public async Task<IActionResult> Post(string dataSourceId)
        {
            using (var reader = new StreamReader(Request.Body, Encoding.UTF8))
            {
                await Importer.ImportEvents(dataSourceId, reader, default).ConfigureAwait(false);
            }

            // The response is the same whatever was imported, and Processing is always 0.
            return Ok(new { Message = "OK", Processing = 0 });
        }
    }
}
