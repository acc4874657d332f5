/*
 * Declares one slice of a partial EventSource: twenty-nine events whose ids run from 253 to 281,
 * each id used once, grouped by severity into debug, warning, info and critical/error regions.
 * Each event is a pair of methods. The typed event method checks IsEnabled for its own level,
 * keyword and channel, then calls WriteEvent with the same id. The NonEvent Log_ wrapper takes a
 * string array, reads each slot by index through SafeGetMessage, and passes the results on in
 * order. The typed methods define each event's payload, and the wrappers let callers supply it as
 * a plain array.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : EventSource
    {
        #region Debug Logs
        /// <summary>
        /// Debug events share Verbose level, keyword bit 2 and the Operational channel, with Task
        /// set equal to the id. EventSource builds its manifest from this attribute and the method
        /// signature, so the id given to WriteEvent and the order and count of the strings passed
        /// must match both.
        /// </summary>
        [Event(253, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)253)]
        public void STR_DEBUG_SCHEMA_DUPLICATE_DEFINITION(string parameter0, string stack_track, string attributes)
        {
            // (EventChannel)17 is EventChannel.Operational, so this gate asks for exactly the
            // level, keyword and channel the attribute declares. If one side is edited without the
            // other, the gate tests a different combination than the declared event. When no
            // listener wants this combination, WriteEvent is skipped entirely.
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(253, parameter0, stack_track, attributes);
        }

        /// <summary>
        /// NonEvent stops EventSource from treating this public void method as an event of its own,
        /// which would add it to the manifest alongside the real event.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEMA_DUPLICATE_DEFINITION(string[] parameters)
        {
            // Slots map by position: parameters[0] feeds parameter0, [1] stack_track and [2]
            // attributes. Slots past index 2 are never read.
            STR_DEBUG_SCHEMA_DUPLICATE_DEFINITION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Same payload shape as 253: one leading field, then stack_track and attributes, sent
        /// under id 254.
        /// </summary>
        [Event(254, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)254)]
        public void STR_DEBUG_SCHEMA_MISSING_PROPERTY_DEFINITION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(254, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_SCHEMA_MISSING_PROPERTY_DEFINITION(string[] parameters)
        {
            // Index layout is identical to the 253 wrapper, so the same three-slot array works for
            // either event.
            STR_DEBUG_SCHEMA_MISSING_PROPERTY_DEFINITION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This event has no leading field, so its payload is only stack_track and attributes.
        /// </summary>
        [Event(258, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)258)]
        public void STR_DEBUG_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(258, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(string[] parameters)
        {
            // Here parameters[0] becomes stack_track, not a message. An array laid out for a
            // three-field event such as 253 would shift every value by one slot, and its last slot
            // would be dropped.
            STR_DEBUG_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// One leading field plus stack_track and attributes, at Verbose on the Operational channel
        /// like the rest of this region.
        /// </summary>
        [Event(259, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)259)]
        public void STR_DEBUG_REQUEST_TO_ACS(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(259, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_REQUEST_TO_ACS(string[] parameters)
        {
            STR_DEBUG_REQUEST_TO_ACS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Six string fields: four leading values, then stack_track and attributes.
        /// </summary>
        [Event(263, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)263)]
        public void STR_DEBUG_WEBSTORAGE_PERFORMANCE(string webstorage_elapsed, string webstorage_opt_type, string webstorage_opt_name, string parameter3, string stack_track, string attributes)
        {
            // WriteEvent has no six-string overload, so this call resolves to the params object[]
            // overload, which builds an array on every call. The IsEnabled gate keeps that cost
            // off the path when the event is off.
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(263, webstorage_elapsed, webstorage_opt_type, webstorage_opt_name, parameter3, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_WEBSTORAGE_PERFORMANCE(string[] parameters)
        {
            // For an array {e, t, n, p, s, a}, e becomes webstorage_elapsed, t
            // webstorage_opt_type, n webstorage_opt_name, p parameter3, s stack_track and a
            // attributes. Reordering the event's parameters requires the same reordering here.
            STR_DEBUG_WEBSTORAGE_PERFORMANCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Two-field event like 258; only stack_track and attributes are carried.
        /// </summary>
        [Event(267, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)267)]
        public void STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(267, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(string[] parameters)
        {
            // Slot 0 is stack_track and slot 1 is attributes; nothing else is read.
            STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// at_search_elapsed is carried as a string like every other field in this file, so callers
        /// format the elapsed value before logging.
        /// </summary>
        [Event(271, Keywords = (EventKeywords)2, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)271)]
        public void STR_DEBUG_PERFORMANCE_SEARCH(string at_search_elapsed, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2, (EventChannel)17))
                WriteEvent(271, at_search_elapsed, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_SEARCH(string[] parameters)
        {
            // parameters[0] becomes at_search_elapsed, [1] stack_track and [2] attributes.
            STR_DEBUG_PERFORMANCE_SEARCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        #endregion


        #region Warning Logs
        /// <summary>
        /// Every event outside the debug region uses keyword bit 1 and the Admin channel, and only
        /// the level differs. Ids here are grouped by severity rather than by number, so a new id
        /// must be checked against all regions, not just its neighbours.
        /// </summary>
        [Event(255, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)255)]
        public void STR_WARN_CUSTOMER_FAILED_LIST(string parameter0, string stack_track, string attributes)
        {
            // (EventChannel)16 is EventChannel.Admin, matching the attribute's Channel, and
            // Warning matches its Level.
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(255, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_CUSTOMER_FAILED_LIST(string[] parameters)
        {
            STR_WARN_CUSTOMER_FAILED_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Four string fields, so WriteEvent again falls to the params object[] overload; no
        /// four-string overload exists.
        /// </summary>
        [Event(268, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)268)]
        public void STR_WARN_DATASOURCE_FAILED_TO_LOAD_FROM_CLAIMS(string username, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(268, username, customer_id, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_DATASOURCE_FAILED_TO_LOAD_FROM_CLAIMS(string[] parameters)
        {
            // Slots 0 to 3 map to username, customer_id, stack_track and attributes in that order.
            STR_WARN_DATASOURCE_FAILED_TO_LOAD_FROM_CLAIMS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Same shape as 268 minus username: customer_id, stack_track, attributes.
        /// </summary>
        [Event(269, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)269)]
        public void STR_WARN_DATASOURCE_FAILED_TO_LOAD_LIST(string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(269, customer_id, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_DATASOURCE_FAILED_TO_LOAD_LIST(string[] parameters)
        {
            STR_WARN_DATASOURCE_FAILED_TO_LOAD_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Id 264 sits here although 263 is in the debug region. Numeric neighbours are not
        /// necessarily in the same region.
        /// </summary>
        [Event(264, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)264)]
        public void STR_WARN_EXPORT_FAILED(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(264, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_EXPORT_FAILED(string[] parameters)
        {
            // Two-slot wrapper: [0] stack_track, [1] attributes.
            STR_WARN_EXPORT_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// One leading field, stack_track and attributes at Warning level on the Admin channel.
        /// </summary>
        [Event(265, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)265)]
        public void STR_WARN_RABBITMQ_MESSAGE_INVALID(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(265, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_RABBITMQ_MESSAGE_INVALID(string[] parameters)
        {
            STR_WARN_RABBITMQ_MESSAGE_INVALID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Two-field event; the payload carries no value beyond stack_track and attributes.
        /// </summary>
        [Event(266, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)266)]
        public void STR_WARN_CREATE_RABBITMQ_MODEL_NULL(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(266, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_CREATE_RABBITMQ_MODEL_NULL(string[] parameters)
        {
            STR_WARN_CREATE_RABBITMQ_MODEL_NULL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// legacy_url travels as the first payload field, ahead of stack_track and attributes.
        /// </summary>
        [Event(273, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)273)]
        public void STR_WARN_LEGACY_URL_FAILED(string legacy_url, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(273, legacy_url, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_LEGACY_URL_FAILED(string[] parameters)
        {
            // parameters[0] becomes legacy_url, [1] stack_track and [2] attributes.
            STR_WARN_LEGACY_URL_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }


        /// <summary>
        /// Two-field event with the same gate as the other warnings.
        /// </summary>
        [Event(274, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)274)]
        public void STR_WARN_REPORT_NAME_IS_BLANK(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(274, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_REPORT_NAME_IS_BLANK(string[] parameters)
        {
            STR_WARN_REPORT_NAME_IS_BLANK(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Four fields: report_name, data_source, stack_track and attributes.
        /// </summary>
        [Event(275, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)275)]
        public void STR_WARN_REPORT_NAME_NOT_FOUND(string report_name, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(275, report_name, data_source, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_REPORT_NAME_NOT_FOUND(string[] parameters)
        {
            // For an array {r, d, s, a}, SafeGetMessage's result for r becomes report_name, d
            // data_source, s stack_track and a attributes. A three-slot array meant for 276 would
            // put stack_track into data_source.
            STR_WARN_REPORT_NAME_NOT_FOUND(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// report_name plus stack_track and attributes, the same shape as 273 under a different id.
        /// </summary>
        [Event(276, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)276)]
        public void STR_WARN_REPORT_NAME_NOT_SUPPORTED(string report_name, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(276, report_name, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_REPORT_NAME_NOT_SUPPORTED(string[] parameters)
        {
            STR_WARN_REPORT_NAME_NOT_SUPPORTED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Last warning event: one leading field, stack_track, attributes.
        /// </summary>
        [Event(277, Keywords = (EventKeywords)1, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)277)]
        public void STR_WARN_RESOURCE_NOT_FOUND(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
                WriteEvent(277, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_RESOURCE_NOT_FOUND(string[] parameters)
        {
            STR_WARN_RESOURCE_NOT_FOUND(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        #endregion



        #region Info Logs
        /// <summary>
        /// Informational events keep the Admin channel and keyword bit 1 used by warnings and
        /// errors; only the Level differs.
        /// </summary>
        [Event(256, Keywords = (EventKeywords)1, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)256)]
        public void STR_INFO_REMOVED_GENERAL_DATASOURCE(string customer_id, string stack_track, string attributes)
        {
            // The gate passes EventLevel.Informational to match the attribute. Any level change
            // must be made both here and in the attribute.
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
                WriteEvent(256, customer_id, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_INFO_REMOVED_GENERAL_DATASOURCE(string[] parameters)
        {
            STR_INFO_REMOVED_GENERAL_DATASOURCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Payload layout is identical to 256; only the event id, and so the manifest entry, tells
        /// them apart.
        /// </summary>
        [Event(257, Keywords = (EventKeywords)1, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)257)]
        public void STR_INFO_REMOVE_GENERAL_DATASOURCE(string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
                WriteEvent(257, customer_id, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_INFO_REMOVE_GENERAL_DATASOURCE(string[] parameters)
        {
            // parameters[0] becomes customer_id, [1] stack_track and [2] attributes, as in the 256
            // wrapper.
            STR_INFO_REMOVE_GENERAL_DATASOURCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Five string fields, which send WriteEvent through the params object[] overload.
        /// </summary>
        [Event(270, Keywords = (EventKeywords)1, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)270)]
        public void STR_INFO_SAVEDREPORT_MIGRATION(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
                WriteEvent(270, parameter0, parameter1, parameter2, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_INFO_SAVEDREPORT_MIGRATION(string[] parameters)
        {
            // Slots 0 to 2 feed parameter0 through parameter2, slot 3 stack_track and slot 4
            // attributes.
            STR_INFO_SAVEDREPORT_MIGRATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// Two-field event at Informational level.
        /// </summary>
        [Event(272, Keywords = (EventKeywords)1, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)272)]
        public void STR_INFO_CHART_SEND_REQUEST(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
                WriteEvent(272, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_INFO_CHART_SEND_REQUEST(string[] parameters)
        {
            // Two-slot wrapper; slots past index 1 are not read.
            STR_INFO_CHART_SEND_REQUEST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        #endregion
        



        #region Critical & Error Logs
        /// <summary>
        /// This region mixes two levels: 260 and 278 are Critical and the rest are Error. Each gate
        /// must repeat its own event's level, not a single value for the whole region.
        /// </summary>
        [Event(260, Keywords = (EventKeywords)1, Level = EventLevel.Critical, Channel = EventChannel.Admin, Task = (EventTask)260)]
        public void STR_CRITICAL_DBSERVICE_REGISTER_ENDPOINT(string stack_track, string attributes)
        {
            // Critical is the most severe level, so a listener enabled at any level on keyword 1
            // and the Admin channel receives this event.
            if (IsEnabled(EventLevel.Critical, (EventKeywords)1, (EventChannel)16))
                WriteEvent(260, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_CRITICAL_DBSERVICE_REGISTER_ENDPOINT(string[] parameters)
        {
            STR_CRITICAL_DBSERVICE_REGISTER_ENDPOINT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// One leading field at Critical level. Its id 278 falls between the Error ids used below.
        /// </summary>
        [Event(278, Keywords = (EventKeywords)1, Level = EventLevel.Critical, Channel = EventChannel.Admin, Task = (EventTask)278)]
        public void STR_CRITICAL_GENERAL_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Critical, (EventKeywords)1, (EventChannel)16))
                WriteEvent(278, parameter0, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_CRITICAL_GENERAL_EXCEPTION(string[] parameters)
        {
            STR_CRITICAL_GENERAL_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Six string fields: fts_exception, fts_error_code, two positional fields, then
        /// stack_track and attributes.
        /// </summary>
        [Event(261, Keywords = (EventKeywords)1, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)261)]
        public void STR_ERROR_LFFTS_FAILED_TO_SEARCH(string fts_exception, string fts_error_code, string parameter2, string parameter3, string stack_track, string attributes)
        {
            // As with 263, six strings resolve to the params object[] overload, and the gate
            // avoids building that array when the event is off.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
                WriteEvent(261, fts_exception, fts_error_code, parameter2, parameter3, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_ERROR_LFFTS_FAILED_TO_SEARCH(string[] parameters)
        {
            // Slots 0 to 5 map in signature order, so stack_track is at index 4 and attributes at
            // index 5.
            STR_ERROR_LFFTS_FAILED_TO_SEARCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// data_source leads the payload, ahead of stack_track and attributes.
        /// </summary>
        [Event(262, Keywords = (EventKeywords)1, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)262)]
        public void STR_ERROR_MANAGEMENT_REPOSITORY_EXIST(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
                WriteEvent(262, data_source, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_ERROR_MANAGEMENT_REPOSITORY_EXIST(string[] parameters)
        {
            // parameters[0] becomes data_source, [1] stack_track and [2] attributes.
            STR_ERROR_MANAGEMENT_REPOSITORY_EXIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Two-field event at Error level.
        /// </summary>
        [Event(279, Keywords = (EventKeywords)1, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)279)]
        public void STR_ERROR_EXPORT_DOWNLOAD_FAILED(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
                WriteEvent(279, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_ERROR_EXPORT_DOWNLOAD_FAILED(string[] parameters)
        {
            STR_ERROR_EXPORT_DOWNLOAD_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// 280 and 281 have identical signatures and gates, so only the id passed to WriteEvent
        /// distinguishes them.
        /// </summary>
        [Event(280, Keywords = (EventKeywords)1, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)280)]
        public void STR_ERROR_SEARCH(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
                WriteEvent(280, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_ERROR_SEARCH(string[] parameters)
        {
            STR_ERROR_SEARCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Highest id in this file; WriteEvent's id must match this attribute's 281.
        /// </summary>
        [Event(281, Keywords = (EventKeywords)1, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)281)]
        public void STR_ERROR_SEARCH_RESULT(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
                WriteEvent(281, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_ERROR_SEARCH_RESULT(string[] parameters)
        {
            // As with every wrapper here, argument order must mirror the event method's
            // parameters; if the method gains a field, the indices shift.
            STR_ERROR_SEARCH_RESULT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        #endregion
    }
}
