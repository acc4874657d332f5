/*
 * Gives HTTP access to MigrationManagement: two reads report which data can be migrated and
 * whether migration is needed, and two posts either run the migration or skip it. Every action
 * passes through FtsValidationActionFilter first. Only Migrate forwards the request's cancellation
 * token.
 */
using Obnevio.AuditAnalytics.ImportService.Migrations;
using Obnevio.AuditAnalytics.ImportService.Models;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/import-service/[controller]")]
    [ApiController]
    [FtsValidationActionFilter]
    public class MigrationController : ControllerBase
    {
        public MigrationManagement MigrationManagement { get; }

        public MigrationController(MigrationManagement migrationManagement)
        {
            MigrationManagement = migrationManagement;
        }

        [HttpGet("migrateable")]
        public async Task<Migratable> GetMigrateableData(CancellationToken cancellationToken = default)
        {
            // GetMigratableData runs synchronously; Task.FromResult only wraps its result to fit
            // the async signature.
            return await Task.FromResult(MigrationManagement.GetMigratableData()).ConfigureAwait(false);
        }

        [HttpGet("need")]
        public async Task<bool> GetNeedMigration(CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(MigrationManagement.IsNeedMigration()).ConfigureAwait(false);
        }

        [HttpPost("migrate")]
        public async Task<string[]> Migrate(CancellationToken cancellationToken = default)
        {
            // The string array produced by the migration becomes the response body.
            return await MigrationManagement.Migrate(cancellationToken).ConfigureAwait(false);
        }

        [HttpPost("skip")]
        public async Task SkipMigration(CancellationToken cancellationToken = default)
        {
            // Skip runs synchronously; the awaited completed task only satisfies the async
            // signature.
            MigrationManagement.Skip();
            await Task.CompletedTask.ConfigureAwait(false);
        }
    }
}
