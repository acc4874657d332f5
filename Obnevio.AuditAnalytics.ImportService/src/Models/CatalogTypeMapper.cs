/*
 * Maps profile property types to full-text index types. Integer and Boolean both map to
 * DigitalLong, and every type not listed falls back to DigitalString.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using FtsPropType = Obnevio.FTSClient.UnionIndexType;

namespace Obnevio.AuditAnalytics.ImportService.Models;

public static class CatalogTypeMapper
{
    public static FtsPropType MapIndexType(PropertyType type)
    {
        return type switch
        {
            PropertyType.Double => FtsPropType.DigitalDouble,
            PropertyType.Integer or PropertyType.Boolean => FtsPropType.DigitalLong,
            PropertyType.Timestamp => FtsPropType.DigitalDateTime,
            PropertyType.Currency => FtsPropType.DigitalCurrency,
            PropertyType.Short => FtsPropType.DigitalShort,
            PropertyType.Blob => FtsPropType.DigitalBlob,
            PropertyType.Pages => FtsPropType.Pages,
            PropertyType.List => FtsPropType.List,
            _ => FtsPropType.DigitalString,
        };
    }
}
