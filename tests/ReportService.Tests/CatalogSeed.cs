using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.FTSClient;
using Obnevio.SearchUtility.Pooling;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ReportService.Tests
{
    /// <summary>Shared with the report-site tests' backend, which compiles this file too.</summary>
    public static class CatalogSeed
    {
        /// <summary>
        /// Indexes the events into a new catalog of the FTS stand-in under root, as the import service does.
        /// </summary>
        public static string IndexEvents(string root, IEnumerable<(int Id, string Type, string User, string Entry, int Days)> events, DateTime now)
        {
            using var holder = FtsClientPool.Instance.BorrowObject(new FtsClientStartInfo { Host = "localhost", Port = 5053, ApiVersion = 10 });
            var client = holder.Instance;
            var catalogId = client.CreateCatalog(new CatalogConfig { Name = "Repo1", Path = Path.Combine(root, "catalogs", "Repo1") });
            client.StartCatalog(catalogId);
            var fields = new (string Name, UnionIndexType Type)[] { ("event_id", UnionIndexType.Int64), ("event_time", UnionIndexType.DateTime), ("event_type", UnionIndexType.String), ("user", UnionIndexType.String), ("entry", UnionIndexType.String) };
            client.CreateHighlevelIndexingTemplate(catalogId, new HighlevelIndexingTemplateWrapperForSet
            {
                HighlevelIndexingTemplate = new HighlevelIndexingTemplate
                {
                    Name = AuditSchema.IndexingTemplateName,
                    Type = HighlevelIndexingDocumentType.Record,
                    DocumentRules = new HighlevelIndexingDocumentRules
                    {
                        KeyPath = "event_id",
                        TimestampPath = "event_time",
                        ContentRules = fields.Select(f => new HighlevelIndexingContentRule { XPath = "/" + f.Name, FriendlyName = f.Name, FieldOperation = HighlevelIndexingFieldOperation.Index }).ToArray(),
                    },
                },
                HighlevelIndexingMetadataFields = fields.Select(f => new HighlevelIndexingFieldMetadataUpdate { Field = new HighlevelIndexingFieldMetadata { FriendlyName = f.Name, FieldType = f.Type } }).ToArray(),
            }, true);
            client.IndexStreamedProperties(catalogId, events.Select(e => new PropertyRecord(new MemoryStream(Encoding.Unicode.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                ["event_id"] = e.Id,
                ["event_time"] = now.AddDays(-e.Days).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["event_type"] = e.Type,
                ["user"] = e.User,
                ["entry"] = e.Entry,
            }))), AuditSchema.IndexingTemplateName)).ToArray(), 0, 60, true, false, null);
            return catalogId;
        }
    }
}
