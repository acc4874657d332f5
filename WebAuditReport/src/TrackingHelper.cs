/*
 * Holds one process-wide ITrackingService and the extension methods that send tracked actions
 * through it. TrackingService stays null until Initialize runs, and later calls to Initialize
 * return early. Each action's payload is stamped with the module name and repository id.
 * TrackAction derives its tracking id from the fixed module id plus the customer id, while
 * TrackUserAction passes the caller's user id unchanged.
 */
using System.Collections.Generic;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;

namespace WebAuditReport
{
    internal static class TrackingHelper
    {
        internal const string TrackingModuleName = "Audit Trail Web Server";
        internal const string TrackingModuleId = "7528";

        internal static ITrackingService TrackingService { get; private set; }

        public static void Initialize(string lfTrackingKey = null, string lfTrackingEnv = null)
        {
            if (TrackingService != null)
            {
                return;
            }
            LogHelper.Log(ResourceWrapper.InfoTrackingEnabled, TrackingModuleName);
            TrackingService = new EtwTrackingService(TrackingModuleName);
        }

        public static void Cleanup()
        {
            var trackingService = TrackingService;
            if (trackingService == null)
            {
                return;
            }
            // TrackingService is not reset after disposal, so a later Initialize call still sees
            // it set and creates no new service.
            FrameworkHelper.SafeDispose(trackingService);
        }

        internal static string GetServiceTrackingId(string customerId)
        {
            return GetServiceTrackingId(TrackingModuleId, customerId);
        }

        internal static string GetServiceTrackingId(string userId, string customerId)
        {
            // The customer id is left-padded with zeros to nine characters and appended: "7528"
            // and "123" give "7528000000123". Longer ids are kept whole.
            return userId + customerId.PadLeft(9, '0');
        }

        /// <summary>
        /// A caller's dictionary is modified in place, and any existing "module" and "repositoryId"
        /// entries are overwritten.
        /// </summary>
        private static IDictionary<string, object>
            GetPayLoad(string repositoryId, IDictionary<string, object> payload)
        {
            if (payload == null)
            {
                payload = new Dictionary<string, object>();
            }
            payload["module"] = TrackingModuleName;
            payload["repositoryId"] = repositoryId;
            return payload;
        }

        public static void TrackAction(this ITrackingService trackingService, string actionName,
            string customerId, string repositoryId, IDictionary<string, object> payload = null)
        {
            // The tracking id comes from the module id and customer id, not from any user.
            trackingService.TrackAction(actionName, GetServiceTrackingId(customerId),
                GetPayLoad(repositoryId, payload));
        }

        public static void TrackUserAction(this ITrackingService trackingService, string actionName,
            string userId, string repositoryId, IDictionary<string, object> payload = null)
        {
            trackingService.TrackAction(actionName, userId, GetPayLoad(repositoryId, payload));
        }
    }
}
