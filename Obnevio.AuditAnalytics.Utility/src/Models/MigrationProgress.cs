/*
 * Plain counts of customers in each migration state; RecordMigrationProgress copies Pending,
 * Switching, Finished, Failed, FailedIndex and FailedSwitch into matching migration counters.
 */
namespace Obnevio.AuditAnalytics.Utility.Models
{
    public sealed class MigrationProgress
    {
        public int Pending { get; set; }
        public int Indexed { get; set; }
        public int Switching { get; set; }
        public int Finished { get; set; }
        public int Failed { get; set; }
        public int FailedIndex { get; set; }
        public int FailedSwitch { get; set; }
    }
}
