using Newtonsoft.Json;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Models
{
    /// <summary>
    /// The index entry of a saved report (reports_metadata.json); the content is {Id}.xml.
    /// </summary>
    public class ReportMetadata
    {
        public const string Everyone = "everyone";

        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Full id of the data source the report belongs to.
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// Id of the user who saved the report; empty for the predefined reports.
        /// </summary>
        public string Owner { get; set; }

        public string[] SharedTo { get; set; }

        public bool Writable { get; set; }

        public DateTime LastModifiedTime { get; set; }

        /// <summary>
        /// Shared with everyone.
        /// </summary>
        [JsonIgnore]
        public bool? IsPublic
        {
            get => SharedTo?.Contains(Everyone) == true;
            set => SharedTo = value == true ? new[] { Everyone } : null;
        }

        /// <summary>
        /// The 22-character form of Id that the report site shows in its links.
        /// </summary>
        [JsonIgnore]
        public string ShortId => Guid.TryParse(Id, out var guid) ? ShortGuidHelper.ToShortGuid(guid) : null;
    }

    public class ReportTemplate
    {
        public ReportMetadata Metadata { get; set; }

        public SavedReport Content { get; set; }

        /// <summary>
        /// Drafts are kept apart from saved reports and only their owner sees them.
        /// </summary>
        public bool IsDraft { get; set; }
    }
}
