/*
 * Records status text per data source, optionally at an explicit time, and increments a round
 * count.
 */
using System;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService
{
    public interface IImportStatusReporter
    {
        Task AddStatus(string dataSource, string status);

        Task AddStatus(DateTime time, string dataSource, string status);

        Task IncRoundCount();
    }
}
