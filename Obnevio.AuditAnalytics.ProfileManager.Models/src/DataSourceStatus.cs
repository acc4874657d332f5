namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary> Status in table "Data_Source" </summary>
    public enum DataSourceStatus : byte
    {
        /// <summary> not exist </summary>
        None = 0,
        /// <summary> record is just inserted into table "Repository_Source" </summary>
        Created = 1,
        /// <summary> client started once and data source is inited </summary>
        Inited = 2,
        /// <summary> client started importing after inited </summary>
        Running = 3,
        /// <summary> horizon service re-indexing </summary>
        Reindexing = 4
    }
}
