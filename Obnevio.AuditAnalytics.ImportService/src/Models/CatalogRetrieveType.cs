/*
 * Catalog retrieval modes with explicit values 0 to 2, each marked with EnumMember for
 * data-contract serialization.
 */
using System.Runtime.Serialization;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    public enum CatalogRetrieveType
    {
        [EnumMember]
        Auto = 0,
        [EnumMember]
        MetadataService = 1,
        [EnumMember]
        LocalFile = 2
    }
}
