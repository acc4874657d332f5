using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// Records a named user or service action with its properties.
    /// </summary>
    public interface ITrackingService : IDisposable
    {
        void TrackAction(string actionName, string userId, IDictionary<string, object> properties = null);
    }
}
