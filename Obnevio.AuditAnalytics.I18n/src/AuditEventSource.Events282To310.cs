/*
 * Defines audit events 282 to 310 on an EventSource. Each event is a pair of methods. The [Event]
 * method checks IsEnabled for its own level, keyword and channel, then calls WriteEvent with the
 * same id and its arguments in declaration order. The [NonEvent] Log_ wrapper takes a string
 * array, pulls one value per slot through SafeGetMessage and forwards the values to the event
 * method. Warning and Informational events go to the Admin channel under keyword 0x01, and Verbose
 * events go to the Operational channel under keyword 0x02. Every event ends with stack_track and
 * attributes, so callers of the wrappers put those two values in the last two array slots.
 */
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Three values must agree: the id in this attribute, the Task cast from the same number
        /// and the first argument of WriteEvent below. EventSource matches a written payload to its
        /// metadata by the id passed to WriteEvent, and requires each id to belong to one method
        /// only.
        /// </summary>
        [Event(282, Level = EventLevel.Warning, Task = (EventTask)282, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_AUTHENTICATION_LOGOUT(string stack_track, string attributes)
        {
            // The check uses the same level, keyword and channel as the attribute. When no
            // listener wants Warning events under keyword 0x01 on Admin, the method returns here
            // and disabled logging costs only this test.
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                // Arguments follow the parameter list in order and count, because EventSource
                // names payload fields by position from the parameters. Reordering either side
                // would mislabel stack_track and attributes. Two strings bind to the
                // WriteEvent(int, string, string) overload.
                WriteEvent(282, stack_track, attributes);
            }
        }

        /// <summary>
        /// Without [NonEvent], EventSource would treat this public method as an event of its own
        /// and try to describe its string[] parameter in the manifest.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_AUTHENTICATION_LOGOUT(string[] parameters)
        {
            // Index 0 feeds stack_track and index 1 feeds attributes. The values go through the
            // guarded event method rather than straight to WriteEvent, so the enabled check still
            // applies.
            STR_WARN_AUTHENTICATION_LOGOUT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 283 uses the same Warning, Admin and 0x01 settings as 282. Only the id and Task
        /// differ, and WriteEvent below repeats 283.
        /// </summary>
        [Event(283, Level = EventLevel.Warning, Task = (EventTask)283, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_CACHE_REMOVE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(283, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_CACHE_REMOVE(string[] parameters)
        {
            // This wrapper asks SafeGetMessage only for indexes 0 and 1, mapping them to
            // stack_track and attributes of event 283.
            STR_WARN_CACHE_REMOVE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(284, Level = EventLevel.Warning, Task = (EventTask)284, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_CACHE_REPOSITORY_LIST(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(284, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_CACHE_REPOSITORY_LIST(string[] parameters)
        {
            // Indexes 0 and 1 become stack_track and attributes of event 284.
            STR_WARN_CACHE_REPOSITORY_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(285, Level = EventLevel.Warning, Task = (EventTask)285, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXCEPTION_CLEAN_LOCAL_FILE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                // This id must match the attribute above. Copying a neighbouring method and
                // changing only one of the two ids would send this payload under another event's
                // definition.
                WriteEvent(285, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_CLEAN_LOCAL_FILE(string[] parameters)
        {
            // Two-slot wrapper for event 285, same layout as the cache wrappers.
            STR_WARN_EXCEPTION_CLEAN_LOCAL_FILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// First event in this group with a leading event-specific field. parameter0 comes before
        /// stack_track and attributes, so the payload has three fields.
        /// </summary>
        [Event(286, Level = EventLevel.Warning, Task = (EventTask)286, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXCEPTION_PING_TEMP_FILE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                // Three strings select the WriteEvent(int, string, string, string) overload.
                // parameter0 becomes field 0 of the event.
                WriteEvent(286, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_PING_TEMP_FILE(string[] parameters)
        {
            // Traced for new[] { "x", "s", "a" }: SafeGetMessage is asked for index 0, 1 and 2 in
            // turn, and its results fill parameter0, stack_track and attributes. The shared
            // trailing pair therefore moves to slots 1 and 2 here.
            STR_WARN_EXCEPTION_PING_TEMP_FILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(287, Level = EventLevel.Warning, Task = (EventTask)287, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXPORT_CANCEL(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(287, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXPORT_CANCEL(string[] parameters)
        {
            // Two-slot wrapper for event 287; only indexes 0 and 1 are requested.
            STR_WARN_EXPORT_CANCEL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Unlike 285, event 288 carries an extra leading parameter0, so its wrapper reads three
        /// slots.
        /// </summary>
        [Event(288, Level = EventLevel.Warning, Task = (EventTask)288, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXPORT_CLEAN_LOCAL_FILE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(288, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXPORT_CLEAN_LOCAL_FILE(string[] parameters)
        {
            // Slot 0 is parameter0, and slots 1 and 2 are the trailing stack_track and attributes
            // pair.
            STR_WARN_EXPORT_CLEAN_LOCAL_FILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(289, Level = EventLevel.Warning, Task = (EventTask)289, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXPORT_TOKEN_EXPIRED(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(289, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXPORT_TOKEN_EXPIRED(string[] parameters)
        {
            // Two-slot wrapper for event 289.
            STR_WARN_EXPORT_TOKEN_EXPIRED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(290, Level = EventLevel.Warning, Task = (EventTask)290, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_GENERAL_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                // Payload order is parameter0, stack_track, attributes, matching the
                // three-parameter signature.
                WriteEvent(290, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_GENERAL_EXCEPTION(string[] parameters)
        {
            STR_WARN_GENERAL_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Four payload fields: user_id and customer_id lead, followed by the common trailing pair.
        /// </summary>
        [Event(291, Level = EventLevel.Warning, Task = (EventTask)291, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_IDENTITY_RETRIEVE_USERNAME(string user_id, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                // There is no typed WriteEvent overload for four strings, so this call binds to
                // WriteEvent(int, params object[]) and allocates an argument array. The IsEnabled
                // guard keeps that allocation off the path while the event is disabled.
                WriteEvent(291, user_id, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_IDENTITY_RETRIEVE_USERNAME(string[] parameters)
        {
            // Indexes 0 to 3 map to user_id, customer_id, stack_track and attributes. A caller
            // with only the trailing pair must still place it at 2 and 3.
            STR_WARN_IDENTITY_RETRIEVE_USERNAME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(292, Level = EventLevel.Warning, Task = (EventTask)292, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_SEARCH_DELETE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(292, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SEARCH_DELETE(string[] parameters)
        {
            // Two-slot wrapper for event 292.
            STR_WARN_SEARCH_DELETE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(293, Level = EventLevel.Warning, Task = (EventTask)293, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_SEARCH_RESULT_FORMAT(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(293, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SEARCH_RESULT_FORMAT(string[] parameters)
        {
            // Three slots: parameter0 at 0, then stack_track and attributes.
            STR_WARN_SEARCH_RESULT_FORMAT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 294 switches to the Operational channel, Verbose level and keyword 0x02. A
        /// listener enabled only for keyword 0x01, or only at Warning and above, does not receive
        /// it.
        /// </summary>
        [Event(294, Level = EventLevel.Verbose, Task = (EventTask)294, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_LFFTS_RESULT_OPTIONS(string search_result_id, string parameter1, string stack_track, string attributes)
        {
            // The guard must use Verbose, 0x02 and Operational to match the attribute. Reusing the
            // Admin warning check here would gate this event on the wrong conditions.
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                // Four strings, so the params object[] overload of WriteEvent is used here as
                // well.
                WriteEvent(294, search_result_id, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_LFFTS_RESULT_OPTIONS(string[] parameters)
        {
            // Slots 0 to 3 fill search_result_id, parameter1, stack_track and attributes.
            STR_DEBUG_LFFTS_RESULT_OPTIONS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(295, Level = EventLevel.Verbose, Task = (EventTask)295, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_LFFTS_RESULT_REMOVED(string search_result_id, string at_search_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                // search_result_id comes before at_search_id, both ahead of the trailing pair.
                // Swapping the two arguments would label each value with the other's name.
                WriteEvent(295, search_result_id, at_search_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_LFFTS_RESULT_REMOVED(string[] parameters)
        {
            // Index 0 is search_result_id and index 1 is at_search_id.
            STR_DEBUG_LFFTS_RESULT_REMOVED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(296, Level = EventLevel.Verbose, Task = (EventTask)296, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_LFFTS_SEARCH_FULL_QUERY(string at_search_id, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                WriteEvent(296, at_search_id, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_LFFTS_SEARCH_FULL_QUERY(string[] parameters)
        {
            // Slot 0 is at_search_id here, unlike event 295 where at_search_id sits in slot 1.
            STR_DEBUG_LFFTS_SEARCH_FULL_QUERY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Informational events such as 297 return to the Admin channel and keyword 0x01. A
        /// listener enabled only at Warning does not receive them, because Informational is more
        /// verbose than Warning.
        /// </summary>
        [Event(297, Level = EventLevel.Informational, Task = (EventTask)297, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_LFFTS_RESULT_RETRIEVE(string at_search_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(297, at_search_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_LFFTS_RESULT_RETRIEVE(string[] parameters)
        {
            // Three slots: at_search_id, stack_track, attributes.
            STR_INFO_LFFTS_RESULT_RETRIEVE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(298, Level = EventLevel.Informational, Task = (EventTask)298, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_LFFTS_SEARCH_SENT(string at_search_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(298, at_search_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_LFFTS_SEARCH_SENT(string[] parameters)
        {
            // Same three-slot layout as event 297, with at_search_id first.
            STR_INFO_LFFTS_SEARCH_SENT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 299 is a Warning on Admin, although it sits between Informational and Verbose
        /// search events. Its guard checks Warning to match.
        /// </summary>
        [Event(299, Level = EventLevel.Warning, Task = (EventTask)299, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_LFFTS_SEARCH_CANCELED(string at_search_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(299, at_search_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_LFFTS_SEARCH_CANCELED(string[] parameters)
        {
            // Three slots: at_search_id, stack_track, attributes.
            STR_WARN_LFFTS_SEARCH_CANCELED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(300, Level = EventLevel.Verbose, Task = (EventTask)300, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_SEARCH_STEPS(string search_step_id, string search_step_action, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                // search_step_id and search_step_action are written ahead of the trailing pair
                // through the object[] overload.
                WriteEvent(300, search_step_id, search_step_action, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_SEARCH_STEPS(string[] parameters)
        {
            // Slots 0 and 1 are the step id and action; slots 2 and 3 are the trailing pair.
            STR_DEBUG_SEARCH_STEPS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(301, Level = EventLevel.Warning, Task = (EventTask)301, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_WARN_EXCEPTION_UNHANDLED(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(301, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_UNHANDLED(string[] parameters)
        {
            // Four slots: parameter0, parameter1, stack_track, attributes.
            STR_WARN_EXCEPTION_UNHANDLED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(302, Level = EventLevel.Verbose, Task = (EventTask)302, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_REQUEST_METADATA_SRV(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                WriteEvent(302, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_REQUEST_METADATA_SRV(string[] parameters)
        {
            // Three slots: parameter0, then stack_track and attributes, for the Verbose event 302.
            STR_DEBUG_REQUEST_METADATA_SRV(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(303, Level = EventLevel.Verbose, Task = (EventTask)303, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_RMQ_EXCHANGE_OPERATION(string rmq_operation, string rmq_exchange, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                WriteEvent(303, rmq_operation, rmq_exchange, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_RMQ_EXCHANGE_OPERATION(string[] parameters)
        {
            // Slot 0 is rmq_operation and slot 1 is rmq_exchange, followed by the trailing pair.
            STR_DEBUG_RMQ_EXCHANGE_OPERATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(304, Level = EventLevel.Informational, Task = (EventTask)304, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_METADATA_SRV_RESPONSE_SUMMARY(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(304, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_METADATA_SRV_RESPONSE_SUMMARY(string[] parameters)
        {
            // Three-slot wrapper for the Informational event 304.
            STR_INFO_METADATA_SRV_RESPONSE_SUMMARY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 305 has the widest payload in this group: five fields, parameter0 to parameter2
        /// plus the trailing pair.
        /// </summary>
        [Event(305, Level = EventLevel.Informational, Task = (EventTask)305, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_SET_CRITICAL_VARIABLE(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                // Five strings go through the params object[] overload. Field order is parameter0,
                // parameter1, parameter2, stack_track, attributes.
                WriteEvent(305, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SET_CRITICAL_VARIABLE(string[] parameters)
        {
            // Traced: a five-element array yields indexes 0, 1 and 2 for parameter0 to parameter2,
            // and indexes 3 and 4 for stack_track and attributes.
            STR_INFO_SET_CRITICAL_VARIABLE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(306, Level = EventLevel.Informational, Task = (EventTask)306, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_BACKUP_MESSAGE_OF_CUSTOMER(string parameter0, string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(306, parameter0, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_BACKUP_MESSAGE_OF_CUSTOMER(string[] parameters)
        {
            // Slot 0 is parameter0 and slot 1 is customer_id, before the trailing pair.
            STR_INFO_BACKUP_MESSAGE_OF_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(307, Level = EventLevel.Informational, Task = (EventTask)307, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_START_BACK_UP(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(307, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_START_BACK_UP(string[] parameters)
        {
            // Two-slot wrapper for event 307, the only two-field Informational event here.
            STR_INFO_START_BACK_UP(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Same Verbose, Operational and 0x02 settings as event 303, with rmq_queue in place of
        /// rmq_exchange.
        /// </summary>
        [Event(308, Level = EventLevel.Verbose, Task = (EventTask)308, Channel = EventChannel.Operational, Keywords = (EventKeywords)0x02)]
        public void STR_DEBUG_RMQ_QUEUE_OPERATION(string rmq_operation, string rmq_queue, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)0x02, EventChannel.Operational))
            {
                WriteEvent(308, rmq_operation, rmq_queue, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_RMQ_QUEUE_OPERATION(string[] parameters)
        {
            // Slot 0 is rmq_operation and slot 1 is rmq_queue.
            STR_DEBUG_RMQ_QUEUE_OPERATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(309, Level = EventLevel.Informational, Task = (EventTask)309, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_PROFILE_SAVED(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(309, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_PROFILE_SAVED(string[] parameters)
        {
            // Three slots: data_source, stack_track, attributes.
            STR_INFO_PROFILE_SAVED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(310, Level = EventLevel.Informational, Task = (EventTask)310, Channel = EventChannel.Admin, Keywords = (EventKeywords)0x01)]
        public void STR_INFO_MIGRATION_PROFILE(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)0x01, EventChannel.Admin))
            {
                WriteEvent(310, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_MIGRATION_PROFILE(string[] parameters)
        {
            // Three slots as for event 309: data_source, stack_track, attributes.
            STR_INFO_MIGRATION_PROFILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
    }
}
