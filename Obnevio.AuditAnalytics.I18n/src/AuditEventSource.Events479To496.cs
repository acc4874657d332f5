/*
 * Declares audit events 479 through 496 on one process-wide EventSource and gives callers two ways
 * to raise each. Every event has a typed method that checks IsEnabled for the same level, keyword
 * and channel as its attribute, then passes its arguments to WriteEvent in declared order under
 * the same ID. Each event also has a NonEvent Log_ wrapper that takes a string array and fills the
 * arguments by position through SafeGetMessage. Callers reach both through the Logger property,
 * which builds the single instance lazily behind a private constructor.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    using System;
    using System.Diagnostics.Tracing;
    using Obnevio.AuditAnalytics.I18n.Properties;

    
    public sealed partial class AuditEventSource : System.Diagnostics.Tracing.EventSource
    {
        
        /// <summary>
        /// Holds the one instance handed out by Logger. Nothing is built until Logger is first
        /// read. A Lazy&lt;T&gt; built from only a factory uses thread-safe ExecutionAndPublication
        /// mode, so concurrent first reads still run the private constructor once.
        /// </summary>
        private static readonly System.Lazy<AuditEventSource> logger = new System.Lazy<AuditEventSource>(() => new AuditEventSource());
    
        /// <summary>
        /// EventSource finds keywords by this exact nested class name. Each value is its own bit,
        /// so a listener can combine them in a mask. A new keyword needs the next unused power of
        /// two, which here is 0x20000.
        /// </summary>
        public static partial class Keywords
        {
            /// <summary>
            /// AdminChannel and OperationalChannel are the keywords the events below pair with the
            /// Admin and Operational channels. Each event's attribute and its IsEnabled guard use
            /// the same pair, so a listener filtering by keyword must include bit 1 to get Admin
            /// events and bit 2 to get Operational ones.
            /// </summary>
            public const System.Diagnostics.Tracing.EventKeywords AdminChannel = ((System.Diagnostics.Tracing.EventKeywords)(1L));
            public const System.Diagnostics.Tracing.EventKeywords OperationalChannel = ((System.Diagnostics.Tracing.EventKeywords)(2L));
            public const System.Diagnostics.Tracing.EventKeywords DebugChannel = ((System.Diagnostics.Tracing.EventKeywords)(4L));
            public const System.Diagnostics.Tracing.EventKeywords PerformanceTracing = ((System.Diagnostics.Tracing.EventKeywords)(8L));
            public const System.Diagnostics.Tracing.EventKeywords General = ((System.Diagnostics.Tracing.EventKeywords)(16L));
            public const System.Diagnostics.Tracing.EventKeywords Debug = ((System.Diagnostics.Tracing.EventKeywords)(32L));
            public const System.Diagnostics.Tracing.EventKeywords Setting = ((System.Diagnostics.Tracing.EventKeywords)(64L));
            public const System.Diagnostics.Tracing.EventKeywords Diagnostic = ((System.Diagnostics.Tracing.EventKeywords)(128L));
            public const System.Diagnostics.Tracing.EventKeywords Info = ((System.Diagnostics.Tracing.EventKeywords)(256L));
            public const System.Diagnostics.Tracing.EventKeywords Performance = ((System.Diagnostics.Tracing.EventKeywords)(512L));
            public const System.Diagnostics.Tracing.EventKeywords Operation = ((System.Diagnostics.Tracing.EventKeywords)(1024L));
            public const System.Diagnostics.Tracing.EventKeywords App = ((System.Diagnostics.Tracing.EventKeywords)(2048L));
            public const System.Diagnostics.Tracing.EventKeywords Configurations = ((System.Diagnostics.Tracing.EventKeywords)(4096L));
            public const System.Diagnostics.Tracing.EventKeywords Users = ((System.Diagnostics.Tracing.EventKeywords)(8192L));
            /// <summary>
            /// The values double from 1 up to 16384, which is 1 &lt;&lt; 14, so no two constants
            /// share a bit and any OR of them can be split back into its keywords.
            /// </summary>
            public const System.Diagnostics.Tracing.EventKeywords ServerErrors = ((System.Diagnostics.Tracing.EventKeywords)(16384L));
        }
        
        /// <summary>
        /// EventSource reads a nested class named Opcodes by name, as it does Keywords. These
        /// custom values start at 11, above the predefined EventOpcode values Info through Send (0
        /// to 9).
        /// </summary>
        public static class Opcodes
        {
            public const System.Diagnostics.Tracing.EventOpcode Exception = ((System.Diagnostics.Tracing.EventOpcode)(11));
            public const System.Diagnostics.Tracing.EventOpcode Warning = ((System.Diagnostics.Tracing.EventOpcode)(12));
            public const System.Diagnostics.Tracing.EventOpcode MethodIn = ((System.Diagnostics.Tracing.EventOpcode)(13));
            public const System.Diagnostics.Tracing.EventOpcode MethodOut = ((System.Diagnostics.Tracing.EventOpcode)(14));
        }

        /// <summary>
        /// The attribute ID, the Task and the number passed to WriteEvent are all 479. EventSource
        /// requires the WriteEvent ID to equal the attribute's ID, so these must change together.
        /// Reusing the ID as the Task gives each event its own task.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(479, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)479))]
        public void STR_DEBUG_MIGRATE_REPORT_PARTLY_FAIL(string parameter0, string stack_track, string attributes) 
        {
            // The guard skips WriteEvent when no session wants this event. Verbose is the most
            // detailed level, so a listener at Informational with bit 2 set still drops it, and
            // only one enabled at Verbose receives it.
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(479, parameter0, stack_track, attributes);
        }
        
        /// <summary>
        /// NonEvent stops EventSource from treating this public void method as an event of its own.
        /// Indexes 0, 1 and 2 fill parameter0, stack_track and attributes; for new[] { "a", null }
        /// the event gets "a", "" and "".
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_MIGRATE_REPORT_PARTLY_FAIL(string[] parameters) 
        {
            this.STR_DEBUG_MIGRATE_REPORT_PARTLY_FAIL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Same Verbose and Operational pairing as 479, but with only stack_track and attributes,
        /// the two fields that end every event in this file.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(480, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)480))]
        public void STR_DEBUG_SCHEDULE_STOP_FAILED(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(480, stack_track, attributes);
        }
        
        /// <summary>
        /// Reads only indexes 0 and 1. Later array entries are ignored, and a null or empty array
        /// yields two empty strings.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULE_STOP_FAILED(string[] parameters) 
        {
            this.STR_DEBUG_SCHEDULE_STOP_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Informational level with keyword bit 1 and the Admin channel. A listener at
        /// Informational or Verbose with AdminChannel enabled receives it.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(481, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Informational, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)481))]
        public void STR_INFO_CATALOG_SXS_UPDATED(string parameter0, string stack_track, string attributes) 
        {
            // Informational passes for listeners at Informational or Verbose, but not for one
            // limited to Warning or Error.
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(481, parameter0, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_INFO_CATALOG_SXS_UPDATED(string[] parameters) 
        {
            this.STR_INFO_CATALOG_SXS_UPDATED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Verbose and Operational, carrying only the two trailing fields.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(482, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)482))]
        public void STR_DEBUG_LFFTS_FAILED_SEARCH(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(482, stack_track, attributes);
        }
        
        /// <summary>
        /// Index 0 becomes stack_track and index 1 becomes attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_LFFTS_FAILED_SEARCH(string[] parameters) 
        {
            this.STR_DEBUG_LFFTS_FAILED_SEARCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Shares its Verbose and Operational settings with 482 but has its own ID and task, so
        /// listeners can tell the two apart.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(483, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)483))]
        public void STR_DEBUG_EXPORTING_CANCELED(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(483, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_DEBUG_EXPORTING_CANCELED(string[] parameters) 
        {
            this.STR_DEBUG_EXPORTING_CANCELED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Admin and Informational, with data_sources ahead of the two trailing fields.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(484, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Informational, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)484))]
        public void STR_INFO_EXPORTING_CANCELED(string data_sources, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(484, data_sources, stack_track, attributes);
        }
        
        /// <summary>
        /// For a one-entry array, data_sources gets that entry and stack_track and attributes are
        /// empty.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_EXPORTING_CANCELED(string[] parameters) 
        {
            this.STR_INFO_EXPORTING_CANCELED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Five strings exceed the largest string-only WriteEvent overload, which takes three. The
        /// call below therefore binds to WriteEvent(int, params object[]) and builds an array on
        /// each call.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(485, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Informational, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)485))]
        public void STR_INFO_EXPORTING_FINISHED(string ellapsed, string data_sources, string column_count, string stack_track, string attributes) 
        {
            // Because WriteEvent sits behind this guard, the array is not allocated while the
            // event is disabled.
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(485, ellapsed, data_sources, column_count, stack_track, attributes);
        }
        
        /// <summary>
        /// For new[] { "00:01:05", "4" }, ellapsed is "00:01:05" and data_sources is "4", while
        /// column_count, stack_track and attributes come through empty.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_EXPORTING_FINISHED(string[] parameters) 
        {
            this.STR_INFO_EXPORTING_FINISHED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }
        
        /// <summary>
        /// Seven fields, all passed as strings, including the index and total counts. WriteEvent
        /// maps payload values to parameters by position, so the argument order must match the
        /// parameter list.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(486, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Informational, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)486))]
        public void STR_INFO_EXPORTING_PROGRESS(string data_source, string data_source_index, string data_source_total, string event_index, string event_total, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(486, data_source, data_source_index, data_source_total, event_index, event_total, stack_track, attributes);
        }
        
        /// <summary>
        /// Indexes 0 to 6 map in order to data_source, data_source_index, data_source_total,
        /// event_index, event_total, stack_track and attributes. A three-entry array leaves the
        /// last four empty.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_EXPORTING_PROGRESS(string[] parameters) 
        {
            this.STR_INFO_EXPORTING_PROGRESS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5), SafeGetMessage(parameters, 6));
        }
        
        /// <summary>
        /// Four strings, so this call also goes through the params object[] overload.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(487, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Informational, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)487))]
        public void STR_INFO_EXPORTING_START(string data_sources, string column_count, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(487, data_sources, column_count, stack_track, attributes);
        }
        
        /// <summary>
        /// Positions follow the parameter order: 0 is data_sources, 1 is column_count, then
        /// stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_EXPORTING_START(string[] parameters) 
        {
            this.STR_INFO_EXPORTING_START(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Verbose and Operational, with four strings that again use the object[] overload.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(488, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)488))]
        public void STR_DEBUG_PUB_OPERATION_TIMEOUT(string parameter0, string parameter1, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(488, parameter0, parameter1, stack_track, attributes);
        }
        
        /// <summary>
        /// parameter0 and parameter1 come from indexes 0 and 1, and the trailing fields from
        /// indexes 2 and 3.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_PUB_OPERATION_TIMEOUT(string[] parameters) 
        {
            this.STR_DEBUG_PUB_OPERATION_TIMEOUT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Error is less detailed than Warning, Informational and Verbose. A listener at any of
        /// those levels with AdminChannel enabled gets this event, but one limited to Critical does
        /// not.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(489, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Error, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)489))]
        public void STR_ERROR_PUB_VALIDATION_LFFTS_VERSION(string stack_track, string attributes) 
        {
            // The level passed here must stay Error to match the attribute, or the guard and the
            // registered metadata would disagree.
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(489, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_ERROR_PUB_VALIDATION_LFFTS_VERSION(string[] parameters) 
        {
            this.STR_ERROR_PUB_VALIDATION_LFFTS_VERSION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Same Error and Admin settings and the same two fields as 489, under a separate ID.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(490, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Error, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)490))]
        public void STR_ERROR_PUB_VALIDATION_LFFTS_VERSION_GET(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(490, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_ERROR_PUB_VALIDATION_LFFTS_VERSION_GET(string[] parameters) 
        {
            this.STR_ERROR_PUB_VALIDATION_LFFTS_VERSION_GET(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Warning and Admin, so listeners at Warning, Informational or Verbose with bit 1 receive
        /// it.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(491, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)491))]
        public void STR_WARN_ACCESSCONTROL_NO_PERMISSION(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(491, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_WARN_ACCESSCONTROL_NO_PERMISSION(string[] parameters) 
        {
            this.STR_WARN_ACCESSCONTROL_NO_PERMISSION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Warning and Admin, with only the trailing fields.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(492, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)492))]
        public void STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(492, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(string[] parameters) 
        {
            this.STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Warning and Admin, with parameter0 ahead of the trailing fields.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(493, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)493))]
        public void STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(string parameter0, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(493, parameter0, stack_track, attributes);
        }
        
        /// <summary>
        /// Index 0 becomes parameter0; a missing index 0 gives an empty string rather than shifting
        /// the others.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(string[] parameters) 
        {
            this.STR_WARN_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Warning and Admin, carrying only stack_track and attributes.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(494, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)494))]
        public void STR_WARN_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(494, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_WARN_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(string[] parameters) 
        {
            this.STR_WARN_AUDIT_NOT_READY_FOR_CURRENT_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Warning and Admin, with three fields in the same layout as 493.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(495, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)495))]
        public void STR_WARN_MALFORMED_CUSTOM_DATA(string parameter0, string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(495, parameter0, stack_track, attributes);
        }
        
        [NonEvent]
        public void Log_STR_WARN_MALFORMED_CUSTOM_DATA(string[] parameters) 
        {
            this.STR_WARN_MALFORMED_CUSTOM_DATA(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// The last event here, Verbose and Operational, with two fields.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(496, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)496))]
        public void STR_DEBUG_CATALOG_INDEXING_DISK_FULL(string stack_track, string attributes) 
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(496, stack_track, attributes);
        }
        
        /// <summary>
        /// Like every Log_ wrapper here, it forwards to the typed method, so the IsEnabled check
        /// still runs after the array is unpacked.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_CATALOG_INDEXING_DISK_FULL(string[] parameters) 
        {
            this.STR_DEBUG_CATALOG_INDEXING_DISK_FULL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Private, so the Lazy factory in logger is the only place an instance is created. It
        /// relies on EventSource's parameterless base constructor.
        /// </summary>
        private AuditEventSource()
        {
        }
        
        /// <summary>
        /// Turns an array slot into a string that is never null. A null array, a negative index, an
        /// index past the end and a null entry all yield string.Empty.
        /// </summary>
        private string SafeGetMessage(string[] parameters, int index) 
        {
            // The || chain short-circuits in order. The null test comes before Length is read, and
            // both range tests come before indexing. For a two-entry array and index 2, 2 <= 2 is
            // true, so the result is empty and nothing is indexed.
            return parameters == null || index < 0 || parameters.Length <= index || parameters[index] == null ? string.Empty : parameters[index];
        }
        
        /// <summary>
        /// The entry point for raising events, for example
        /// AuditEventSource.Logger.STR_WARN_MALFORMED_CUSTOM_DATA(...).
        /// </summary>
        public static AuditEventSource Logger
        {
            get
            {
                // The first read runs the factory; later reads return the same instance.
                return logger.Value;
            }
        }
    }
}
