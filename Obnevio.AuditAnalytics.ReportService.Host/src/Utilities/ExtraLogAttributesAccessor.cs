using NLog;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ReportService.Utilities
{
    /// <summary>
    /// Puts the attributes of the running operation on the log scope of the current call flow, so
    /// every log written under it carries them.
    /// </summary>
    internal static class ExtraLogAttributesAccessor
    {
        internal static void AddThreadLogAttributes(string customerId = null, string dataSource = null, string generalOperationId = null)
        {
            ScopeContext.PushProperties(new Dictionary<string, object>
            {
                ["customer_id"] = customerId,
                ["data_source"] = dataSource,
                ["general_operation_id"] = generalOperationId,
            });
        }
    }
}
