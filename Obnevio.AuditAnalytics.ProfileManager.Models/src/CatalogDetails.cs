using Obnevio.AuditAnalytics.ApiClient;
using Obnevio.AuditAnalytics.ProfileManager.Search;
using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Catalog identity and index state, layered on the connection details inherited from
    /// FtsDetails.
    /// </summary>
    public class CatalogDetails : FtsDetails
    {

        /// <summary>
        /// The <see cref="Catalog.Name"/>
        /// </summary>
        public string Catalog { get; set; }

        /// <summary>
        ///  The <see cref="Catalog.Name"/> to display.
        /// </summary>
        public string CatalogName { get; set; }

        /// <summary>
        /// Indicate whether this catalog is initialized.
        /// </summary>
        public bool Initialized { get; set; }

        /// <summary>
        /// The path where the catalog data are stored.
        /// </summary>
        /// <remarks>
        /// If supported, it is an absolute path on the FTS host. Default to <c>null</c>.
        /// </remarks>
        public string CatalogPath { get; set; }

        /// <summary>
        /// The status of the catalog in the FTS service.
        /// </summary>
        public CatalogStatusType CatalogStatus { get; set; }

        /// <summary>
        /// The size of the catalog in FTS. Default to <c>0</c>
        /// </summary>
        /// <remarks>
        /// If the catalog is still indexing, this is the amount of indexed text in total, 
        /// i.e. the <see cref="CatalogIndexProgress.IndexedFilesCount"/>.
        /// </remarks>
        public long CatalogSize { get; set; }

        /// <summary>
        /// REINDEX_START_TOKEN/REINDEX_RESUME_TOKEN
        /// </summary>
        public string ReindexToken { get; set; } 

        /// <summary>
        /// This flag indicate whether the reindex is finish by FTS or not
        /// </summary>
        public bool ReindexFinished { get; set; }
        public CatalogDetails() { }

        /// <summary>
        /// Takes only the connection details held by the base class. All catalog fields stay at
        /// their defaults until set.
        /// </summary>
        public CatalogDetails(FtsDetails ftsInfo) : base(ftsInfo)
        {
        }

        /// <summary>
        /// Copies only the four identity fields. CatalogStatus, CatalogSize, ReindexToken and
        /// ReindexFinished start at their defaults in the copy, so a copied catalog never carries
        /// the source's index state.
        /// </summary>
        public CatalogDetails(CatalogDetails catalogInfo) : base(catalogInfo)
        {
            Catalog = catalogInfo.Catalog;
            CatalogName = catalogInfo.CatalogName;
            Initialized = catalogInfo.Initialized;
            CatalogPath = catalogInfo.CatalogPath;
        }
    }
}
