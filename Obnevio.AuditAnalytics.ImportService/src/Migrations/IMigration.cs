/*
 * A migration contract: check whether migration is needed, get the migratable data, and run the
 * migration asynchronously, which yields a string array.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Migrations
{
    internal interface IMigration
    {
        bool IsNeedMigration();

        Migratable GetMigratableData();

        Task<string[]> Migrate(CancellationToken cancellationToken = default);
    }
}
