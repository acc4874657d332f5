/*
 * Defines the service's audit-trail event provider: twenty-nine events, each a fixed ID with a
 * severity, all on the Admin channel under keyword 1. Each event comes in two forms. The
 * attributed method checks whether any session listens at that level and, if so, writes its string
 * fields under the event's ID. The Log_ wrapper beside it takes a plain string array and passes
 * its slots to that method by position. Callers that only have an array use the wrappers. The ID
 * constant, the attribute and the WriteEvent call of each event must all name the same number.
 */
using System;
using System.Diagnostics.Tracing;
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.I18n
{
    [Serializable]
    [DataContract]
    [EventSource(Name = "Obnevio-AuditTrail-Service", LocalizationResources = "Obnevio.AuditAnalytics.I18n.Properties.LogResource")]
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Event IDs run 1 to 29 with no gaps or repeats, and each is used in three places: the
        /// Event attribute, the Task cast (which here always equals the ID) and the first
        /// WriteEvent argument. Listeners and the manifest identify an event by this number, so
        /// renumbering an existing event breaks anyone filtering on it. A new event takes the next
        /// free number, 30.
        /// </summary>
        const int STR_WARN_GENERAL_OPERATION_IS_TIME_OUT_ID = 1;
        const int STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH_ID = 2;
        const int STR_WARN_GENERAL_UNKNOWN_FILE_TYPE_ID = 3;
        const int STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY_ID = 4;
        const int STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY_ID = 5;
        const int STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY_ID = 6;
        const int STR_ERROR_GENERAL_ERROR_ID = 7;
        const int STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT_ID = 8;
        const int STR_ERROR_LICENSE_HAS_EXPIRED_ID = 9;
        const int STR_ERROR_LICENSE_NOT_FOUND_ID = 10;
        const int STR_ERROR_LICENSE_NOT_FROM_LFDS_ID = 11;
        const int STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_ID = 12;
        const int STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE_ID = 13;
        const int STR_ERROR_LICENSE_NOT_MATCH_ID = 14;
        const int STR_ERROR_LICENSE_NOT_SUITABLE_ID = 15;
        const int STR_ERROR_LICENSE_NOT_VALID_ID = 16;
        const int STR_ERROR_LICENSE_VERSION_NOT_MATCH_ID = 17;
        const int STR_ERROR_LFDS_NO_LFDS_CONFIG_ID = 18;
        const int STR_ERROR_LFDS_NO_REALM_CONFIG_ID = 19;
        const int STR_ERROR_GENERAL_SORT_NOT_SUPPORT_ID = 20;
        const int STR_ERROR_GENERAL_UNKNOWN_ERROR_ID = 21;
        const int STR_ERROR_GENERAL_UNKNOWN_USER_ID = 22;
        const int STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA_ID = 23;
        const int STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE_ID = 24;
        const int STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH_ID = 25;
        const int STR_INFO_GENERAL_IS_CLOSED_ID = 26;
        const int STR_INFO_GENERAL_IS_UP_AND_RUNNING_ID = 27;
        const int STR_ERROR_LFDS_ISSUER_NOT_MATCHED_ID = 28;
        const int STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME_ID = 29;

        /// <summary>
        /// Every event attribute has the same shape: the constant as the ID, the Admin channel,
        /// keyword 1, and a Task equal to the ID. Only the Level varies. IDs 1 and 3 are Warning,
        /// 26 and 27 are Informational, and the rest are Error.
        /// </summary>
        [Event(STR_WARN_GENERAL_OPERATION_IS_TIME_OUT_ID, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)1, Keywords = (EventKeywords)1)]
        public void STR_WARN_GENERAL_OPERATION_IS_TIME_OUT(string stack_track, string attributes)
        {
            // (EventChannel)16 is the numeric value of EventChannel.Admin, and keyword 1 and the
            // Warning level match the attribute above, so this guard asks exactly whether any
            // session would accept this event. With no listener the call returns here, and nothing
            // is formatted or written.
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
            {
                // EventSource requires the WriteEvent ID to equal the attribute's ID and the
                // arguments to follow the method's parameters in count and order. A mismatch
                // yields wrong or dropped events instead of a compile error.
                this.WriteEvent(STR_WARN_GENERAL_OPERATION_IS_TIME_OUT_ID, stack_track, attributes);
            }
        }

        /// <summary>
        /// NonEvent is required because EventSource treats every public void method as an event.
        /// Without it, this string[] overload would be taken as an extra event with an unsupported
        /// parameter type.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_GENERAL_OPERATION_IS_TIME_OUT(string[] parameters)
        {
            // Array slots map by position: slot 0 becomes stack_track and slot 1 becomes
            // attributes. For example, { "at Load()", "k=v" } logs stack_track "at Load()" and
            // attributes "k=v". Each slot is read through SafeGetMessage and never by direct
            // indexing.
            STR_WARN_GENERAL_OPERATION_IS_TIME_OUT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)2, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_CANNOT_LOAD_SAME_CONFIGURATION_FILE_UNDER_DIFF_PATH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// This event has one leading payload field, parameter0, ahead of the two trailing fields.
        /// Parameter names become the payload field names in the manifest, so renaming them changes
        /// what consumers see.
        /// </summary>
        [Event(STR_WARN_GENERAL_UNKNOWN_FILE_TYPE_ID, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)3, Keywords = (EventKeywords)1)]
        public void STR_WARN_GENERAL_UNKNOWN_FILE_TYPE(string parameter0, string stack_track, string attributes)
        {
            // The guard uses Warning to match this event's attribute. A session enabled only at
            // Error level skips it.
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_WARN_GENERAL_UNKNOWN_FILE_TYPE_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_GENERAL_UNKNOWN_FILE_TYPE(string[] parameters)
        {
            // For three-field events the layout is slot 0 for parameter0, slot 1 for stack_track
            // and slot 2 for attributes. A caller that leaves out the leading value shifts the
            // stack text into parameter0.
            STR_WARN_GENERAL_UNKNOWN_FILE_TYPE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)4, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY(string[] parameters)
        {
            // Same two-slot layout as the timeout wrapper: stack_track first, then attributes.
            STR_ERROR_CONFIGURATION_FILE_PATH_CANNOT_BE_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)5, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_KEY_CANNOT_BE_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Error events use the same guard-then-write body. Only the level, which here must stay
        /// EventLevel.Error to match the attribute, and the ID constant differ.
        /// </summary>
        [Event(STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)6, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_NAMESPACE_IS_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// This is a generic error with no leading field, so the message resource for ID 7 can only
        /// use the stack and attribute text.
        /// </summary>
        [Event(STR_ERROR_GENERAL_ERROR_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)7, Keywords = (EventKeywords)1)]
        public void STR_ERROR_GENERAL_ERROR(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_GENERAL_ERROR_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_ERROR(string[] parameters)
        {
            STR_ERROR_GENERAL_ERROR(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// The leading parameter0 is written before stack_track and attributes, matching the
        /// parameter order the manifest records for ID 8.
        /// </summary>
        [Event(STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)8, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                // The three-string WriteEvent call uses the dedicated string overload, so no
                // object array is built.
                this.WriteEvent(STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_INVALID_FILE_FORMAT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(STR_ERROR_LICENSE_HAS_EXPIRED_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)9, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_HAS_EXPIRED(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_HAS_EXPIRED_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_HAS_EXPIRED(string[] parameters)
        {
            // Two-slot mapping: slot 0 is stack_track and slot 1 is attributes.
            STR_ERROR_LICENSE_HAS_EXPIRED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(STR_ERROR_LICENSE_NOT_FOUND_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)10, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_FOUND(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_FOUND_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_FOUND(string[] parameters)
        {
            STR_ERROR_LICENSE_NOT_FOUND(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// This error carries one leading detail value and otherwise has the same shape as the ID 8
        /// event.
        /// </summary>
        [Event(STR_ERROR_LICENSE_NOT_FROM_LFDS_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)11, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_FROM_LFDS(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_FROM_LFDS_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_FROM_LFDS(string[] parameters)
        {
            STR_ERROR_LICENSE_NOT_FROM_LFDS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This is one of the two five-field events, with three leading detail values. They are the
        /// only events whose write goes through the params object[] WriteEvent overload.
        /// </summary>
        [Event(STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)12, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            // Here the guard matters for cost too: when disabled, the five-string call never runs,
            // and no argument array is allocated.
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_ID, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS(string[] parameters)
        {
            // Five-slot layout example: { a, b, c, stack, attrs } logs parameter0=a, parameter1=b,
            // parameter2=c, stack_track=stack and attributes=attrs. A four-element array would
            // leave attributes to whatever SafeGetMessage yields for slot 4.
            STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// This event has the same five-field shape as ID 12. The two have separate IDs so
        /// listeners can tell them apart by number.
        /// </summary>
        [Event(STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)13, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                // The argument order here must match the method signature exactly for the payload
                // to line up with the manifest.
                this.WriteEvent(STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE_ID, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE(string[] parameters)
        {
            STR_ERROR_LICENSE_NOT_FROM_SAME_LFDS_DATABASE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// This event has two leading detail values. Four-string writes also go through the
        /// object-array overload, so the guard avoids that allocation when no one listens.
        /// </summary>
        [Event(STR_ERROR_LICENSE_NOT_MATCH_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)14, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_MATCH(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_MATCH_ID, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_MATCH(string[] parameters)
        {
            // Four-slot layout: slots 0 and 1 are the details, slot 2 is stack_track and slot 3 is
            // attributes.
            STR_ERROR_LICENSE_NOT_MATCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(STR_ERROR_LICENSE_NOT_SUITABLE_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)15, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_SUITABLE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_SUITABLE_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_SUITABLE(string[] parameters)
        {
            STR_ERROR_LICENSE_NOT_SUITABLE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This event has the same four-field shape as ID 14 under its own ID, 16, with Task also
        /// set to 16.
        /// </summary>
        [Event(STR_ERROR_LICENSE_NOT_VALID_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)16, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_NOT_VALID(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_NOT_VALID_ID, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_NOT_VALID(string[] parameters)
        {
            // Slots 0 to 3 map as in the ID 14 wrapper: two details, then stack_track, then
            // attributes.
            STR_ERROR_LICENSE_NOT_VALID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// This is a three-field error, with one detail value ahead of the trailing pair.
        /// </summary>
        [Event(STR_ERROR_LICENSE_VERSION_NOT_MATCH_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)17, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LICENSE_VERSION_NOT_MATCH(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LICENSE_VERSION_NOT_MATCH_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_VERSION_NOT_MATCH(string[] parameters)
        {
            STR_ERROR_LICENSE_VERSION_NOT_MATCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// IDs 18, 19, 20, 23, 24, 25 and 28 share this three-field Error shape and differ only in
        /// ID and Task.
        /// </summary>
        [Event(STR_ERROR_LFDS_NO_LFDS_CONFIG_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)18, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LFDS_NO_LFDS_CONFIG(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LFDS_NO_LFDS_CONFIG_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_NO_LFDS_CONFIG(string[] parameters)
        {
            // Three-slot mapping, with parameter0 first.
            STR_ERROR_LFDS_NO_LFDS_CONFIG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(STR_ERROR_LFDS_NO_REALM_CONFIG_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)19, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LFDS_NO_REALM_CONFIG(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LFDS_NO_REALM_CONFIG_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_NO_REALM_CONFIG(string[] parameters)
        {
            STR_ERROR_LFDS_NO_REALM_CONFIG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// The ID 20 error carries one detail value in parameter0.
        /// </summary>
        [Event(STR_ERROR_GENERAL_SORT_NOT_SUPPORT_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)20, Keywords = (EventKeywords)1)]
        public void STR_ERROR_GENERAL_SORT_NOT_SUPPORT(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_GENERAL_SORT_NOT_SUPPORT_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_SORT_NOT_SUPPORT(string[] parameters)
        {
            STR_ERROR_GENERAL_SORT_NOT_SUPPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Two-field error under ID 21, distinct from the generic error at ID 7.
        /// </summary>
        [Event(STR_ERROR_GENERAL_UNKNOWN_ERROR_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)21, Keywords = (EventKeywords)1)]
        public void STR_ERROR_GENERAL_UNKNOWN_ERROR(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_GENERAL_UNKNOWN_ERROR_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_UNKNOWN_ERROR(string[] parameters)
        {
            STR_ERROR_GENERAL_UNKNOWN_ERROR(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Another two-field error. Only stack_track and attributes reach the payload.
        /// </summary>
        [Event(STR_ERROR_GENERAL_UNKNOWN_USER_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)22, Keywords = (EventKeywords)1)]
        public void STR_ERROR_GENERAL_UNKNOWN_USER(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_GENERAL_UNKNOWN_USER_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_UNKNOWN_USER(string[] parameters)
        {
            STR_ERROR_GENERAL_UNKNOWN_USER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// This is a three-field error. The guard and write follow the same pattern as the others.
        /// </summary>
        [Event(STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)23, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_FAILED_TO_FIND_GENERALDATA(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Three-field error under ID 24. Its Task equals its ID, like every other event here.
        /// </summary>
        [Event(STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)24, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_NAMESPACE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Three-field error under ID 25, with the detail value in parameter0.
        /// </summary>
        [Event(STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)25, Keywords = (EventKeywords)1)]
        public void STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH(string[] parameters)
        {
            STR_ERROR_CONFIGURATION_INVALID_CONFIGURATION_PATH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This is one of the two Informational events. A session enabled at Warning or Error level
        /// does not receive it, because Informational sits below those levels.
        /// </summary>
        [Event(STR_INFO_GENERAL_IS_CLOSED_ID, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)26, Keywords = (EventKeywords)1)]
        public void STR_INFO_GENERAL_IS_CLOSED(string parameter0, string stack_track, string attributes)
        {
            // The guard level must stay Informational to match the attribute. With Error here, the
            // event would be suppressed for sessions that asked for informational output.
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_INFO_GENERAL_IS_CLOSED_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_IS_CLOSED(string[] parameters)
        {
            STR_INFO_GENERAL_IS_CLOSED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This event's leading field is named service_name instead of parameter0, so that is the
        /// payload field name listeners see for ID 27.
        /// </summary>
        [Event(STR_INFO_GENERAL_IS_UP_AND_RUNNING_ID, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)27, Keywords = (EventKeywords)1)]
        public void STR_INFO_GENERAL_IS_UP_AND_RUNNING(string service_name, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_INFO_GENERAL_IS_UP_AND_RUNNING_ID, service_name, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_IS_UP_AND_RUNNING(string[] parameters)
        {
            // Slot 0 becomes service_name, slot 1 stack_track and slot 2 attributes.
            STR_INFO_GENERAL_IS_UP_AND_RUNNING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Three-field error under ID 28, with the detail value in parameter0.
        /// </summary>
        [Event(STR_ERROR_LFDS_ISSUER_NOT_MATCHED_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)28, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LFDS_ISSUER_NOT_MATCHED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LFDS_ISSUER_NOT_MATCHED_ID, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_ISSUER_NOT_MATCHED(string[] parameters)
        {
            STR_ERROR_LFDS_ISSUER_NOT_MATCHED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// This is the last event, ID 29, with only the two trailing fields. A new event would
        /// follow with ID 30 and a matching Task value.
        /// </summary>
        [Event(STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME_ID, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)29, Keywords = (EventKeywords)1)]
        public void STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1, (EventChannel)16))
            {
                this.WriteEvent(STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME_ID, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME(string[] parameters)
        {
            // Two-slot mapping: slot 0 is stack_track and slot 1 is attributes.
            STR_ERROR_LFDS_ISSUER_REALM_URL_SCHEMA_NOT_SAME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }
    }
}
