/*
 * Extension helpers that find a data source profile's audit schema through the shared
 * AuditSchemaManager.Default and pick out the schema's properties that allow object search.
 */
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System.Collections.Generic;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportService.Utilities
{
    internal static class ProfileExtension
    {
        internal static AuditSchema GetAuditSchema(this DataSourceProfile profile)
        {
            return AuditSchemaManager.Default.GetAuditSchema(profile.SchemaId);
        }

        internal static Dictionary<string, AuditEventProperty[]> GetAuditObjects(this DataSourceProfile profile)
        {
            var aObjects = new Dictionary<string, AuditEventProperty[]>();
            var schema = GetAuditSchema(profile);
            foreach (var ep in schema.EventProperties)
            {
                // Only properties flagged for object search become keys, each mapped to all of its
                // child properties; if an Id repeats, the later entry overwrites the earlier one.
                if (ep.EnableObjectSearch)
                {
                    aObjects[ep.Id] = schema.GetAllChildProperties(ep.Id).ToArray();
                }
            }
            return aObjects;
        }
    }
}
