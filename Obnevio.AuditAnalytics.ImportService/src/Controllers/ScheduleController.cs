/*
 * Exposes the importer schedule as POST endpoints under api/v1/import-service/schedule, each
 * forwarding to the injected AuditImporterService. Start and restart pass 0d, and the void actions
 * answer with an empty 200.
 */
using Microsoft.AspNetCore.Mvc;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/import-service/[controller]")]
    [ApiController]
    public class ScheduleController : ControllerBase
    {
        public AuditImporterService ImporterService { get; }

        public ScheduleController(AuditImporterService importerService)
        {
            this.ImporterService = importerService;
        }

        [HttpPost("start-asap")]
        public void StartAsap()
        {
            this.ImporterService.StartScheduleAsap();
        }

        [HttpPost("start")]
        public void StartSchedule()
        {
            this.ImporterService.StartSchedule(0d);
        }

        [HttpPost("stop")]
        public void StopSchedule()
        {
            this.ImporterService.StopSchedule();
        }

        [HttpPost("restart")]
        public void RestartSchedule()
        {
            // Restart stops first and then starts, so a running schedule is halted before it is
            // started again.
            this.ImporterService.StopSchedule();
            this.ImporterService.StartSchedule(0d);
        }
    }
}
