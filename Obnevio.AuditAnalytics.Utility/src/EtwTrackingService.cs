/*
 * Records user actions as one JSON log entry through LogHelper, adding the module, user and
 * timestamp.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.Utility;

public class EtwTrackingService : ITrackingService
{
    private string ModuleName { get; }

    public EtwTrackingService(
        string moduleName)
    {
        ModuleName = moduleName;
    }

    public void TrackAction(string actionName, string userId, IDictionary<string, object> properties = null)
    {
        // A supplied dictionary is changed in place: these four keys overwrite any caller entries
        // of the same name. The timestamp is local time in the current culture's format.
        properties ??= new Dictionary<string, object>();
        properties["module"] = ModuleName;
        properties["action"] = actionName;
        properties["userId"] = userId;
        properties["timestamp"] = DateTime.Now.ToString();
        LogHelper.Log(ResourceWrapper.InfoTrackingTrack, JsonConvert.SerializeObject(properties));
    }

    public void TrackActionWithPerformance(string actionName, string trackId, IDictionary<string, object> metricsAndPayload)
    {
        TrackAction(actionName, trackId, metricsAndPayload);
    }

    public void Dispose()
    {
    }
}
