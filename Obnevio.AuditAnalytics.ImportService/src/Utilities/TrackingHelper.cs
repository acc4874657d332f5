/*
 * Builds tracking ids and adds this service's standard properties before forwarding events to an
 * ITrackingService. Both extension methods send the module name with every event.
 */
using System.Collections.Generic;
using Obnevio.AuditAnalytics.Utility;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    internal static class TrackingHelper
    {
        internal const string TrackingModuleName = "Audit Trail Importing Service"; // do not modify
        internal const string TrackingModuleId = "4891"; // do not modify

        /// <summary>
        /// For example, customer id "123" gives "4891000000123". PadLeft never truncates, so an id
        /// longer than nine characters produces a longer result, and a null id throws.
        /// </summary>
        internal static string GetServiceTrackingId(string customerId)
        {
            // 4891 will always be the first four digit of the tracking Id, and the customer Id will be padded with 0s to make it a 13 digit number
            return TrackingModuleId + customerId.PadLeft(9, '0');
        }

        public static void TrackAction(this ITrackingService trackingProvider,
                                       string actionName,
                                       string customerId,
                                       string repositoryId,
                                       string catalogId,
                                       IDictionary<string, object> properties = null)
        {
            // A dictionary supplied by the caller is modified in place, and any existing module,
            // repositoryId or catalogId keys are overwritten.
            if (properties == null)
            {
                properties = new Dictionary<string, object>();
            }
            properties["module"] = TrackingModuleName;
            properties["repositoryId"] = repositoryId;
            properties["catalogId"] = catalogId;
            trackingProvider.TrackAction(actionName, GetServiceTrackingId(customerId), properties);
        }

        public static void TrackImportedEvents(this ITrackingService trackingProvider, IDictionary<string, object> payload)
        {
            IDictionary<string, object> properties = new Dictionary<string, object>
            {
                ["module"] = TrackingModuleName
            };

            // Payload entries are copied after "module" is set, so a payload key named "module"
            // replaces the standard value.
            foreach (var item in payload)
            {
                properties[item.Key] = item.Value;
            }

            // An empty customer id pads to nine zeros, so this event always uses the tracking id
            // "4891000000000".
            trackingProvider.TrackAction("ImportedEvents", GetServiceTrackingId(string.Empty), properties);
        }
    }
}
