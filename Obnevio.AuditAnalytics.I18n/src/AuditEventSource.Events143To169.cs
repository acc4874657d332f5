/*
 * Declares events 143 through 169 of the audit event source, each as a pair. The first member of a
 * pair is a typed event method: it checks whether any listener wants its level, keyword and
 * channel, then calls WriteEvent with the same id. The second is a Log_ wrapper that takes a
 * string array and spreads it by position into the typed method's parameters. In every pair shown,
 * the last two fields are stack_track and attributes, so for an array of n entries, indices n-2
 * and n-1 carry those two. Setting events go to the Admin channel at Warning, Error or Critical,
 * and Diagnostic events go to Operational at Verbose.
 */
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// The id in Event(143) must equal the first WriteEvent argument, and Task repeats that
        /// number, so each event has its own task. With Message null, no format string goes into
        /// the manifest and consumers see only the raw payload fields. The IsEnabled arguments
        /// repeat the attribute's level, keyword and channel, so changing one without the other
        /// makes the check disagree with what listeners subscribed to. Four strings exceed the
        /// typed WriteEvent overloads, so this call uses the params object[] overload, which builds
        /// an array on every call.
        /// </summary>
        [Event(143, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)143)]
        public void STR_WARN_CONFIGURATION_LOCKDELAY_TOO_SMALL(string parameter0, string parameter1, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(143, parameter0, parameter1, stack_track, attributes); } }
        /// <summary>
        /// NonEvent keeps this public method out of the manifest; without it EventSource would take
        /// it for an event method. Indices map in order: for {"a","b","s","x"}, parameter0 is "a",
        /// parameter1 is "b", stack_track is "s" and attributes is "x". Each slot is read through
        /// SafeGetMessage rather than by direct indexing.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_LOCKDELAY_TOO_SMALL(string[] parameters) { STR_WARN_CONFIGURATION_LOCKDELAY_TOO_SMALL(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3)); }

        /// <summary>
        /// Three strings fit the WriteEvent(int, string, string, string) overload, so no payload
        /// array is built. The first field is named data_source, and the wrapper still fills it
        /// from index 0.
        /// </summary>
        [Event(144, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)144)]
        public void STR_WARN_IMPORT_S3_REPOSITORY_STATUS_NOT_EXIST(string data_source, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(144, data_source, stack_track, attributes); } }
        /// <summary>
        /// Expects three slots: the data source, then stack_track, then attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_IMPORT_S3_REPOSITORY_STATUS_NOT_EXIST(string[] parameters) { STR_WARN_IMPORT_S3_REPOSITORY_STATUS_NOT_EXIST(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Runs only when a listener has enabled Verbose for the Diagnostic keyword on the
        /// Operational channel; otherwise IsEnabled is false and WriteEvent is skipped. It carries
        /// only stack_track and attributes, through the two-string overload.
        /// </summary>
        [Event(145, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)145)]
        public void STR_DEBUG_IMPORT_S3_CANCEL_MONITORING(string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(145, stack_track, attributes); } }
        /// <summary>
        /// With two slots, index 0 is stack_track and index 1 is attributes, so an array built for
        /// a three-field event would put its leading value into stack_track.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_S3_CANCEL_MONITORING(string[] parameters) { STR_DEBUG_IMPORT_S3_CANCEL_MONITORING(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1)); }

        /// <summary>
        /// Has the same shape as event 145: Diagnostic, Verbose, Operational, with only stack_track
        /// and attributes.
        /// </summary>
        [Event(146, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)146)]
        public void STR_DEBUG_IMPORT_S3_FINISH_READING_MESSAGE_FROM_QUEUE(string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(146, stack_track, attributes); } }
        /// <summary>
        /// Reads indices 0 and 1 only, and ignores any later array entries.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_S3_FINISH_READING_MESSAGE_FROM_QUEUE(string[] parameters) { STR_DEBUG_IMPORT_S3_FINISH_READING_MESSAGE_FROM_QUEUE(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1)); }

        /// <summary>
        /// Carries one value ahead of stack_track and attributes, written through the three-string
        /// overload.
        /// </summary>
        [Event(147, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)147)]
        public void STR_DEBUG_IMPORT_S3_KEY_NOT_MATCH_PATTERN(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(147, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Index 0 goes to parameter0, and indices 1 and 2 go to stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_S3_KEY_NOT_MATCH_PATTERN(string[] parameters) { STR_DEBUG_IMPORT_S3_KEY_NOT_MATCH_PATTERN(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// EventSource takes the event name from the method name, so renaming this method changes
        /// the name consumers filter on even though id 148 stays.
        /// </summary>
        [Event(148, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)148)]
        public void STR_DEBUG_IMPORT_S3__DELETE_MESSAGE_FROM_QUEUE(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(148, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Uses the same three-slot mapping as the other single-value events.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_S3__DELETE_MESSAGE_FROM_QUEUE(string[] parameters) { STR_DEBUG_IMPORT_S3__DELETE_MESSAGE_FROM_QUEUE(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Setting keyword at Warning level on Admin. The attribute and the IsEnabled call both
        /// name these three, so they must change together.
        /// </summary>
        [Event(149, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)149)]
        public void STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_REPOSITORY_NAME(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(149, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots in the order of the typed parameters.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_REPOSITORY_NAME(string[] parameters) { STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_REPOSITORY_NAME(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Shares its signature with event 149 but keeps its own id and task, so listeners can tell
        /// the two apart without parsing the payload.
        /// </summary>
        [Event(150, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)150)]
        public void STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_VPC_ID(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(150, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_VPC_ID(string[] parameters) { STR_WARN_IMPORT_S3_KEY_NOT_CONTAIN_VPC_ID(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// A listener enabled at Warning also receives this Error event. EventLevel values run from
        /// Critical (1) to Verbose (5), and enabling a level includes every lower value.
        /// </summary>
        [Event(151, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)151)]
        public void STR_ERROR_DYNAMODB_FAILED_LOAD_DATA(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Error, Keywords.Setting, EventChannel.Admin )) { WriteEvent(151, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Fills the single value from index 0, then stack_track and attributes from indices 1 and
        /// 2.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_DYNAMODB_FAILED_LOAD_DATA(string[] parameters) { STR_ERROR_DYNAMODB_FAILED_LOAD_DATA(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// A two-field Verbose event with no value ahead of stack_track.
        /// </summary>
        [Event(152, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)152)]
        public void STR_DEBUG_DYNAMODB_RECORD_NOT_EXIST(string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(152, stack_track, attributes); } }
        /// <summary>
        /// Indices 0 and 1 become stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_DYNAMODB_RECORD_NOT_EXIST(string[] parameters) { STR_DEBUG_DYNAMODB_RECORD_NOT_EXIST(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1)); }

        /// <summary>
        /// Critical is the lowest EventLevel value above LogAlways, so any listener enabled on the
        /// Setting keyword and Admin channel passes the level check for this event.
        /// </summary>
        [Event(153, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Critical, Channel = EventChannel.Admin, Task = (EventTask)153)]
        public void STR_CRITICAL_DYNAMODB_TABLE_MISSING(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Critical, Keywords.Setting, EventChannel.Admin )) { WriteEvent(153, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_CRITICAL_DYNAMODB_TABLE_MISSING(string[] parameters) { STR_CRITICAL_DYNAMODB_TABLE_MISSING(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Carries a single value plus stack_track and attributes, through the three-string
        /// overload.
        /// </summary>
        [Event(154, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)154)]
        public void STR_WARN_QUERY_NOT_SUPPORTED(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(154, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots: the value, stack_track, then attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_QUERY_NOT_SUPPORTED(string[] parameters) { STR_WARN_QUERY_NOT_SUPPORTED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Four strings go through the object[] overload; the first field is named data_source.
        /// </summary>
        [Event(155, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)155)]
        public void STR_WARN_REPO_CONFIG_FAILED_TO_FETCH(string data_source, string parameter1, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(155, data_source, parameter1, stack_track, attributes); } }
        /// <summary>
        /// Maps four slots: data_source, parameter1, stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_REPO_CONFIG_FAILED_TO_FETCH(string[] parameters) { STR_WARN_REPO_CONFIG_FAILED_TO_FETCH(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3)); }

        /// <summary>
        /// Carries five fields, led by consul_session. Like every event here with more than three
        /// strings, it is written through the object[] overload.
        /// </summary>
        [Event(156, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)156)]
        public void STR_WARN_CONSUL_RENEW_SESSION(string consul_session, string parameter1, string parameter2, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(156, consul_session, parameter1, parameter2, stack_track, attributes); } }
        /// <summary>
        /// Index 0 is consul_session, 1 and 2 are the two values, 3 is stack_track and 4 is
        /// attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_CONSUL_RENEW_SESSION(string[] parameters) { STR_WARN_CONSUL_RENEW_SESSION(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4)); }

        /// <summary>
        /// A Verbose Diagnostic event with one value before the trailing pair.
        /// </summary>
        [Event(157, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)157)]
        public void STR_DEBUG_SCHEDULER_TASK_NORMAL_SKIP(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(157, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULER_TASK_NORMAL_SKIP(string[] parameters) { STR_DEBUG_SCHEDULER_TASK_NORMAL_SKIP(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// A Critical event carrying only stack_track and attributes, written through the
        /// two-string overload.
        /// </summary>
        [Event(158, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Critical, Channel = EventChannel.Admin, Task = (EventTask)158)]
        public void STR_CRITICAL_SERVICES_IMPORT_SERVICE_ABORTED(string stack_track, string attributes) { if (IsEnabled(EventLevel.Critical, Keywords.Setting, EventChannel.Admin )) { WriteEvent(158, stack_track, attributes); } }
        /// <summary>
        /// Maps two slots: stack_track, then attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_CRITICAL_SERVICES_IMPORT_SERVICE_ABORTED(string[] parameters) { STR_CRITICAL_SERVICES_IMPORT_SERVICE_ABORTED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1)); }

        /// <summary>
        /// A Warning event with the same two fields as event 158, but at a lower severity.
        /// </summary>
        [Event(159, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)159)]
        public void STR_WARN_IMPORT_PAUSED(string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(159, stack_track, attributes); } }
        /// <summary>
        /// Maps two slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_IMPORT_PAUSED(string[] parameters) { STR_WARN_IMPORT_PAUSED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1)); }

        /// <summary>
        /// Carries one value, then stack_track and attributes.
        /// </summary>
        [Event(160, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)160)]
        public void STR_DEBUG_IMPORT_DYNAMODB_UPDATE(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(160, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_DYNAMODB_UPDATE(string[] parameters) { STR_DEBUG_IMPORT_DYNAMODB_UPDATE(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Has consul_session and one more value before the trailing pair. Four strings send it
        /// through the object[] overload.
        /// </summary>
        [Event(161, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)161)]
        public void STR_DEBUG_CONSUL_SESSION_RENEWED(string consul_session, string parameter1, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(161, consul_session, parameter1, stack_track, attributes); } }
        /// <summary>
        /// Maps four slots: consul_session, parameter1, stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_CONSUL_SESSION_RENEWED(string[] parameters) { STR_DEBUG_CONSUL_SESSION_RENEWED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3)); }

        /// <summary>
        /// Uses the same five-field layout as event 156, but at Verbose on Operational rather than
        /// Warning on Admin.
        /// </summary>
        [Event(162, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)162)]
        public void STR_DEBUG_CONSUL_SESSION_TTL_CHANGED(string consul_session, string parameter1, string parameter2, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(162, consul_session, parameter1, parameter2, stack_track, attributes); } }
        /// <summary>
        /// Maps five slots, with stack_track at index 3 and attributes at index 4.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_CONSUL_SESSION_TTL_CHANGED(string[] parameters) { STR_DEBUG_CONSUL_SESSION_TTL_CHANGED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4)); }

        /// <summary>
        /// Six strings make this the widest payload in this range, so each enabled call builds a
        /// six-element object array before writing.
        /// </summary>
        [Event(163, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)163)]
        public void STR_ERROR_CONFIGURATION_REPOSITORY_INVALID_VALUE_FORMAT(string parameter0, string parameter1, string parameter2, string parameter3, string stack_track, string attributes) { if (IsEnabled(EventLevel.Error, Keywords.Setting, EventChannel.Admin )) { WriteEvent(163, parameter0, parameter1, parameter2, parameter3, stack_track, attributes); } }
        /// <summary>
        /// Indices 0 to 3 fill the four values, index 4 is stack_track and index 5 is attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_REPOSITORY_INVALID_VALUE_FORMAT(string[] parameters) { STR_ERROR_CONFIGURATION_REPOSITORY_INVALID_VALUE_FORMAT(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4), SafeGetMessage(parameters,5)); }

        /// <summary>
        /// Carries three values plus the trailing pair, written through the object[] overload.
        /// </summary>
        [Event(164, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)164)]
        public void STR_DEBUG_SCHEDULER_BYPASS_AUDIT_LOGS(string parameter0, string parameter1, string parameter2, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(164, parameter0, parameter1, parameter2, stack_track, attributes); } }
        /// <summary>
        /// Maps five slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULER_BYPASS_AUDIT_LOGS(string[] parameters) { STR_DEBUG_SCHEDULER_BYPASS_AUDIT_LOGS(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4)); }

        /// <summary>
        /// Carries one value, through the three-string overload.
        /// </summary>
        [Event(165, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)165)]
        public void STR_WARN_IMPORT_FILE_NOT_DOWNLOADED(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(165, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_IMPORT_FILE_NOT_DOWNLOADED(string[] parameters) { STR_WARN_IMPORT_FILE_NOT_DOWNLOADED(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Has the same shape as event 164: three values, then stack_track and attributes.
        /// </summary>
        [Event(166, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)166)]
        public void STR_DEBUG_SEARCH_CANCEL(string parameter0, string parameter1, string parameter2, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(166, parameter0, parameter1, parameter2, stack_track, attributes); } }
        /// <summary>
        /// Maps five slots, the same layout as the wrapper for event 164.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SEARCH_CANCEL(string[] parameters) { STR_DEBUG_SEARCH_CANCEL(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4)); }

        /// <summary>
        /// Carries one value, at Warning on Admin under the Setting keyword.
        /// </summary>
        [Event(167, Message = null, Keywords = Keywords.Setting, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)167)]
        public void STR_WARN_CONSUL_RELEASE_LOCK(string parameter0, string stack_track, string attributes) { if (IsEnabled(EventLevel.Warning, Keywords.Setting, EventChannel.Admin )) { WriteEvent(167, parameter0, stack_track, attributes); } }
        /// <summary>
        /// Maps three slots by position.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_CONSUL_RELEASE_LOCK(string[] parameters) { STR_WARN_CONSUL_RELEASE_LOCK(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2)); }

        /// <summary>
        /// Has data_source first, then one more value; four strings go through the object[]
        /// overload.
        /// </summary>
        [Event(168, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)168)]
        public void STR_DEBUG_ARCHIEVED_LOGS_RETRIEVE_SINCE(string data_source, string parameter1, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(168, data_source, parameter1, stack_track, attributes); } }
        /// <summary>
        /// Maps four slots: data_source, parameter1, stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_ARCHIEVED_LOGS_RETRIEVE_SINCE(string[] parameters) { STR_DEBUG_ARCHIEVED_LOGS_RETRIEVE_SINCE(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3)); }

        /// <summary>
        /// Highest id in this range. A new event needs an id not used anywhere else in the class,
        /// repeated in the Event attribute, in Task and in WriteEvent.
        /// </summary>
        [Event(169, Message = null, Keywords = Keywords.Diagnostic, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)169)]
        public void STR_DEBUG_AWS_S3_REQUESTS(string parameter0, string parameter1, string parameter2, string stack_track, string attributes) { if (IsEnabled(EventLevel.Verbose, Keywords.Diagnostic, EventChannel.Operational)) { WriteEvent(169, parameter0, parameter1, parameter2, stack_track, attributes); } }
        /// <summary>
        /// Maps five slots, three values then stack_track and attributes, matching the typed
        /// parameter order.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_AWS_S3_REQUESTS(string[] parameters) { STR_DEBUG_AWS_S3_REQUESTS(SafeGetMessage(parameters,0), SafeGetMessage(parameters,1), SafeGetMessage(parameters,2), SafeGetMessage(parameters,3), SafeGetMessage(parameters,4)); }

    }
}
