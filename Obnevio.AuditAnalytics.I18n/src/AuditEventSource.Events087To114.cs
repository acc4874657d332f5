namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    /// <summary>Provides an event source for I18n logging via ETW.</summary>
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_GENERAL_RETRY_START_CATALOG(string[] parameters)
        {
            // Array positions 0 and 1 map, in order, to the two event parameters. Reordering the
            // array silently swaps the logged values.
            STR_INFO_GENERAL_RETRY_START_CATALOG(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// STR_INFO_GENERAL_IS_STOPPED
        /// </summary>
        /// <para>msg: The service was stopped.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(87, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_GENERAL_IS_STOPPED, Channel = EventChannel.Admin)]
        public void STR_INFO_GENERAL_IS_STOPPED(string parameter0, string stack_track, string attributes)
        {
            // Guard with the same level, keyword and channel that the Event attribute declares, so
            // nothing is written unless a listener has turned on Informational events for the
            // admin keyword. If either side changes, change the other to match. Otherwise enabled
            // sessions can miss the event, or work is done for sessions that never asked for it.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // The id passed here must equal the id in the Event attribute (87). The arguments
                // must match the method's parameters in number, order and type. EventSource builds
                // its manifest from the signature and decodes payloads by position, so a mismatch
                // sends values to the wrong fields or raises an error at write time.
                WriteEvent(87, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_GENERAL_IS_STOPPED(string[] parameters)
        {
            // Index 0 is the message value, 1 the stack trace and 2 the attributes. This follows
            // the order of the event's parameters, so callers must build the array in that order.
            STR_INFO_GENERAL_IS_STOPPED(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_DEBUG_REPORTING_RECORD_FAILED_LFFTS_QUERY
        /// </summary>
        /// <para>msg: Failed to query filter/sort/text string. Indexing service may not be running or may not be running correctly.  Failing silently
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(88, Level = EventLevel.Verbose, Keywords = Keywords.DebugChannel, Task = Tasks.STR_DEBUG_REPORTING_RECORD_FAILED_LFFTS_QUERY, Channel = EventChannel.Operational)]
        public void STR_DEBUG_REPORTING_RECORD_FAILED_LFFTS_QUERY(string parameter0, string stack_track, string attributes)
        {
            // Verbose events go on the debug keyword and the Operational channel. The check must
            // repeat the values from the attribute above so the guard and the declared metadata
            // agree.
            if (IsEnabled(EventLevel.Verbose, Keywords.DebugChannel, EventChannel.Operational))
            {
                // This is three string arguments after the id, matching the three-string
                // WriteEvent overload. The id 88 must match the attribute.
                WriteEvent(88, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_DEBUG_REPORTING_RECORD_FAILED_LFFTS_QUERY(string[] parameters)
        {
            // Three slots are read. Extra entries in the array beyond index 2 are never read.
            STR_DEBUG_REPORTING_RECORD_FAILED_LFFTS_QUERY(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_DEBUG_PERFORMANCE_SEARCH_LFFTS
        /// </summary>
        /// <para>msg: Ran Lucene query in {0}ms Search Id: {2}
        /// </para>
        /// <param name="search_results">
        /// {0}
        /// Search results index
        /// </param>
        /// <param name="at_search_elapsed">
        /// {1}
        /// Elapsed time for Lucene search
        /// </param>
        /// <param name="at_search_id">
        /// {2}
        /// Search Id to match against integration server
        /// </param>
        /// <param name="parameter3">
        /// {3}
        /// Search nunber of hits
        /// </param>
        /// <param name="stack_track">
        /// {4}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {5}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(89, Level = EventLevel.Verbose, Keywords = Keywords.DebugChannel, Task = Tasks.STR_DEBUG_PERFORMANCE_SEARCH_LFFTS, Channel = EventChannel.Operational)]
        public void STR_DEBUG_PERFORMANCE_SEARCH_LFFTS(string search_results, string at_search_elapsed, string at_search_id, string parameter3, string stack_track, string attributes)
        {
            // This guard matters more here. WriteEvent has no overload for six strings, so the
            // call below goes through the params object[] overload, which allocates an array on
            // every call. Skipping it when no one listens avoids that cost.
            if (IsEnabled(EventLevel.Verbose, Keywords.DebugChannel, EventChannel.Operational))
            {
                // Six payload fields are written in declared order: results, elapsed, id, hits,
                // stack trace, attributes. The id 89 must stay equal to the attribute's id.
                WriteEvent(89, search_results, at_search_elapsed, at_search_id, parameter3, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_SEARCH_LFFTS(string[] parameters)
        {
            // Six positions map one to one onto the six event parameters. A caller array built for
            // an older, shorter layout would shift every later field.
            STR_DEBUG_PERFORMANCE_SEARCH_LFFTS(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4),
                SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// STR_INFO_REPORTING_ABANDON_LOCAL_DATA
        /// </summary>
        /// <para>msg: Abandoned local data for {0} and not writing to permanent report storage
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(90, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_ABANDON_LOCAL_DATA, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_ABANDON_LOCAL_DATA(string parameter0, string stack_track, string attributes)
        {
            // The admin keyword and Admin channel must be kept in step with the Event attribute on
            // this method.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // This is a three-string payload with id 90, which must match the attribute.
                WriteEvent(90, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_ABANDON_LOCAL_DATA(string[] parameters)
        {
            // Position 0 is the data description, then the stack trace and attributes.
            STR_INFO_REPORTING_ABANDON_LOCAL_DATA(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_INFO_REPORTING_DELETE_EXPIRED_FILE
        /// </summary>
        /// <para>msg: Deleted {0} expired reports in data source {1}.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(91, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_DELETE_EXPIRED_FILE, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_DELETE_EXPIRED_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // This is an Informational admin event. The guard repeats the attribute's level,
            // keyword and channel.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Four strings go through the object[] WriteEvent overload, so the guard above
                // also saves an allocation when disabled. The id 91 must match.
                WriteEvent(91, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_DELETE_EXPIRED_FILE(string[] parameters)
        {
            // Position 0 is the count and 1 the data source, as the message template orders them.
            // Stack trace and attributes follow at 2 and 3.
            STR_INFO_REPORTING_DELETE_EXPIRED_FILE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_INFO_REPORTING_DELETE_ORPHANED_FILE
        /// </summary>
        /// <para>msg: Deleted {0} orphaned reports in data source {1}.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(92, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_DELETE_ORPHANED_FILE, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_DELETE_ORPHANED_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // The guard values copy the Event attribute for id 92.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // This is a four-argument payload in declared order. The id must stay 92, and no
                // other event in this source may reuse it.
                WriteEvent(92, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_DELETE_ORPHANED_FILE(string[] parameters)
        {
            // Slots 0 to 3 map to count, data source, stack trace and attributes.
            STR_INFO_REPORTING_DELETE_ORPHANED_FILE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_INFO_REPORTING_GET_LOCAL_DATA
        /// </summary>
        /// <para>msg: Successfully retrieved local data for report {0} from data source {1}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(93, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_GET_LOCAL_DATA, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_GET_LOCAL_DATA(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Informational admin event with id 93. Keep this check aligned with the attribute.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Four values in parameter order. Reordering them here but not in the signature
                // would mislabel fields for consumers.
                WriteEvent(93, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_GET_LOCAL_DATA(string[] parameters)
        {
            // Slot 0 is the report and slot 1 the data source, followed by stack trace and
            // attributes.
            STR_INFO_REPORTING_GET_LOCAL_DATA(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_INFO_REPORTING_SET_FILE_CONTENTS
        /// </summary>
        /// <para>msg: Successfully stored the report {0} in data source {1}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(94, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_SET_FILE_CONTENTS, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_SET_FILE_CONTENTS(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // The guard mirrors the Event attribute for id 94.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Four-string payload whose positions must follow the method signature exactly.
                WriteEvent(94, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_SET_FILE_CONTENTS(string[] parameters)
        {
            // Slot 0 is the report and slot 1 the data source, then stack trace and attributes.
            STR_INFO_REPORTING_SET_FILE_CONTENTS(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_INFO_REPORTING_SKIP_FOLDER
        /// </summary>
        /// <para>msg: Folder {0} was skipped by the scheduler because it is marked for review
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(95, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_REPORTING_SKIP_FOLDER, Channel = EventChannel.Admin)]
        public void STR_INFO_REPORTING_SKIP_FOLDER(string parameter0, string stack_track, string attributes)
        {
            // Informational admin check for id 95, kept equal to the attribute.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Three strings match the fixed three-string overload, so no array is allocated.
                WriteEvent(95, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_REPORTING_SKIP_FOLDER(string[] parameters)
        {
            // Slot 0 is the folder, then stack trace and attributes.
            STR_INFO_REPORTING_SKIP_FOLDER(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_DEBUG_SCHEDULER_STARTED
        /// </summary>
        /// <para>msg: Started the task {0}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(96, Level = EventLevel.Verbose, Keywords = Keywords.DebugChannel, Task = Tasks.STR_DEBUG_SCHEDULER_STARTED, Channel = EventChannel.Operational)]
        public void STR_DEBUG_SCHEDULER_STARTED(string parameter0, string stack_track, string attributes)
        {
            // This is a Verbose debug event on the Operational channel. The guard must use those
            // same three values.
            if (IsEnabled(EventLevel.Verbose, Keywords.DebugChannel, EventChannel.Operational))
            {
                // The id 96 must match the attribute above.
                WriteEvent(96, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULER_STARTED(string[] parameters)
        {
            // Slot 0 is the task, then stack trace and attributes.
            STR_DEBUG_SCHEDULER_STARTED(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_WARN_SCHEDULER_SKIPPING
        /// </summary>
        /// <para>WARN: The scheduled task started because another is already running.
        /// </para>
        /// <param name="stack_track">
        /// {0}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {1}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(97, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_SCHEDULER_SKIPPING, Channel = EventChannel.Admin)]
        public void STR_WARN_SCHEDULER_SKIPPING(string stack_track, string attributes)
        {
            // This is a Warning on the admin keyword, so it is checked at Warning level, not
            // Informational.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // This event has no message value. Only the stack trace and attributes are
                // written, using the two-string overload.
                WriteEvent(97, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_SCHEDULER_SKIPPING(string[] parameters)
        {
            // Only two slots are read here: 0 is the stack trace and 1 the attributes. Unlike most
            // events in this source, there is no leading message value.
            STR_WARN_SCHEDULER_SKIPPING(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// STR_ERROR_THREADING_LOCK_REPOSITORY
        /// </summary>
        /// <para>Error:  Unable to acquire a lock on the report repository for {0}.  Aborting the  operation
        /// </para>
        /// <param name="data_source">
        /// {0}
        /// Data source on which the lock operation failed.
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(98, Level = EventLevel.Error, Keywords = Keywords.AdminChannel, Task = Tasks.STR_ERROR_THREADING_LOCK_REPOSITORY, Channel = EventChannel.Admin)]
        public void STR_ERROR_THREADING_LOCK_REPOSITORY(string data_source, string stack_track, string attributes)
        {
            // This is an Error-level admin event. The guard level must stay Error to match the
            // attribute.
            if (IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Payload order is data source, stack trace, attributes, with id 98.
                WriteEvent(98, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_ERROR_THREADING_LOCK_REPOSITORY(string[] parameters)
        {
            // Slot 0 must hold the data source whose lock failed.
            STR_ERROR_THREADING_LOCK_REPOSITORY(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_DEBUG_THREADING_LOCKED_BY_OTHERS
        /// </summary>
        /// <para>DEBUG:  Another process already has a lock on the report repos of {0}.  Aborting the operation
        /// </para>
        /// <param name="data_source">
        /// {0}
        /// Data source on which the lock operation failed.
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(99, Level = EventLevel.Verbose, Keywords = Keywords.DebugChannel, Task = Tasks.STR_DEBUG_THREADING_LOCKED_BY_OTHERS, Channel = EventChannel.Operational)]
        public void STR_DEBUG_THREADING_LOCKED_BY_OTHERS(string data_source, string stack_track, string attributes)
        {
            // Verbose debug check, matching the attribute for id 99.
            if (IsEnabled(EventLevel.Verbose, Keywords.DebugChannel, EventChannel.Operational))
            {
                // The payload is the data source, then the diagnostic fields. The id must stay 99.
                WriteEvent(99, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_DEBUG_THREADING_LOCKED_BY_OTHERS(string[] parameters)
        {
            // Slot 0 is the data source, 1 the stack trace and 2 the attributes.
            STR_DEBUG_THREADING_LOCKED_BY_OTHERS(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_ERROR_CONFIGURATION_TOKEN_NOT_SET
        /// </summary>
        /// <para>msg: The token for connecting to the web server has not been set.  Open the administration page
        /// </para>
        /// <param name="stack_track">
        /// {0}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {1}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(100, Level = EventLevel.Error, Keywords = Keywords.AdminChannel, Task = Tasks.STR_ERROR_CONFIGURATION_TOKEN_NOT_SET, Channel = EventChannel.Admin)]
        public void STR_ERROR_CONFIGURATION_TOKEN_NOT_SET(string stack_track, string attributes)
        {
            // This Error event carries no message value, only the two diagnostic fields.
            if (IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Two-string payload with id 100, matching the attribute.
                WriteEvent(100, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_TOKEN_NOT_SET(string[] parameters)
        {
            // Slot 0 is the stack trace and slot 1 the attributes. There is no message slot.
            STR_ERROR_CONFIGURATION_TOKEN_NOT_SET(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// STR_WARN_REPOSITORY_FAILED_RETRIEVE
        /// </summary>
        /// <para>msg: WARN: Failed to retrieve report {0} on datasource {1}.
        /// </para>
        /// <param name="data_source">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(101, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_REPOSITORY_FAILED_RETRIEVE, Channel = EventChannel.Admin)]
        public void STR_WARN_REPOSITORY_FAILED_RETRIEVE(string data_source, string parameter1, string stack_track, string attributes)
        {
            // Warning-level admin check for id 101.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Four strings go through the object[] overload in declared order.
                WriteEvent(101, data_source, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_REPOSITORY_FAILED_RETRIEVE(string[] parameters)
        {
            // Slots 0 to 3 follow the parameter order of the event method.
            STR_WARN_REPOSITORY_FAILED_RETRIEVE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_ERROR_THREADING_CLEAN_UP
        /// </summary>
        /// <para>Error: Trying to unlock the entire catalog failed
        /// </para>
        /// <param name="stack_track">
        /// {0}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {1}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(102, Level = EventLevel.Error, Keywords = Keywords.AdminChannel, Task = Tasks.STR_ERROR_THREADING_CLEAN_UP, Channel = EventChannel.Admin)]
        public void STR_ERROR_THREADING_CLEAN_UP(string stack_track, string attributes)
        {
            // This is an Error event with only diagnostic fields. The guard uses Error level.
            if (IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Two-string payload with id 102.
                WriteEvent(102, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_ERROR_THREADING_CLEAN_UP(string[] parameters)
        {
            // Slot 0 is the stack trace and slot 1 the attributes, with no message slot.
            STR_ERROR_THREADING_CLEAN_UP(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// STR_WARN_THREADING_UNLOCK
        /// </summary>
        /// <para>Warning:  Unable to clean up locks on consul server.  Lost consumul connection:  {0}
        /// </para>
        /// <param name="consul_session">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(103, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_THREADING_UNLOCK, Channel = EventChannel.Admin)]
        public void STR_WARN_THREADING_UNLOCK(string consul_session, string stack_track, string attributes)
        {
            // Warning-level admin check for id 103.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // The session value comes first, then the stack trace and attributes.
                WriteEvent(103, consul_session, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_THREADING_UNLOCK(string[] parameters)
        {
            // Slot 0 must hold the session value.
            STR_WARN_THREADING_UNLOCK(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_WARN_EXCEPTION_PARSING_TAIL
        /// </summary>
        /// <para>msg: WARN: Parsing tail file failed. File path: {0}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(104, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_EXCEPTION_PARSING_TAIL, Channel = EventChannel.Admin)]
        public void STR_WARN_EXCEPTION_PARSING_TAIL(string parameter0, string stack_track, string attributes)
        {
            // Warning-level admin check for id 104.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Three-string payload, where the first value is the file path.
                WriteEvent(104, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_PARSING_TAIL(string[] parameters)
        {
            // Slot 0 is the file path.
            STR_WARN_EXCEPTION_PARSING_TAIL(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_INFO_DATASOURCE_INITIALIZE
        /// </summary>
        /// <para>msg: Initializing data source {0}
        /// </para>
        /// <param name="data_source">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(105, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_DATASOURCE_INITIALIZE, Channel = EventChannel.Admin)]
        public void STR_INFO_DATASOURCE_INITIALIZE(string data_source, string stack_track, string attributes)
        {
            // Informational admin check for id 105.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Payload order is data source, stack trace, attributes.
                WriteEvent(105, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_DATASOURCE_INITIALIZE(string[] parameters)
        {
            // Slot 0 is the data source being initialized.
            STR_INFO_DATASOURCE_INITIALIZE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_INFO_DATASOURCE_REMOVE
        /// </summary>
        /// <para>msg: Removing data source {0}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(106, Level = EventLevel.Informational, Keywords = Keywords.AdminChannel, Task = Tasks.STR_INFO_DATASOURCE_REMOVE, Channel = EventChannel.Admin)]
        public void STR_INFO_DATASOURCE_REMOVE(string parameter0, string stack_track, string attributes)
        {
            // Informational admin check for id 106.
            if (IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Three-string payload with id 106.
                WriteEvent(106, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_INFO_DATASOURCE_REMOVE(string[] parameters)
        {
            // Slot 0 is the data source being removed.
            STR_INFO_DATASOURCE_REMOVE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_ERROR_ENCRYPTION_DECRYPT
        /// </summary>
        /// <para>msg: Error decrypting the configuration.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(107, Level = EventLevel.Error, Keywords = Keywords.AdminChannel, Task = Tasks.STR_ERROR_ENCRYPTION_DECRYPT, Channel = EventChannel.Admin)]
        public void STR_ERROR_ENCRYPTION_DECRYPT(string parameter0, string stack_track, string attributes)
        {
            // Error-level admin check for id 107.
            if (IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Three-string payload with id 107, matching the attribute.
                WriteEvent(107, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_ERROR_ENCRYPTION_DECRYPT(string[] parameters)
        {
            // Slots 0 to 2 map to the value, stack trace and attributes.
            STR_ERROR_ENCRYPTION_DECRYPT(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_WARN_SESSION_CLOSE
        /// </summary>
        /// <para>msg: Failed to sign out of current record repository session
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(108, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_SESSION_CLOSE, Channel = EventChannel.Admin)]
        public void STR_WARN_SESSION_CLOSE(string parameter0, string stack_track, string attributes)
        {
            // Warning-level admin check for id 108.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Three-string payload with id 108.
                WriteEvent(108, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_SESSION_CLOSE(string[] parameters)
        {
            // Slots 0 to 2 follow the parameter order.
            STR_WARN_SESSION_CLOSE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_WARN_INDEXING_SEND_REQUEST
        /// </summary>
        /// <para>msg: WARN: Indexing service returned {0} when trying to index report in catalog id: {1}.
        /// </para>
        /// <param name="catalog_id">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(109, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_INDEXING_SEND_REQUEST, Channel = EventChannel.Admin)]
        public void STR_WARN_INDEXING_SEND_REQUEST(string catalog_id, string parameter1, string stack_track, string attributes)
        {
            // Warning-level admin check for id 109.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Four strings go through the object[] overload. The order must match the
                // signature.
                WriteEvent(109, catalog_id, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_INDEXING_SEND_REQUEST(string[] parameters)
        {
            // Slots 0 to 3 map in order to the four event parameters.
            STR_WARN_INDEXING_SEND_REQUEST(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_WARN_CONSUL_CREATE_SESSION
        /// </summary>
        /// <para>msg: Failed to create a session with the consul server, exception message: {0}
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(110, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_CONSUL_CREATE_SESSION, Channel = EventChannel.Admin)]
        public void STR_WARN_CONSUL_CREATE_SESSION(string parameter0, string stack_track, string attributes)
        {
            // Warning-level admin check for id 110.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // The first value is the exception message text.
                WriteEvent(110, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_CONSUL_CREATE_SESSION(string[] parameters)
        {
            // Slot 0 carries the exception message.
            STR_WARN_CONSUL_CREATE_SESSION(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// STR_ERROR_CONFIGURATION_LOAD
        /// </summary>
        /// <para>msg: Error loading the configuration data.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="parameter2">
        /// {2}
        /// </param>
        /// <param name="stack_track">
        /// {3}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {4}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(111, Level = EventLevel.Error, Keywords = Keywords.AdminChannel, Task = Tasks.STR_ERROR_CONFIGURATION_LOAD, Channel = EventChannel.Admin)]
        public void STR_ERROR_CONFIGURATION_LOAD(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            // Error-level check. This event has five payload fields, so when enabled it takes the
            // allocating object[] overload.
            if (IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Five strings in declared order, with id 111.
                WriteEvent(111, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_LOAD(string[] parameters)
        {
            // Five slots are read, 0 to 4. Stack trace and attributes sit at 3 and 4 here, not at
            // 1 and 2 as in most events in this source.
            STR_ERROR_CONFIGURATION_LOAD(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// STR_WARN_EXCEPTION_PARSING_INVALID_CONTENT
        /// </summary>
        /// <para>msg: Unable to process the log entry in file {0} on line {1} because identification could not be provided.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(112, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_EXCEPTION_PARSING_INVALID_CONTENT, Channel = EventChannel.Admin)]
        public void STR_WARN_EXCEPTION_PARSING_INVALID_CONTENT(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Warning-level admin check for id 112.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // File first, then line, then the diagnostic fields.
                WriteEvent(112, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_PARSING_INVALID_CONTENT(string[] parameters)
        {
            // Slot 0 is the file and slot 1 the line number as text.
            STR_WARN_EXCEPTION_PARSING_INVALID_CONTENT(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_WARN_CATALOG_ALREADY_EXIST
        /// </summary>
        /// <para>msg: Failed to create catalog in the indexing service.  Catalog {0} already exists in repository {1}.
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="parameter1">
        /// {1}
        /// </param>
        /// <param name="stack_track">
        /// {2}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {3}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(113, Level = EventLevel.Warning, Keywords = Keywords.AdminChannel, Task = Tasks.STR_WARN_CATALOG_ALREADY_EXIST, Channel = EventChannel.Admin)]
        public void STR_WARN_CATALOG_ALREADY_EXIST(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Warning-level admin check for id 113.
            if (IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
            {
                // Catalog first, then repository, then the diagnostic fields.
                WriteEvent(113, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_WARN_CATALOG_ALREADY_EXIST(string[] parameters)
        {
            // Slot 0 is the catalog and slot 1 the repository.
            STR_WARN_CATALOG_ALREADY_EXIST(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// STR_DEBUG_PERFORMANCE_INDEXING
        /// </summary>
        /// <para>msg: Added {0} documents to the index
        /// </para>
        /// <param name="parameter0">
        /// {0}
        /// </param>
        /// <param name="stack_track">
        /// {1}
        /// StackTrace, will be hidden from GUI
        /// </param>
        /// <param name="attributes">
        /// {2}
        /// User supplied attributes, will be hidden from GUI, normally used for service diagnosis
        /// </param>
        [Event(114, Level = EventLevel.Verbose, Keywords = Keywords.DebugChannel, Task = Tasks.STR_DEBUG_PERFORMANCE_INDEXING, Channel = EventChannel.Operational)]
        public void STR_DEBUG_PERFORMANCE_INDEXING(string parameter0, string stack_track, string attributes)
        {
            // Verbose debug check for id 114, the highest id used in this source. A new event
            // needs an id not used here.
            if (IsEnabled(EventLevel.Verbose, Keywords.DebugChannel, EventChannel.Operational))
            {
                // Three-string payload with id 114.
                WriteEvent(114, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Logs the event using values taken from a string array.
        /// </summary>
        /// <param name="parameters">The event values, in parameter order.</param>
        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_INDEXING(string[] parameters)
        {
            // Slot 0 is the document count as text, followed by stack trace and attributes.
            STR_DEBUG_PERFORMANCE_INDEXING(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2));
        }
    }
}
