/*
 * Declares events 170 through 197 of the audit EventSource as pairs of methods. Each typed event
 * method checks whether a listener has enabled its level, keyword and channel, then calls
 * WriteEvent with the same numeric ID. Each [NonEvent] Log_ wrapper takes a string array and
 * spreads it by index, through SafeGetMessage, into the typed method's arguments. Callers holding
 * only a positional array use the wrapper, while the runtime reads the typed method to build the
 * event manifest. Every event here ends with stack_track and attributes, so those always take the
 * last two array slots.
 */
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// The ID 170 in the attribute must equal the first argument of WriteEvent below, because
        /// EventSource matches the two when it builds the manifest and reports a mismatch as an
        /// error. Task is set to the same number, so every event in this file gets its own task.
        /// </summary>
        [Event(170, Keywords = (EventKeywords)1L, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)170)]
        public void STR_INFO_IMPORT_REPOSITORY_REMOVED(string parameter0, string stack_track, string attributes)
        {
            // This IsEnabled overload returns false unless a listener has asked for Informational
            // or a more verbose level, keyword bit 1 and the Admin channel. A disabled event
            // therefore skips WriteEvent and its payload serialization entirely.
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Arguments go to WriteEvent in the same order as the method's parameters. The
                // manifest names the payload fields from the signature, so reordering one side
                // without the other mislabels the fields. Three strings bind to the fixed (int,
                // string, string, string) overload, which needs no object array.
                WriteEvent(170, parameter0, stack_track, attributes);
            }
        }
        /// <summary>
        /// [NonEvent] keeps this helper out of the manifest. Without it, EventSource would treat a
        /// public void method as an event and give it an ID of its own.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_IMPORT_REPOSITORY_REMOVED(string[] parameters)
        {
            // Index i of the array feeds positional argument i. For example, {"repoA", "trace",
            // "attrs"} yields parameter0 = "repoA", stack_track = "trace" and attributes =
            // "attrs". Elements past index 2 are never read.
            STR_INFO_IMPORT_REPOSITORY_REMOVED(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 171 is raised at Warning level, so a listener enabled at Error only will not see
        /// it, while one enabled at Warning, Informational or Verbose will.
        /// </summary>
        [Event(171, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)171)]
        public void STR_WARN_CONFIGURATION_REPOSITORY_FAILURE_INTERVAL_TOO_SMALL(string parameter0, string stack_track, string attributes)
        {
            // The level here repeats the attribute's Warning. If the two drift apart, the guard
            // and the manifest disagree about when the event is live.
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(171, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_REPOSITORY_FAILURE_INTERVAL_TOO_SMALL(string[] parameters)
        {
            // Uses the same three-slot layout as the wrapper for event 170: slot 0 is the message
            // argument, and slots 1 and 2 are the trace and the attributes.
            STR_WARN_CONFIGURATION_REPOSITORY_FAILURE_INTERVAL_TOO_SMALL(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 172 carries no message argument of its own, only the trailing trace and attributes
        /// pair.
        /// </summary>
        [Event(172, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)172)]
        public void STR_ERROR_SECURITY_VULNERABLE_CODE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Two strings bind to the fixed (int, string, string) WriteEvent overload.
                WriteEvent(172, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SECURITY_VULNERABLE_CODE(string[] parameters)
        {
            // Only slots 0 and 1 are read, so slot 0 must hold stack_track. An array built as
            // {msg, trace, attrs} would put msg into stack_track and trace into attributes, and
            // attrs would be dropped.
            STR_ERROR_SECURITY_VULNERABLE_CODE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
            );
        }

        /// <summary>
        /// Event 173 takes two message arguments before the trailing pair, four strings in all.
        /// </summary>
        [Event(173, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)173)]
        public void STR_WARN_EXCEPTION_INVALID_LOG_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Four strings have no fixed-arity string overload, so this call binds to
                // WriteEvent(int, params object[]), which allocates an array on each write. The
                // IsEnabled guard above keeps that cost off the disabled path.
                WriteEvent(173, parameter0, parameter1, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_INVALID_LOG_FILE(string[] parameters)
        {
            // Slots 0 to 3 map to parameter0, parameter1, stack_track and attributes in that
            // order. For example, {"a", "b", "t", "x"} puts "b" in parameter1 and "t" in
            // stack_track.
            STR_WARN_EXCEPTION_INVALID_LOG_FILE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Events 174 and 175 share the Error level and the single-message, three-string shape.
        /// </summary>
        [Event(174, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)174)]
        public void STR_ERROR_SCHEMA_FAIL_TO_LOAD(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Three strings again use the fixed overload, the same as event 170.
                WriteEvent(174, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_FAIL_TO_LOAD(string[] parameters)
        {
            STR_ERROR_SCHEMA_FAIL_TO_LOAD(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Apart from its ID and name, event 175 is identical to event 174 above.
        /// </summary>
        [Event(175, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)175)]
        public void STR_ERROR_SCHEMA_NOT_AVAILABLE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // The literal 175 must track the attribute above. Copying a neighbouring method
                // and changing only one of the two numbers leaves them out of step.
                WriteEvent(175, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_NOT_AVAILABLE(string[] parameters)
        {
            STR_ERROR_SCHEMA_NOT_AVAILABLE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Events 176 and 177 take the same arguments but differ in every value a listener filters
        /// on. Event 176 is Warning level, keyword bit 1 and the Admin channel.
        /// </summary>
        [Event(176, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)176)]
        public void STR_WARN_IMPORT_CUSTOMER_FILTER(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // This uses the same three-string overload as the other single-message events.
                WriteEvent(176, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_IMPORT_CUSTOMER_FILTER(string[] parameters)
        {
            STR_WARN_IMPORT_CUSTOMER_FILTER(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 177 is the only event in this file on keyword bit 2, Verbose level and the
        /// Operational channel. A session that enables only keyword 1 or only the Admin channel
        /// never receives it.
        /// </summary>
        [Event(177, Keywords = (EventKeywords)2L, Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = (EventTask)177)]
        public void STR_DEBUG_IMPORT_CUSTOMER_FILTER(string parameter0, string stack_track, string attributes)
        {
            // All three filter values must mirror the attribute. Because the level is Verbose, a
            // listener has to enable Verbose explicitly, since every less verbose setting excludes
            // this event.
            if (IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                WriteEvent(177, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_DEBUG_IMPORT_CUSTOMER_FILTER(string[] parameters)
        {
            // Apart from the target method, this wrapper matches the one for event 176, so the
            // same argument array is logged at Warning or Verbose depending on which wrapper is
            // called.
            STR_DEBUG_IMPORT_CUSTOMER_FILTER(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 178 is another event with no message argument, two strings only, at Warning level.
        /// </summary>
        [Event(178, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)178)]
        public void STR_WARN_CONFIGURATION_ANONYMOUS_ACCESS(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(178, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_ANONYMOUS_ACCESS(string[] parameters)
        {
            // Reads two slots, as for event 172: slot 0 is the trace and slot 1 the attributes.
            STR_WARN_CONFIGURATION_ANONYMOUS_ACCESS(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
            );
        }

        /// <summary>
        /// Event 179 has three message arguments, five strings in all. This is the widest shape in
        /// this file, shared with events 181, 184 and 190.
        /// </summary>
        [Event(179, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)179)]
        public void STR_WARN_HTTP_FAILED(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Five strings also bind to the params object[] overload, so each enabled write
                // allocates an array.
                WriteEvent(179, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_HTTP_FAILED(string[] parameters)
        {
            // Slots 0 to 4 map in order. For example, {"p0", "p1", "p2", "t", "a"} puts "p2" in
            // parameter2, "t" in stack_track and "a" in attributes.
            STR_WARN_HTTP_FAILED(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
            );
        }

        /// <summary>
        /// Event 180 takes two message arguments at Warning level.
        /// </summary>
        [Event(180, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)180)]
        public void STR_WARN_HTTP_NO_ERROR_DETAILS(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(180, parameter0, parameter1, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_HTTP_NO_ERROR_DETAILS(string[] parameters)
        {
            // Reads four slots in the same layout as event 173.
            STR_WARN_HTTP_NO_ERROR_DETAILS(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Event 181 pairs the Error level with the five-string shape.
        /// </summary>
        [Event(181, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)181)]
        public void STR_ERROR_CONFIGURATION_INVALID_VALUE_FORMAT(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Five strings use the object-array overload, the same as event 179.
                WriteEvent(181, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_VALUE_FORMAT(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_INVALID_VALUE_FORMAT(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
            );
        }

        /// <summary>
        /// Event 182 takes two message arguments at Error level.
        /// </summary>
        [Event(182, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)182)]
        public void STR_ERROR_SCHEMA_INVALID(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Four strings use the object-array overload, the same as event 173.
                WriteEvent(182, parameter0, parameter1, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_INVALID(string[] parameters)
        {
            STR_ERROR_SCHEMA_INVALID(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Event 183 names its first two parameters option_name and property_name. Those names
        /// become the payload field names, so renaming them changes what consumers read.
        /// </summary>
        [Event(183, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)183)]
        public void STR_WARN_SCHEMA_OPTION_IGNORED(string option_name, string property_name, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(183, option_name, property_name, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_SCHEMA_OPTION_IGNORED(string[] parameters)
        {
            // Slot 0 becomes option_name and slot 1 becomes property_name, followed by the
            // trailing pair.
            STR_WARN_SCHEMA_OPTION_IGNORED(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Event 184 uses five strings at Error level, with three message arguments.
        /// </summary>
        [Event(184, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)184)]
        public void STR_ERROR_SCHEMA_MISSING_OPTION(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(184, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MISSING_OPTION(string[] parameters)
        {
            // Reads five slots, 0 to 4, in parameter order.
            STR_ERROR_SCHEMA_MISSING_OPTION(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
            );
        }

        /// <summary>
        /// Events 185 and 187 through 189 use the single-message Error shape and differ only in ID
        /// and name.
        /// </summary>
        [Event(185, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)185)]
        public void STR_ERROR_SCHEMA_DUPLICATE_ITEM(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(185, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_DUPLICATE_ITEM(string[] parameters)
        {
            STR_ERROR_SCHEMA_DUPLICATE_ITEM(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 186 takes two message arguments, unlike its neighbours 185 and 187.
        /// </summary>
        [Event(186, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)186)]
        public void STR_ERROR_SCHEMA_DUPLICATE_SUB_ITEM(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(186, parameter0, parameter1, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_DUPLICATE_SUB_ITEM(string[] parameters)
        {
            // Reads four slots: two message values, then the trace and the attributes.
            STR_ERROR_SCHEMA_DUPLICATE_SUB_ITEM(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Event 187 has the single-message Error shape.
        /// </summary>
        [Event(187, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)187)]
        public void STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(187, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM(string[] parameters)
        {
            STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 188 has the same shape as event 187, under its own ID.
        /// </summary>
        [Event(188, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)188)]
        public void STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM_MIX(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(188, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM_MIX(string[] parameters)
        {
            STR_ERROR_SCHEMA_INVALID_ARRAY_ITEM_MIX(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 189 has the same single-message Error shape.
        /// </summary>
        [Event(189, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)189)]
        public void STR_ERROR_SCHEMA_MISSING_PROPERTY(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(189, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MISSING_PROPERTY(string[] parameters)
        {
            STR_ERROR_SCHEMA_MISSING_PROPERTY(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 190 uses five strings at Error level, like events 181 and 184.
        /// </summary>
        [Event(190, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)190)]
        public void STR_ERROR_SCHEMA_PROPERTY_INVALID_TYPE(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(190, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_PROPERTY_INVALID_TYPE(string[] parameters)
        {
            // Reads five slots, 0 to 4, in order.
            STR_ERROR_SCHEMA_PROPERTY_INVALID_TYPE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
            );
        }

        /// <summary>
        /// Events 191 through 195 are all Warning level on the Admin channel with keyword bit 1.
        /// </summary>
        [Event(191, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)191)]
        public void STR_WARN_CONFIGURATION_CATALOG_FILE_PATH_NOT_SET(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(191, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_CATALOG_FILE_PATH_NOT_SET(string[] parameters)
        {
            STR_WARN_CONFIGURATION_CATALOG_FILE_PATH_NOT_SET(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// The message argument here is named data_source, which becomes the payload field name.
        /// Event 195 uses the same name.
        /// </summary>
        [Event(192, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)192)]
        public void STR_WARN_IMPORT_CATALOG_NOT_EXIST(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(192, data_source, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_IMPORT_CATALOG_NOT_EXIST(string[] parameters)
        {
            // Slot 0 becomes data_source, and slots 1 and 2 the trailing pair.
            STR_WARN_IMPORT_CATALOG_NOT_EXIST(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 193 takes two message arguments before the trailing pair.
        /// </summary>
        [Event(193, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)193)]
        public void STR_WARN_CONFIGURATION_IGNORE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(193, parameter0, parameter1, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_CONFIGURATION_IGNORE(string[] parameters)
        {
            // Reads four slots in the same layout as event 173.
            STR_WARN_CONFIGURATION_IGNORE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
            );
        }

        /// <summary>
        /// Event 194 has the single-message Warning shape.
        /// </summary>
        [Event(194, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)194)]
        public void STR_WARN_IMPORT_CATALOG_INFO_NOT_EXIST(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(194, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_IMPORT_CATALOG_INFO_NOT_EXIST(string[] parameters)
        {
            STR_WARN_IMPORT_CATALOG_INFO_NOT_EXIST(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 195 has the same shape and field name as event 192.
        /// </summary>
        [Event(195, Keywords = (EventKeywords)1L, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)195)]
        public void STR_WARN_REPOSITORY_NOT_FOUND(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(195, data_source, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_REPOSITORY_NOT_FOUND(string[] parameters)
        {
            STR_WARN_REPOSITORY_NOT_FOUND(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
            );
        }

        /// <summary>
        /// Event 196 is Informational, the same level as event 170, and carries only the trailing
        /// pair.
        /// </summary>
        [Event(196, Keywords = (EventKeywords)1L, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)196)]
        public void STR_INFO_METADATASERVICE_UNAVAILABLE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Two strings use the fixed (int, string, string) overload.
                WriteEvent(196, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_METADATASERVICE_UNAVAILABLE(string[] parameters)
        {
            STR_INFO_METADATASERVICE_UNAVAILABLE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
            );
        }

        /// <summary>
        /// Event 197 closes this range at Error level with the two-string shape.
        /// </summary>
        [Event(197, Keywords = (EventKeywords)1L, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)197)]
        public void STR_ERROR_SEGMENT_INITIALIZE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(197, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_SEGMENT_INITIALIZE(string[] parameters)
        {
            // Reads two slots: in a caller's array, slot 0 is the trace and slot 1 the attributes.
            STR_ERROR_SEGMENT_INITIALIZE(
                SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
            );
        }
    }
}
