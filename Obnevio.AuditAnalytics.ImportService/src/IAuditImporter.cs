using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.MessageUtil;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.ImportService
{
    public interface IAuditImporter
    {
        /// <summary>
        /// Imports the events from the stream into the importer. This method is mainly used during seeding.
        /// </summary>
        /// <param name="dataSourceId">The id of the datasource.</param>
        /// <param name="reader">The <see cref="StreamReader"/> that contains all the audit log events.</param>
        /// <returns>The number of events imported.</returns>
        Task<long> ImportEvents(string dataSourceId, StreamReader reader, CancellationToken token = default);

        /// <summary>
        /// Imports the events to the Importer.
        /// </summary>
        /// <param name="profile">The <see cref="DataSourceProfile"/> to import into.</param>
        /// <param name="model"> The events to import. </param>
        /// <returns>Total count of events imported.</returns>
        Task<long> ImportEvents(DataSourceProfile profile, MessageQueueModel model, IImporterLocker locker, CancellationToken token = default);

        /// <summary>
        /// Imports every pending event for the profile. The locker is passed so the import can hold
        /// or validate its lock while it runs.
        /// </summary>
        Task<long> ImportAll(DataSourceProfile profile, IImporterLocker locker, CancellationToken token = default);
    }
}
