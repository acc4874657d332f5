/*
 * Defines one block of the audit event source's events, each written as a typed [Event] method,
 * with a [NonEvent] Log_ wrapper beside it in nearly every case that accepts a plain string array.
 * A caller holding a string[] calls the Log_ wrapper, which pulls each slot by position through
 * SafeGetMessage and forwards them in order to the typed method. The typed method checks IsEnabled
 * for its own level, keyword and channel and only then calls WriteEvent with its event id. Error,
 * warning, informational and critical events use Keywords.General on the Admin channel, while
 * verbose ones use Keywords.Debug on the Operational channel. The last two arguments of every
 * event are stack_track and attributes, so their array positions shift with the number of leading
 * parameters.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.Tracing;
namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// The id in the Event attribute, the Task cast from that same id, and the id passed to
        /// WriteEvent below must stay equal. EventSource decodes the payload against this method's
        /// parameter list by that id, so changing one without the others mislabels or rejects the
        /// event. This event carries no leading value, only stack_track and attributes.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE, Task = (EventTask)EventIds.STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE(string stack_track, string attributes)
        {
            // The level, keyword and channel here mirror the attribute above and must be changed
            // together with it. When no listener has enabled Error on Keywords.General for Admin,
            // WriteEvent is skipped and its arguments are never marshalled.
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                // Arguments are passed in the same order as the method's parameters, because
                // EventSource maps payload fields by position, not by name.
                WriteEvent(EventIds.STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE, stack_track, attributes);
            }
        }

        /// <summary>
        /// NonEvent keeps this wrapper out of the generated manifest, so it gets no event id of its
        /// own. parameters[0] becomes stack_track and parameters[1] becomes attributes; for example
        /// {"at Foo()", "k=v"} writes exactly those two strings, and any slot after index 1 is not
        /// read.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE(string[] parameters)
        {
            STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Warning-level Admin event whose payload has one leading string ahead of stack_track and
        /// attributes, giving it three fields in total.
        /// </summary>
        [Event(EventIds.STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY, Task = (EventTask)EventIds.STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY, Keywords = Keywords.General, Level = EventLevel.Warning, Channel = EventChannel.Admin)]
        public void STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Three-slot mapping: index 0 goes to parameter0, 1 to stack_track, 2 to attributes. An
        /// array {"SectionA", "trace", "attrs"} therefore logs "SectionA" as the first payload
        /// field.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY(string[] parameters)
        {
            STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Warning-level Admin event with only the two trailing fields and no leading value.
        /// </summary>
        [Event(EventIds.STR_WARN_GENERAL_NEED_RELOGIN, Task = (EventTask)EventIds.STR_WARN_GENERAL_NEED_RELOGIN, Keywords = Keywords.General, Level = EventLevel.Warning, Channel = EventChannel.Admin)]
        public void STR_WARN_GENERAL_NEED_RELOGIN(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_WARN_GENERAL_NEED_RELOGIN, stack_track, attributes);
            }
        }

        /// <summary>
        /// Uses the same two-slot layout as the other two-argument wrappers: index 0 is the trace,
        /// index 1 the attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_GENERAL_NEED_RELOGIN(string[] parameters)
        {
            STR_WARN_GENERAL_NEED_RELOGIN(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Informational Admin event with one leading string before the trace and attributes.
        /// </summary>
        [Event(EventIds.STR_INFO_GENERAL_STARTING, Task = (EventTask)EventIds.STR_INFO_GENERAL_STARTING, Keywords = Keywords.General, Level = EventLevel.Informational, Channel = EventChannel.Admin)]
        public void STR_INFO_GENERAL_STARTING(string parameter0, string stack_track, string attributes)
        {
            // A level passes when its value is at or below the session's level. Informational is
            // 4, so a session enabled at Warning (3) skips this event, while one at Informational
            // or Verbose (5) writes it.
            if (IsEnabled(EventLevel.Informational, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_INFO_GENERAL_STARTING, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Index 0 fills parameter0; indices 1 and 2 fill the trailing pair.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_GENERAL_STARTING(string[] parameters)
        {
            STR_INFO_GENERAL_STARTING(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Has the same level, keyword, channel and three-string payload as the event above; only
        /// the id tells the two apart to a listener.
        /// </summary>
        [Event(EventIds.STR_INFO_GENERAL_STOPPING, Task = (EventTask)EventIds.STR_INFO_GENERAL_STOPPING, Keywords = Keywords.General, Level = EventLevel.Informational, Channel = EventChannel.Admin)]
        public void STR_INFO_GENERAL_STOPPING(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_INFO_GENERAL_STOPPING, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_STOPPING(string[] parameters)
        {
            STR_INFO_GENERAL_STOPPING(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Uses message_content as its leading field instead of parameter0, but the payload shape
        /// is the same three strings at Error level on the Admin channel.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_MESSAGE, Task = (EventTask)EventIds.STR_ERROR_GENERAL_MESSAGE, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_MESSAGE(string message_content, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_GENERAL_MESSAGE, message_content, stack_track, attributes);
            }
        }

        /// <summary>
        /// parameters[0] becomes message_content, so a one-element array such as {"disk full"}
        /// fills only the message, and the trace and attributes come from SafeGetMessage for
        /// indices 1 and 2.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_MESSAGE(string[] parameters)
        {
            STR_ERROR_GENERAL_MESSAGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Critical-level counterpart of the general message event, with the same three-string
        /// payload and its own id.
        /// </summary>
        [Event(EventIds.STR_CRITICAL_GENERAL_MESSAGE, Task = (EventTask)EventIds.STR_CRITICAL_GENERAL_MESSAGE, Keywords = Keywords.General, Level = EventLevel.Critical, Channel = EventChannel.Admin)]
        public void STR_CRITICAL_GENERAL_MESSAGE(string message_content, string stack_track, string attributes)
        {
            // Critical has the lowest non-zero EventLevel value (1), so any session enabled from
            // Critical up to Verbose on Keywords.General and the Admin channel lets it through.
            if (IsEnabled(EventLevel.Critical, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_CRITICAL_GENERAL_MESSAGE, message_content, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_CRITICAL_GENERAL_MESSAGE(string[] parameters)
        {
            STR_CRITICAL_GENERAL_MESSAGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// This verbose event is tied to Keywords.Debug and the Operational channel. A session that
        /// enables only Keywords.General never sees it, whatever level it asks for.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_MESSAGE, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_MESSAGE, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_MESSAGE(string message_content, string stack_track, string attributes)
        {
            // Verbose is level 5, the highest value. A session at Informational (4) skips this, so
            // it is written only when a listener asks for Verbose together with the Debug keyword
            // on Operational.
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_MESSAGE, message_content, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_MESSAGE(string[] parameters)
        {
            STR_DEBUG_GENERAL_MESSAGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Informational general message on Admin, with message_content, stack_track and attributes
        /// in that order.
        /// </summary>
        [Event(EventIds.STR_INFO_GENERAL_MESSAGE, Task = (EventTask)EventIds.STR_INFO_GENERAL_MESSAGE, Keywords = Keywords.General, Level = EventLevel.Informational, Channel = EventChannel.Admin)]
        public void STR_INFO_GENERAL_MESSAGE(string message_content, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_INFO_GENERAL_MESSAGE, message_content, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_MESSAGE(string[] parameters)
        {
            STR_INFO_GENERAL_MESSAGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Warning general message on Admin. Its payload shape matches the error, critical, debug
        /// and informational message events, which differ only by id, level and, for debug, keyword
        /// and channel.
        /// </summary>
        [Event(EventIds.STR_WARN_GENERAL_MESSAGE, Task = (EventTask)EventIds.STR_WARN_GENERAL_MESSAGE, Keywords = Keywords.General, Level = EventLevel.Warning, Channel = EventChannel.Admin)]
        public void STR_WARN_GENERAL_MESSAGE(string message_content, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_WARN_GENERAL_MESSAGE, message_content, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_GENERAL_MESSAGE(string[] parameters)
        {
            STR_WARN_GENERAL_MESSAGE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event with the two trailing fields only.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_FAILED_RENEW_TOKEN, Task = (EventTask)EventIds.STR_ERROR_GENERAL_FAILED_RENEW_TOKEN, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_FAILED_RENEW_TOKEN(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_GENERAL_FAILED_RENEW_TOKEN, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_FAILED_RENEW_TOKEN(string[] parameters)
        {
            STR_ERROR_GENERAL_FAILED_RENEW_TOKEN(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Verbose Debug event on Operational with no leading value, so its payload is just the
        /// trace and attributes.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT(string[] parameters)
        {
            STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Verbose Debug event on Operational carrying one leading string.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_REFER, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_REFER, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_REFER(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_REFER, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_REFER(string[] parameters)
        {
            STR_DEBUG_GENERAL_REFER(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Same shape and routing as the previous debug event; a listener distinguishes the two
        /// only by event id.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_URI, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_URI, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_URI(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_URI, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_URI(string[] parameters)
        {
            STR_DEBUG_GENERAL_URI(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Informational Admin event with one leading string.
        /// </summary>
        [Event(EventIds.STR_INFO_GENERAL_APPLICATION_IS_LICENSED, Task = (EventTask)EventIds.STR_INFO_GENERAL_APPLICATION_IS_LICENSED, Keywords = Keywords.General, Level = EventLevel.Informational, Channel = EventChannel.Admin)]
        public void STR_INFO_GENERAL_APPLICATION_IS_LICENSED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_INFO_GENERAL_APPLICATION_IS_LICENSED, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_APPLICATION_IS_LICENSED(string[] parameters)
        {
            STR_INFO_GENERAL_APPLICATION_IS_LICENSED(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event whose first field is parameter0, followed by the trailing pair.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_EXCEPTION, Task = (EventTask)EventIds.STR_ERROR_GENERAL_EXCEPTION, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_GENERAL_EXCEPTION, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_EXCEPTION(string[] parameters)
        {
            STR_ERROR_GENERAL_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Same level, keyword, channel and payload as the general exception event, under its own
        /// id and task.
        /// </summary>
        [Event(EventIds.STR_ERROR_CONFIGURATION_EXCEPTION, Task = (EventTask)EventIds.STR_ERROR_CONFIGURATION_EXCEPTION, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_CONFIGURATION_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_CONFIGURATION_EXCEPTION, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_EXCEPTION(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Another Error-level Admin event with one leading string and its own id.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_RELOGIN_EXCEPTION, Task = (EventTask)EventIds.STR_ERROR_GENERAL_RELOGIN_EXCEPTION, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_RELOGIN_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_GENERAL_RELOGIN_EXCEPTION, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_RELOGIN_EXCEPTION(string[] parameters)
        {
            STR_ERROR_GENERAL_RELOGIN_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Six-string payload: four leading values, then stack_track and attributes. EventSource
        /// has no fast WriteEvent overload for six strings, so the call below goes through the
        /// params object[] overload and allocates an array each time. The IsEnabled guard avoids
        /// that allocation when nobody listens.
        /// </summary>
        [Event(EventIds.STR_ERROR_GENERAL_REPORT_EXCEPTION, Task = (EventTask)EventIds.STR_ERROR_GENERAL_REPORT_EXCEPTION, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_GENERAL_REPORT_EXCEPTION(string parameter0, string parameter1, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_GENERAL_REPORT_EXCEPTION, parameter0, parameter1, parameter2, parameter3, stack_track, attributes);
            }
        }

        /// <summary>
        /// Indices 0 to 3 fill parameter0 to parameter3, index 4 is stack_track and index 5 is
        /// attributes. With {"a","b","c","d","trace","attrs"}, "trace" lands in stack_track.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_REPORT_EXCEPTION(string[] parameters)
        {
            STR_ERROR_GENERAL_REPORT_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2),SafeGetMessage( parameters,3),SafeGetMessage( parameters,4),SafeGetMessage( parameters,5));
        }

        /// <summary>
        /// Has the same six-string payload as the error report event, but a different id, keyword,
        /// level and channel, so each of the two can be enabled without the other.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_REPORT_EXCEPTION, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_REPORT_EXCEPTION, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_REPORT_EXCEPTION(string parameter0, string parameter1, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_REPORT_EXCEPTION, parameter0, parameter1, parameter2, parameter3, stack_track, attributes);
            }
        }

        /// <summary>
        /// Uses the same six-slot layout as the error report wrapper; the trailing pair still sits
        /// at indices 4 and 5.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_REPORT_EXCEPTION(string[] parameters)
        {
            STR_DEBUG_GENERAL_REPORT_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2),SafeGetMessage( parameters,3),SafeGetMessage( parameters,4),SafeGetMessage( parameters,5));
        }

        /// <summary>
        /// Verbose Debug event on Operational with one leading string before the trace and
        /// attributes.
        /// </summary>
        [Event(EventIds.STR_DEBUG_GENERAL_EXCEPTION, Task = (EventTask)EventIds.STR_DEBUG_GENERAL_EXCEPTION, Keywords = Keywords.Debug, Level = EventLevel.Verbose, Channel = EventChannel.Operational)]
        public void STR_DEBUG_GENERAL_EXCEPTION(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Debug, EventChannel.Operational ))
            {
                WriteEvent(EventIds.STR_DEBUG_GENERAL_EXCEPTION, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_GENERAL_EXCEPTION(string[] parameters)
        {
            STR_DEBUG_GENERAL_EXCEPTION(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Warning-level Admin event with one leading string.
        /// </summary>
        [Event(EventIds.STR_WARN_UTILITY_FAILED_TO_LOCK_FILE, Task = (EventTask)EventIds.STR_WARN_UTILITY_FAILED_TO_LOCK_FILE, Keywords = Keywords.General, Level = EventLevel.Warning, Channel = EventChannel.Admin)]
        public void STR_WARN_UTILITY_FAILED_TO_LOCK_FILE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_WARN_UTILITY_FAILED_TO_LOCK_FILE, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_UTILITY_FAILED_TO_LOCK_FILE(string[] parameters)
        {
            STR_WARN_UTILITY_FAILED_TO_LOCK_FILE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Shares its level, keyword, channel and three-string shape with the event above; only the
        /// id differs.
        /// </summary>
        [Event(EventIds.STR_WARN_UTILITY_FAILED_TO_WRITE_FILE, Task = (EventTask)EventIds.STR_WARN_UTILITY_FAILED_TO_WRITE_FILE, Keywords = Keywords.General, Level = EventLevel.Warning, Channel = EventChannel.Admin)]
        public void STR_WARN_UTILITY_FAILED_TO_WRITE_FILE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_WARN_UTILITY_FAILED_TO_WRITE_FILE, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_UTILITY_FAILED_TO_WRITE_FILE(string[] parameters)
        {
            STR_WARN_UTILITY_FAILED_TO_WRITE_FILE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event carrying one leading string.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED(string[] parameters)
        {
            STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event with only stack_track and attributes.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE(string[] parameters)
        {
            STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Another two-field Error event on Admin; its wrapper reads indices 0 and 1 only.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES(string[] parameters)
        {
            STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1));
        }

        /// <summary>
        /// Error-level Admin event with one leading string ahead of the trailing pair.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE(string[] parameters)
        {
            STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event with one leading string and its own id and task.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_IS_INVALID, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_IS_INVALID, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_IS_INVALID(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_IS_INVALID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_IS_INVALID(string[] parameters)
        {
            STR_ERROR_SERVICECONTAINER_IS_INVALID(SafeGetMessage( parameters,0),SafeGetMessage( parameters,1),SafeGetMessage( parameters,2));
        }

        /// <summary>
        /// Error-level Admin event with one leading string. Like the others, its id, level, keyword
        /// and channel appear both in the attribute and in the guard inside the method, so all of
        /// them must be edited together.
        /// </summary>
        [Event(EventIds.STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE, Task = (EventTask)EventIds.STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE, Keywords = Keywords.General, Level = EventLevel.Error, Channel = EventChannel.Admin)]
        public void STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.General, EventChannel.Admin ))
            {
                WriteEvent(EventIds.STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE, parameter0, stack_track, attributes);
            }
        }
    }
}
