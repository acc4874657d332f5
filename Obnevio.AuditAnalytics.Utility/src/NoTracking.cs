/*
 * Implements ITrackingService with empty methods, so calls through it record nothing and Dispose
 * releases nothing.
 */
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.Utility
{
    public sealed class NoTracking : ITrackingService
    {
        public void TrackAction(string actionName, string userId, IDictionary<string, object> properties = null)
        {
        }

        public void TrackActionWithPerformance(string actionName, string trackId, IDictionary<string, object> metricsAndPayload)
        {
        }

        public void Dispose()
        {
        }
    }
}
