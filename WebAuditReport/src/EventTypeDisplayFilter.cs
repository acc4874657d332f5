/*
 * Shows an event type name as its localized display name in the current UI culture, found by exact
 * EventName match in the report schema. Unknown names fall back to the raw value, and null gives
 * an empty string.
 */
using System;
using System.Globalization;

namespace WebAuditReport
{
    using Obnevio.AuditAnalytics.ProfileManager.Models;

    class EventTypeDisplayFilter : DisplayFilter
    {
        public EventTypeDisplayFilter() : base(DisplayFilterType.EVENT_TYPE)
        {
        }

        public override string FormatForCSV(OverallReportParams param, dynamic data, string fieldId = null)
        {
            if (data == null)
                return string.Empty;

            var event_ = Array.Find(param.Schema.EventTypes, type => type.EventName == data.ToString());
            return event_?.GetLocalizedDisplayName(CultureInfo.CurrentUICulture) ?? data.ToString();
        }
    }
}
