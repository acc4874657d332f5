/*
 * Exposes three HTTP endpoints under api/Migration, each forwarding to the shared
 * ManualInjection.Management object: GET returns the migratable data it reports, while the two
 * POSTs start or skip the migration.
 */
using System.Threading.Tasks;
using System.Web.Http;
using Obnevio.AuditAnalytics.ImportService.Models;
using ManualInjection = Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
  [RoutePrefix("api/Migration")]
  public class MigrationController : ApiController
  {
    [HttpGet, Route("Get")]
    public async Task<IHttpActionResult> Get()
    {
      Migratable migrateableData = await ManualInjection.Management.GetMigrateableData().ConfigureAwait(false);
      return Ok(migrateableData);
    }

    [HttpPost, Route("Start")]
    public async Task<IHttpActionResult> Start()
    {
      // Ok() with no argument answers 200 with an empty body; any exception from Migrate
      // propagates out of the action instead.
      await ManualInjection.Management.Migrate().ConfigureAwait(false);
      return Ok();
    }

    [HttpPost, Route("Skip")]
    public async Task<IHttpActionResult> Skip()
    {
      await ManualInjection.Management.SkipMigration().ConfigureAwait(false);
      return Ok();
    }
  }
}
