namespace Obnevio.AuditAnalytics.WebAuditConfig.Models
{

    /// <summary>
    /// Contains information that is valuable for the first-run upgrade/configuration
    /// as well as initialization.
    /// </summary>
    public sealed class FirstRunRequest
    {
        /// <summary>
        /// Gets or sets the catalog folder.
        /// Leave empty for Service TEMP folder.
        /// </summary>
        public string CatalogFolder { get; set; }
    }
}
