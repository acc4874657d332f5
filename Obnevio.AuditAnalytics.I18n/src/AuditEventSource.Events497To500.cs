/*
 * Declares events 497 to 500 of the audit EventSource, each as a pair. The event method writes
 * only when a listener has enabled its level, keyword and channel. The [NonEvent] Log_ wrapper
 * takes a string array and hands its entries to the event method by position through
 * SafeGetMessage. Events 497 to 499 are Verbose on the Operational channel, and 500 is a Warning
 * on the Admin channel.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : System.Diagnostics.Tracing.EventSource
    {
        /// <summary>
        /// The id 497 appears in the attribute, as the Task and in WriteEvent. EventSource requires
        /// the WriteEvent id to equal the attribute id, and the written arguments to follow the
        /// method's parameters in order and type.
        /// </summary>
        [System.Diagnostics.Tracing.EventAttribute(497, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)497))]
        public void STR_DEBUG_CATALOG_CREATE_SEARCH_RESULT(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // The check uses the same level, keyword and channel as the attribute, so the event is
            // skipped cheaply when no listener asked for it.
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(497, parameter0, parameter1, stack_track, attributes);
        }

        /// <summary>
        /// Without NonEvent, EventSource would take this public void method for an event of its
        /// own.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_CATALOG_CREATE_SEARCH_RESULT(string[] parameters)
        {
            // Entries 0 to 3 become parameter0, parameter1, stack_track and attributes, in that
            // order.
            this.STR_DEBUG_CATALOG_CREATE_SEARCH_RESULT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [System.Diagnostics.Tracing.EventAttribute(498, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)498))]
        public void STR_DEBUG_CATALOG_RETURN_HIGHLEVEL_SEARCH_RESULT(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(498, parameter0, parameter1, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_CATALOG_RETURN_HIGHLEVEL_SEARCH_RESULT(string[] parameters)
        {
            this.STR_DEBUG_CATALOG_RETURN_HIGHLEVEL_SEARCH_RESULT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [System.Diagnostics.Tracing.EventAttribute(499, Keywords = Keywords.OperationalChannel, Level = System.Diagnostics.Tracing.EventLevel.Verbose, Channel = System.Diagnostics.Tracing.EventChannel.Operational, Task = unchecked ((System.Diagnostics.Tracing.EventTask)499))]
        public void STR_DEBUG_FAILED_CREATE_SEARCH_RESULT(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.OperationalChannel, EventChannel.Operational))
                this.WriteEvent(499, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_DEBUG_FAILED_CREATE_SEARCH_RESULT(string[] parameters)
        {
            // Here only two entries are read, so entry 0 is the stack_track and entry 1 the
            // attributes.
            this.STR_DEBUG_FAILED_CREATE_SEARCH_RESULT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [System.Diagnostics.Tracing.EventAttribute(500, Keywords = Keywords.AdminChannel, Level = System.Diagnostics.Tracing.EventLevel.Warning, Channel = System.Diagnostics.Tracing.EventChannel.Admin, Task = unchecked ((System.Diagnostics.Tracing.EventTask)500))]
        public void STR_WARN_ILLEGAL_CATALOG_OPERATION(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.AdminChannel, EventChannel.Admin))
                this.WriteEvent(500, stack_track, attributes);
        }

        [NonEvent]
        public void Log_STR_WARN_ILLEGAL_CATALOG_OPERATION(string[] parameters)
        {
            this.STR_WARN_ILLEGAL_CATALOG_OPERATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
    }
}
