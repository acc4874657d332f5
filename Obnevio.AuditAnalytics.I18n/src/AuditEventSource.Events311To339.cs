/*
 * Declares audit events 311 through 339 on the partial EventSource class. Each event method writes
 * its string payload only when a listener has enabled that event's level, keyword and channel.
 * Most events have a [NonEvent] wrapper that takes a positional string array and passes each
 * element, through SafeGetMessage, into the typed method's parameters. Every event's payload ends
 * with stack_track and attributes, so the last two array positions of each wrapper feed those
 * fields. Admin events use AdminCategory on the Admin channel, while the Verbose events 312 and
 * 339 use OpsCategory on the Operational channel, so listeners can filter the two groups by
 * keyword bit.
 */
using Newtonsoft.Json;
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// The ID in the Event attribute, the ID passed to WriteEvent and the Task cast must stay
        /// equal. EventSource uses the ID given to WriteEvent to look up the event's metadata, so a
        /// mismatch would describe the payload with another event's schema. Task is set to the
        /// event's own number, which gives each event a separate task.
        /// </summary>
        [Event(311, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)311)]
        public void STR_ERROR_MIGRATION_PROFILE(string data_source, string customer_id, string stack_track, string attributes)
        {
            // The check repeats the attribute's level, keyword and channel, so WriteEvent and its
            // argument packing run only when some session wants this event. If the attribute
            // changes, this call must change with it, or the event will be skipped or tested
            // against the wrong filter.
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                // No typed overload takes four strings, so this call resolves to WriteEvent(int,
                // params object[]), which allocates an array on each call. The argument order must
                // match the parameter order, because EventSource maps payload fields to the
                // method's parameters by position.
                WriteEvent(311, data_source, customer_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// [NonEvent] stops EventSource from treating this public void method as an event of its
        /// own when it builds the manifest. Positions map as 0 data_source, 1 customer_id, 2
        /// stack_track, 3 attributes, so callers must fill the array in that order.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_PROFILE(string[] parameters) => this.STR_ERROR_MIGRATION_PROFILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// This is one of the two Verbose events in this block. It uses OpsCategory (0x10000) and
        /// the Operational channel, so a session enabled only for AdminCategory (0x8000) never
        /// receives it. The session must also be set to the Verbose level.
        /// </summary>
        [Event(312, Keywords = Keywords.OpsCategory, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)312)]
        public void STR_DEBUG_PROFILE_IMPORT_STATUS_UPDATED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OpsCategory, EventChannel.Operational))
            {
                // Three strings match EventSource's typed WriteEvent(int, string, string, string)
                // overload, which avoids the object array that the four- and six-argument events
                // allocate.
                WriteEvent(312, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Only indexes 0 to 2 are read: 0 parameter0, 1 stack_track, 2 attributes. Any elements
        /// past index 2 are ignored, so the caller's array layout must follow this event's three
        /// fields.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_PROFILE_IMPORT_STATUS_UPDATED(string[] parameters) => this.STR_DEBUG_PROFILE_IMPORT_STATUS_UPDATED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// This event has the same payload shape as event 316 and differs only in level, Error here
        /// and Warning there. A session filtering at Warning receives both events, while one
        /// filtering at Error receives only this one.
        /// </summary>
        [Event(313, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)313)]
        public void STR_ERROR_DYNAMODB_THROUGHPUT_EXCEEDED(string dynamo_table_name, string original_error, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                // The table name and the original error text are passed through unchanged as the
                // first two payload fields, ahead of the shared trailing pair.
                WriteEvent(313, dynamo_table_name, original_error, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_DYNAMODB_THROUGHPUT_EXCEEDED(string[] parameters) => this.STR_ERROR_DYNAMODB_THROUGHPUT_EXCEEDED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// Same four-field layout as 311 and 324: an identifier first, customer_id second, then
        /// stack_track and attributes.
        /// </summary>
        [Event(314, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)314)]
        public void STR_ERROR_MIGRATION_SAVED_REPORT_FAILED(string resource_id, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(314, resource_id, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_SAVED_REPORT_FAILED(string[] parameters) => this.STR_ERROR_MIGRATION_SAVED_REPORT_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// This is the largest payload in this block, with six strings. The two version strings sit
        /// between the identifiers and the trailing stack_track and attributes.
        /// </summary>
        [Event(315, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)315)]
        public void STR_ERROR_MIGRATION_SAVED_REPORT_TOO_OLD(string resource_id, string customer_id, string old_version, string current_version, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                // Six strings also go through the params object[] overload. Keep the order
                // resource_id, customer_id, old_version, current_version, stack_track, attributes
                // identical to the parameter list.
                WriteEvent(315, resource_id, customer_id, old_version, current_version, stack_track, attributes);
            }
        }

        /// <summary>
        /// Index 2 feeds old_version and index 3 feeds current_version, while indexes 4 and 5
        /// become stack_track and attributes. A caller that puts the stack trace at index 2 would
        /// have it logged as old_version.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_SAVED_REPORT_TOO_OLD(string[] parameters) => this.STR_ERROR_MIGRATION_SAVED_REPORT_TOO_OLD(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));

        /// <summary>
        /// The payload is identical to event 313 but at Warning level, so the same four-element
        /// array works with either Log_ wrapper.
        /// </summary>
        [Event(316, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)316)]
        public void STR_WARN_DYNAMODB_THROUGHPUT_EXCEEDED(string dynamo_table_name, string original_error, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(316, dynamo_table_name, original_error, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_DYNAMODB_THROUGHPUT_EXCEEDED(string[] parameters) => this.STR_WARN_DYNAMODB_THROUGHPUT_EXCEEDED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// response_status and api_action are typed as strings, so a caller holding a numeric
        /// status must convert it to text before calling this method.
        /// </summary>
        [Event(317, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)317)]
        public void STR_WARN_API_EXCEPTION(string response_status, string api_action, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(317, response_status, api_action, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_API_EXCEPTION(string[] parameters) => this.STR_WARN_API_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// An Error-level event with one free-form leading field, parameter0, placed before the two
        /// shared trailing fields.
        /// </summary>
        [Event(318, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)318)]
        public void STR_ERROR_UNHANDLED_API_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(318, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_UNHANDLED_API_EXCEPTION(string[] parameters) => this.STR_ERROR_UNHANDLED_API_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// A Warning on the Admin channel. A session filtering at Error level skips this event,
        /// even with AdminCategory enabled.
        /// </summary>
        [Event(319, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)319)]
        public void STR_WARN_AUDITLOG_INVALID(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(319, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_AUDITLOG_INVALID(string[] parameters) => this.STR_WARN_AUDITLOG_INVALID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Events 320, 321 and 335 share this layout, level and channel, so listeners can tell them
        /// apart only by event ID and task.
        /// </summary>
        [Event(320, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)320)]
        public void STR_ERROR_CONFIGURATION_DOMAIN_NOT_OPERATIONAL(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(320, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_DOMAIN_NOT_OPERATIONAL(string[] parameters) => this.STR_ERROR_CONFIGURATION_DOMAIN_NOT_OPERATIONAL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        [Event(321, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)321)]
        public void STR_ERROR_CONFIGURATION_REPOSITORY_VALIDATION_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(321, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_REPOSITORY_VALIDATION_FAILED(string[] parameters) => this.STR_ERROR_CONFIGURATION_REPOSITORY_VALIDATION_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Events 322 and 323 have the same Warning and Admin settings and the same three-field
        /// layout. In a trace, only the event ID distinguishes them.
        /// </summary>
        [Event(322, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)322)]
        public void STR_WARN_FAILED_GET_LOG_INFO(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(322, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_FAILED_GET_LOG_INFO(string[] parameters) => this.STR_WARN_FAILED_GET_LOG_INFO(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        [Event(323, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)323)]
        public void STR_WARN_INVESTIGATION(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(323, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_INVESTIGATION(string[] parameters) => this.STR_WARN_INVESTIGATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Same Error level, keyword and four-field layout as 311, so the event ID is the only
        /// thing that separates the two in a listener.
        /// </summary>
        [Event(324, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)324)]
        public void STR_ERROR_PROFILE_CORRECTION(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(324, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_PROFILE_CORRECTION(string[] parameters) => this.STR_ERROR_PROFILE_CORRECTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// This is a Warning with the same data_source and customer_id fields as 311 and 324, so
        /// one array shape serves all three wrappers.
        /// </summary>
        [Event(325, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)325)]
        public void STR_WARN_RABBITMQ_SKIP_AS_NULL(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(325, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_RABBITMQ_SKIP_AS_NULL(string[] parameters) => this.STR_WARN_RABBITMQ_SKIP_AS_NULL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// An Informational event like this one reaches a session enabled at Informational or
        /// Verbose, but not a session set to Warning or Error.
        /// </summary>
        [Event(326, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)326)]
        public void STR_INFO_PROFILE_UPDATE_CATALOG_NAME(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(326, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_PROFILE_UPDATE_CATALOG_NAME(string[] parameters) => this.STR_INFO_PROFILE_UPDATE_CATALOG_NAME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// catalog_path takes the first payload position. This method writes it exactly as given
        /// and applies no check of its own.
        /// </summary>
        [Event(327, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)327)]
        public void STR_ERROR_LFFTS_CATALOG_PATH_NOT_EXIST(string catalog_path, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(327, catalog_path, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFFTS_CATALOG_PATH_NOT_EXIST(string[] parameters) => this.STR_ERROR_LFFTS_CATALOG_PATH_NOT_EXIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Another Error event with a single leading field. It shares the Admin settings used by
        /// the other Error events here, so filtering by keyword alone cannot separate it from them.
        /// </summary>
        [Event(328, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)328)]
        public void STR_ERROR_LFFTS_CONNECTION(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(328, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFFTS_CONNECTION(string[] parameters) => this.STR_ERROR_LFFTS_CONNECTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Events 329, 330 and 338 use the same Informational and Admin settings, each with one
        /// leading field before the trailing pair.
        /// </summary>
        [Event(329, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)329)]
        public void STR_INFO_CATALOG_REPLACED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(329, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_CATALOG_REPLACED(string[] parameters) => this.STR_INFO_CATALOG_REPLACED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        [Event(330, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)330)]
        public void STR_INFO_CATALOG_SXS(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(330, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_CATALOG_SXS(string[] parameters) => this.STR_INFO_CATALOG_SXS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Carries only the two trailing fields, so its payload holds no event-specific data beyond
        /// the event ID itself.
        /// </summary>
        [Event(331, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)331)]
        public void STR_INFO_SCHEDULER_START(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                // Two strings match the typed WriteEvent(int, string, string) overload, so this
                // call needs no object array.
                WriteEvent(331, stack_track, attributes);
            }
        }

        /// <summary>
        /// Only indexes 0 and 1 are read: 0 becomes stack_track and 1 becomes attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_SCHEDULER_START(string[] parameters) => this.STR_INFO_SCHEDULER_START(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));

        /// <summary>
        /// Mirrors event 331 with the next ID, so listeners tell start and stop apart only by ID
        /// 331 versus 332.
        /// </summary>
        [Event(332, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)332)]
        public void STR_INFO_SCHEDULER_STOP(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(332, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEDULER_STOP(string[] parameters) => this.STR_INFO_SCHEDULER_STOP(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));

        /// <summary>
        /// parameter0 and parameter1 fill the first two payload positions. Event 334 repeats this
        /// shape, so a four-element array fits either wrapper.
        /// </summary>
        [Event(333, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)333)]
        public void STR_INFO_UPGRADE_REPORT(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(333, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Four positions map as 0 parameter0, 1 parameter1, 2 stack_track, 3 attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_UPGRADE_REPORT(string[] parameters) => this.STR_INFO_UPGRADE_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        [Event(334, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)334)]
        public void STR_INFO_UPGRADE_REPORT_SUCCESS(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(334, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_UPGRADE_REPORT_SUCCESS(string[] parameters) => this.STR_INFO_UPGRADE_REPORT_SUCCESS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));

        /// <summary>
        /// This Error event shares its layout with 320 and 321 under the same Admin keyword and
        /// channel.
        /// </summary>
        [Event(335, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)335)]
        public void STR_ERROR_CONFIGURATION_INVALID_REPORT_STORAGE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(335, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_REPORT_STORAGE(string[] parameters) => this.STR_ERROR_CONFIGURATION_INVALID_REPORT_STORAGE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// A Warning event with only the two trailing fields. It has the same shape as 331 and 332
        /// but a different level, so a Warning-level session sees it but not those two.
        /// </summary>
        [Event(336, Keywords = Keywords.AdminCategory, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)336)]
        public void STR_WARN_ERRORPAGE_TRANSFORM(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(336, stack_track, attributes);
            }
        }

        /// <summary>
        /// Reads indexes 0 and 1 into stack_track and attributes. A longer array leaves any further
        /// elements unused.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_ERRORPAGE_TRANSFORM(string[] parameters) => this.STR_WARN_ERRORPAGE_TRANSFORM(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));

        /// <summary>
        /// An Error event with one leading field. The Log_ wrapper below reads three array
        /// positions, in parameter order.
        /// </summary>
        [Event(337, Keywords = Keywords.AdminCategory, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)337)]
        public void STR_ERROR_DATASOURCE_UNSUPPORTED_TYPE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(337, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_DATASOURCE_UNSUPPORTED_TYPE(string[] parameters) => this.STR_ERROR_DATASOURCE_UNSUPPORTED_TYPE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// Informational under AdminCategory, unlike the other event with the same prefix, 339,
        /// which is Verbose under OpsCategory.
        /// </summary>
        [Event(338, Keywords = Keywords.AdminCategory, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)338)]
        public void STR_INFO_LFFTS_INIT_HIGHLEVEL_TEMPLATE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminCategory, EventChannel.Admin))
            {
                WriteEvent(338, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_LFFTS_INIT_HIGHLEVEL_TEMPLATE(string[] parameters) => this.STR_INFO_LFFTS_INIT_HIGHLEVEL_TEMPLATE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));

        /// <summary>
        /// This is the second Verbose event, again under OpsCategory and the Operational channel,
        /// with a search identifier as its first field.
        /// </summary>
        [Event(339, Keywords = Keywords.OpsCategory, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)339)]
        public void STR_DEBUG_LFFTS_REMOVE_CACHE(string at_search_id, string stack_track, string attributes)
        {
            // As with event 312, the Verbose level in this check means a session set to
            // Informational or any more severe level skips the WriteEvent call entirely.
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OpsCategory, EventChannel.Operational))
            {
                // The argument order at_search_id, stack_track, attributes matches the parameter
                // order, which EventSource relies on to name the payload fields.
                WriteEvent(339, at_search_id, stack_track, attributes);
            }
        }
    #region EventSourceKeywords
    /// <summary>
    /// Keywords can be used for filtering specific event types and also to group related events together.
    /// </summary>
    public static partial class Keywords
    {
        /// <summary>
        /// Events that are of interest to Admins.
        /// </summary>
        public const EventKeywords AdminCategory = (EventKeywords)0x8000L;

        /// <summary>
        /// Events for operational channels; the Verbose events use this keyword. Keyword values are
        /// bit flags, so a new keyword needs the next unused power of two, such as 0x20000L, to keep
        /// filtering separate.
        /// </summary>
        public const EventKeywords OpsCategory = (EventKeywords)0x10000L;
    }
    #endregion
    }
}
