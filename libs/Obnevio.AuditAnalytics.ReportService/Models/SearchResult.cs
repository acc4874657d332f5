using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ReportService.Models
{
    /// <summary>
    /// One page of search results: rows keyed by column id, and the total number of matches.
    /// </summary>
    public sealed class SearchResult
    {
        public int Total { get; set; }

        public IDictionary<string, object>[] Items { get; set; }
    }
}
