/*
 * Defines audit events 452 to 478 on an EventSource-derived logger, each as a pair of methods. The
 * [Event] method holds the id, level, keyword, channel and task that the runtime puts into the
 * event manifest. It checks IsEnabled for that same combination and then calls WriteEvent with its
 * strings in declaration order. The [NonEvent] Log_ wrapper takes a loose string array, reads slot
 * i through SafeGetMessage and passes it as the event method's i-th parameter, so callers must
 * fill the array in the event's parameter order. Here the ServerErrors events go to the Admin
 * channel, and the Debug events go to the Operational channel at Verbose level.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Marked NonEvent so that EventSource does not treat this public params method as an event
        /// of its own when it builds the manifest. It only adapts a positional array to the typed
        /// event method.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_UPLOADED_LIST(params string[] parameters)
        {
            // Forwards slots 0, 1 and 2 of the caller's array as the three arguments, in that
            // order. Whatever SafeGetMessage returns for a slot is the value that gets logged.
            STR_INFO_SCHEMA_MIGRATION_UPLOADED_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 452 is a Warning under the ServerErrors keyword on the Admin channel. Three things
        /// must stay in step: the id here, the id passed to WriteEvent below and the parameter
        /// list. EventSource builds the manifest from this signature and matches payload values to
        /// it by position.
        /// </summary>
        [Event(452, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_SCHEMA_MIGRATION_CUSTOMER_DELETED)]
        public void STR_WARN_SCHEMA_MIGRATION_CUSTOMER_DELETED(string data_source, string customer_id, string stack_track, string attributes)
        {
            // The guard uses the same level, keyword and channel as the attribute, so the payload
            // is built only when a listener asked for this combination. With four strings,
            // WriteEvent falls to its object-array overload, which allocates on every call, and
            // this check skips that work when nobody listens.
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                // Arguments go in parameter order: data_source, customer_id, stack_track,
                // attributes.
                WriteEvent(452, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_CUSTOMER_DELETED(params string[] parameters)
        {
            // Example: passing "src", "c42", "trace", "attrs" yields data_source "src",
            // customer_id "c42", stack_track "trace" and attributes "attrs". If the caller swaps
            // the first two, they are swapped in the logged event too, because nothing here checks
            // meaning.
            STR_WARN_SCHEMA_MIGRATION_CUSTOMER_DELETED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 453 is a debug event at Verbose level, under the Debug keyword, on the Operational
        /// channel. A session enabled only at Warning, or only for ServerErrors, never receives it.
        /// </summary>
        [Event(453, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = Tasks.STR_DEBUG_CATALOG_NOT_INITIALIZED)]
        public void STR_DEBUG_CATALOG_NOT_INITIALIZED(string stack_track, string attributes)
        {
            // Two strings fit a typed WriteEvent overload, so here the check mainly skips the
            // write call when the Debug keyword at Verbose is off.
            if (IsEnabled(EventLevel.Verbose,Keywords.Debug,EventChannel.Operational))
            {
                WriteEvent(453, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_CATALOG_NOT_INITIALIZED(params string[] parameters)
        {
            // Only slots 0 and 1 are read, so any further entries in the array are ignored.
            STR_DEBUG_CATALOG_NOT_INITIALIZED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 454 shares its name stem and its three-string layout with event 478. This one is
        /// routed as a Warning on the Admin channel, while 478 is Verbose debug output on
        /// Operational.
        /// </summary>
        [Event(454, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_MIGRATE_REPORT_FAIL)]
        public void STR_WARN_MIGRATE_REPORT_FAIL(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(454, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MIGRATE_REPORT_FAIL(params string[] parameters)
        {
            // Slot 0 becomes parameter0, slot 1 becomes stack_track and slot 2 becomes attributes.
            STR_WARN_MIGRATE_REPORT_FAIL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 455 has the same layout and routing as 454 and differs only in id and task.
        /// Listeners tell the two apart by event id or task, not by payload shape.
        /// </summary>
        [Event(455, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_MIGRATE_REPORT_PARTLY_FAIL)]
        public void STR_WARN_MIGRATE_REPORT_PARTLY_FAIL(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(455, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MIGRATE_REPORT_PARTLY_FAIL(params string[] parameters)
        {
            STR_WARN_MIGRATE_REPORT_PARTLY_FAIL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 456 is logged at Error, while 457 and 458, which carry similar counts, are
        /// Informational. A listener enabled at Error receives only this one of the three.
        /// </summary>
        [Event(456, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_SCHEMA_MIGRATION_EVENT_COUNT)]
        public void STR_ERROR_SCHEMA_MIGRATION_EVENT_COUNT(string original_total_count, string total_count, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                // Six strings are written, with original_total_count ahead of total_count, the
                // reverse of event 458.
                WriteEvent(456, original_total_count, total_count, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_EVENT_COUNT(params string[] parameters)
        {
            // Slot 0 must hold the original count and slot 1 the current count. The wrapper copies
            // positions without regard to meaning.
            STR_ERROR_SCHEMA_MIGRATION_EVENT_COUNT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Informational events here still use the ServerErrors keyword. A listener filtering on
        /// that keyword gets them alongside the warnings and errors, unless its level excludes
        /// Informational.
        /// </summary>
        [Event(457, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT)]
        public void STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT(string original_total_count, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(457, original_total_count, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT(params string[] parameters)
        {
            // Five slots, 0 to 4, map to original_total_count, data_source, customer_id,
            // stack_track and attributes.
            STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// Event 458 puts total_count before original_total_count. A caller switching between 456
        /// and 458 must reorder its array to match.
        /// </summary>
        [Event(458, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT_INDEXED)]
        public void STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT_INDEXED(string total_count, string original_total_count, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(458, total_count, original_total_count, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT_INDEXED(params string[] parameters)
        {
            STR_INFO_SCHEMA_MIGRATION_EVENT_COUNT_INDEXED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Events 459 and 460 have identical parameter lists and differ only in level: Error for
        /// 459 and Informational for 460.
        /// </summary>
        [Event(459, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_SCHEMA_MIGRATION_EVENTS_IN_RANGE)]
        public void STR_ERROR_SCHEMA_MIGRATION_EVENTS_IN_RANGE(string event_count, string ori_event_count, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(459, event_count, ori_event_count, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_EVENTS_IN_RANGE(params string[] parameters)
        {
            // Reads six slots, 0 through 5: event_count comes from slot 0 and ori_event_count from
            // slot 1.
            STR_ERROR_SCHEMA_MIGRATION_EVENTS_IN_RANGE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Informational twin of 459. A listener at Informational level receives both events, while
        /// one at Error level receives only 459.
        /// </summary>
        [Event(460, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_SCHEMA_MIGRATION_EVENTS_IN_RANGE)]
        public void STR_INFO_SCHEMA_MIGRATION_EVENTS_IN_RANGE(string event_count, string ori_event_count, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(460, event_count, ori_event_count, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_EVENTS_IN_RANGE(params string[] parameters)
        {
            STR_INFO_SCHEMA_MIGRATION_EVENTS_IN_RANGE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Event 461 is an Error with one free-form parameter0 ahead of the shared stack_track and
        /// attributes pair.
        /// </summary>
        [Event(461, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_DOWNLOAD_S3_FAILED)]
        public void STR_ERROR_DOWNLOAD_S3_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(461, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_DOWNLOAD_S3_FAILED(params string[] parameters)
        {
            STR_ERROR_DOWNLOAD_S3_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 462 logs catalog_id and end_date as plain strings, so any date formatting happens
        /// before the value reaches this method.
        /// </summary>
        [Event(462, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_CATALOG_OLDEST_ARCHIVE)]
        public void STR_INFO_CATALOG_OLDEST_ARCHIVE(string catalog_id, string end_date, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(462, catalog_id, end_date, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_CATALOG_OLDEST_ARCHIVE(params string[] parameters)
        {
            // Slot 1 supplies end_date, which is written between catalog_id and stack_track.
            STR_INFO_CATALOG_OLDEST_ARCHIVE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 463 takes five strings, and the third one, parameter2, is written between
        /// catalog_id and stack_track.
        /// </summary>
        [Event(463, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_SCHEMA_MIGRATION_VALIDATION_ADDITIONAL)]
        public void STR_INFO_SCHEMA_MIGRATION_VALIDATION_ADDITIONAL(string shadow_catalog_id, string catalog_id, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(463, shadow_catalog_id, catalog_id, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_VALIDATION_ADDITIONAL(params string[] parameters)
        {
            // Slots 0 to 4 map in order to shadow_catalog_id, catalog_id, parameter2, stack_track
            // and attributes.
            STR_INFO_SCHEMA_MIGRATION_VALIDATION_ADDITIONAL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// Event 464 is a Warning on ServerErrors and Admin with a single parameter0 value.
        /// </summary>
        [Event(464, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_FAILED_DELETE_LOG_FILE)]
        public void STR_WARN_FAILED_DELETE_LOG_FILE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(464, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_FAILED_DELETE_LOG_FILE(params string[] parameters)
        {
            STR_WARN_FAILED_DELETE_LOG_FILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 465 is Verbose debug output and, like the other Debug events here, is written to
        /// the Operational channel.
        /// </summary>
        [Event(465, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = Tasks.STR_DEBUG_VALIDATION_EXPORT_TYPE_MULTIPLE_SOURCES)]
        public void STR_DEBUG_VALIDATION_EXPORT_TYPE_MULTIPLE_SOURCES(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose,Keywords.Debug,EventChannel.Operational))
            {
                WriteEvent(465, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_VALIDATION_EXPORT_TYPE_MULTIPLE_SOURCES(params string[] parameters)
        {
            STR_DEBUG_VALIDATION_EXPORT_TYPE_MULTIPLE_SOURCES(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 466 carries only stack_track and attributes, so those two strings are its whole
        /// payload.
        /// </summary>
        [Event(466, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = Tasks.STR_DEBUG_VALIDATION_EXPORT_COLUMNS_COUNT)]
        public void STR_DEBUG_VALIDATION_EXPORT_COLUMNS_COUNT(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose,Keywords.Debug,EventChannel.Operational))
            {
                WriteEvent(466, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_VALIDATION_EXPORT_COLUMNS_COUNT(params string[] parameters)
        {
            STR_DEBUG_VALIDATION_EXPORT_COLUMNS_COUNT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Events 467 to 469 are Errors with the same three-string layout, so only the id and task
        /// tell them apart in the output.
        /// </summary>
        [Event(467, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_CATALOG_SXS_FAILED_START)]
        public void STR_ERROR_CATALOG_SXS_FAILED_START(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(467, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CATALOG_SXS_FAILED_START(params string[] parameters)
        {
            STR_ERROR_CATALOG_SXS_FAILED_START(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(468, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_CATALOG_SXS_FAILED_SWITCH)]
        public void STR_ERROR_CATALOG_SXS_FAILED_SWITCH(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(468, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CATALOG_SXS_FAILED_SWITCH(params string[] parameters)
        {
            STR_ERROR_CATALOG_SXS_FAILED_SWITCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 469 keeps the Error level and Admin channel of its neighbours 467 and 468.
        /// </summary>
        [Event(469, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_CATALOG_SXS_STATUS_CORRUPTED)]
        public void STR_ERROR_CATALOG_SXS_STATUS_CORRUPTED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(469, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CATALOG_SXS_STATUS_CORRUPTED(params string[] parameters)
        {
            STR_ERROR_CATALOG_SXS_STATUS_CORRUPTED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 470 uses the same three-string layout as 467 to 469 but is logged at Warning
        /// level.
        /// </summary>
        [Event(470, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_CATALOG_SXS_FAILED_DELETE)]
        public void STR_WARN_CATALOG_SXS_FAILED_DELETE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(470, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_CATALOG_SXS_FAILED_DELETE(params string[] parameters)
        {
            STR_WARN_CATALOG_SXS_FAILED_DELETE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 471 is Informational, and its first value is named data_source instead of
        /// parameter0.
        /// </summary>
        [Event(471, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_REQUEST_REINDEX)]
        public void STR_INFO_REQUEST_REINDEX(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(471, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_REQUEST_REINDEX(params string[] parameters)
        {
            STR_INFO_REQUEST_REINDEX(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 472 is a Warning whose first value is repository_name.
        /// </summary>
        [Event(472, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_VALIDATION_SOURCE_ID_FORMAT)]
        public void STR_WARN_VALIDATION_SOURCE_ID_FORMAT(string repository_name, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(472, repository_name, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_VALIDATION_SOURCE_ID_FORMAT(params string[] parameters)
        {
            STR_WARN_VALIDATION_SOURCE_ID_FORMAT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 473 takes reports_count as a string, so the caller must format the count before
        /// passing it.
        /// </summary>
        [Event(473, Keywords = Keywords.ServerErrors, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = Tasks.STR_INFO_REPORT_MOVING)]
        public void STR_INFO_REPORT_MOVING(string reports_count, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(473, reports_count, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_REPORT_MOVING(params string[] parameters)
        {
            // Slot 0 is reports_count and slot 1 is data_source, unlike event 471, where
            // data_source is slot 0.
            STR_INFO_REPORT_MOVING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 474 is an Error with no event-specific value, only stack_track and attributes.
        /// </summary>
        [Event(474, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_CONFIGURATION_CHART)]
        public void STR_ERROR_CONFIGURATION_CHART(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(474, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_CHART(params string[] parameters)
        {
            STR_ERROR_CONFIGURATION_CHART(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 475 is a Warning with the same two-string payload as 474.
        /// </summary>
        [Event(475, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_MIGRATION_FAILED_TO_CLEANUP_PREVIEW_ASSETS)]
        public void STR_WARN_MIGRATION_FAILED_TO_CLEANUP_PREVIEW_ASSETS(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(475, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MIGRATION_FAILED_TO_CLEANUP_PREVIEW_ASSETS(params string[] parameters)
        {
            STR_WARN_MIGRATION_FAILED_TO_CLEANUP_PREVIEW_ASSETS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 476 has four strings, so, as with 452, the guard avoids the object-array
        /// WriteEvent path when no listener wants Warning on ServerErrors and Admin.
        /// </summary>
        [Event(476, Keywords = Keywords.ServerErrors, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = Tasks.STR_WARN_MIGRATION_FAILED_TO_DELETE_OLD_CATALOG)]
        public void STR_WARN_MIGRATION_FAILED_TO_DELETE_OLD_CATALOG(string catalog_id, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(476, catalog_id, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MIGRATION_FAILED_TO_DELETE_OLD_CATALOG(params string[] parameters)
        {
            // Slot 0 is catalog_id and slot 1 is data_source, followed by stack_track and
            // attributes.
            STR_WARN_MIGRATION_FAILED_TO_DELETE_OLD_CATALOG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 477 is an Error carrying one parameter0 value.
        /// </summary>
        [Event(477, Keywords = Keywords.ServerErrors, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = Tasks.STR_ERROR_LFFTS_VERSION)]
        public void STR_ERROR_LFFTS_VERSION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error,Keywords.ServerErrors,EventChannel.Admin))
            {
                WriteEvent(477, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFFTS_VERSION(params string[] parameters)
        {
            STR_ERROR_LFFTS_VERSION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 478 is the Verbose, Debug-keyword counterpart of 454 on the Operational channel. A
        /// caller that wants both outputs has to call both wrappers.
        /// </summary>
        [Event(478, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = Tasks.STR_DEBUG_MIGRATE_REPORT_FAIL)]
        public void STR_DEBUG_MIGRATE_REPORT_FAIL(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose,Keywords.Debug,EventChannel.Operational))
            {
                WriteEvent(478, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_MIGRATE_REPORT_FAIL(params string[] parameters)
        {
            // As with the other three-slot wrappers, slots 0 to 2 map by position to parameter0,
            // stack_track and attributes.
            STR_DEBUG_MIGRATE_REPORT_FAIL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

    }
}
