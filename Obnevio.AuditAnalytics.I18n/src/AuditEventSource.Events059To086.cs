/*
 * Declares part of an EventSource that publishes error events 59 through 85 and one informational
 * event, 86, all on the Admin channel under keyword bit 1. Each [Event] method takes its message
 * arguments followed by stack_track and attributes. It checks IsEnabled for its own level, keyword
 * and channel, then passes the values in the same order to WriteEvent with its own ID. Events 59
 * to 85 each have a [NonEvent] Log_ companion that takes a string array and fills those parameters
 * by position through SafeGetMessage. Within every event the attribute ID, the Task number and the
 * ID given to WriteEvent are the same value.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : EventSource
    {
        #region Event Methods

        #region Error log
        /// <summary>
        /// Unpacks array indices 0, 1 and 2 into the three-argument event method of the same name.
        /// [NonEvent] stops EventSource from registering this string[] wrapper as an event of its
        /// own when it reflects over the class to build its manifest.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 59 is logged at Error level on the Admin channel under keyword bit 1. The Task
        /// value repeats the event ID, so each event here gets a task of its own in the generated
        /// manifest.
        /// </summary>
        [Event(59, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)59)]
        public void STR_ERROR_SERVICECONTAINER_NOT_SUPPORTED_SERVICE_AND_WILL_BE_DISABLED(string parameter0, string stack_track, string attributes)
        {
            // Skipping WriteEvent when no listener has enabled Error, keyword bit 1 and the Admin
            // channel avoids serializing the strings. The ID passed must equal the attribute's 59,
            // and the arguments must follow the parameter order, because EventSource maps payload
            // fields to parameters by position.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(59, parameter0, stack_track, attributes); }
        }

        /// <summary>
        /// Index 0 fills parameter0, index 1 fills stack_track and index 2 fills attributes, so
        /// callers must build the array in that order. For a short or null array, each missing slot
        /// receives whatever SafeGetMessage returns for that index.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_NOT_SUPPORTED_SERVICE_AND_WILL_BE_DISABLED(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_NOT_SUPPORTED_SERVICE_AND_WILL_BE_DISABLED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 60 carries two message arguments ahead of stack_track and attributes, four strings
        /// in all.
        /// </summary>
        [Event(60, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)60)]
        public void STR_ERROR_GENERAL_NOT_SUPPORTED(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // EventSource has typed WriteEvent overloads for at most three strings, so this
            // four-string call binds to WriteEvent(int, params object[]). That overload builds an
            // argument array on every write that passes the IsEnabled check.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(60, parameter0, parameter1, stack_track, attributes); }
        }

        /// <summary>
        /// Indices 0 and 1 go to the message arguments, 2 to stack_track and 3 to attributes. This
        /// wrapper reads no index past 3.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_NOT_SUPPORTED(string[] parameters){ this.STR_ERROR_GENERAL_NOT_SUPPORTED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));}
        /// <summary>
        /// Event 61 has no message argument, so its payload is only stack_track followed by
        /// attributes.
        /// </summary>
        [Event(61, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)61)]
        public void STR_ERROR_SERVICECONTAINER_SERVICE_NAME_CANNOT_BE_NULL(string stack_track, string attributes)
        {
            // Two strings bind to the typed WriteEvent(int, string, string) overload, so no object
            // array is built here.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(61, stack_track, attributes); }
        }

        /// <summary>
        /// Reads only indices 0 and 1, so index 0 is the stack_track value here. Passing the layout
        /// of a one-argument event shifts every field. For example, {"svc", "trace", "attrs"}
        /// writes stack_track "svc" and attributes "trace", and "attrs" is never read.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICE_NAME_CANNOT_BE_NULL(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICE_NAME_CANNOT_BE_NULL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Event 62 has the one-argument shape: parameter0, then stack_track, then attributes.
        /// </summary>
        [Event(62, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)62)]
        public void STR_ERROR_SERVICECONTAINER_SERVICE_WITH_SAME_SERVICEID_ALREADY_EXISTS(string parameter0, string stack_track, string attributes)
        {
            // Three strings bind to WriteEvent(int, string, string, string). Adding a fourth
            // parameter would move this call onto the params object[] overload, as with event 60.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(62, parameter0, stack_track, attributes); }
        }

        /// <summary>
        /// Example: {"id-7", "trace", "attrs"} writes event 62 with parameter0 "id-7", stack_track
        /// "trace" and attributes "attrs".
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICE_WITH_SAME_SERVICEID_ALREADY_EXISTS(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICE_WITH_SAME_SERVICEID_ALREADY_EXISTS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// The Keywords, Level and Channel in this attribute must match the IsEnabled arguments
        /// below. If they differ, the check gates on a setting other than the one the event is
        /// published under.
        /// </summary>
        [Event(63, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)63)]
        public void STR_ERROR_SERVICECONTAINER_STOP_SERVICE_FAILED(string stack_track, string attributes)
        {
            // A listener reading event 63 finds stack_track at payload index 0 and attributes at
            // index 1.
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(63, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_STOP_SERVICE_FAILED(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_STOP_SERVICE_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Event 64 is another two-field event with no message argument.
        /// </summary>
        [Event(64, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)64)]
        public void STR_ERROR_SERVICECONTAINER_UNKNOWN_SERVICEID_NOT_START_INSTANCE(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(64, stack_track, attributes); }
        }

        /// <summary>
        /// Same two-index mapping as the wrappers for events 61 and 63.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_UNKNOWN_SERVICEID_NOT_START_INSTANCE(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_UNKNOWN_SERVICEID_NOT_START_INSTANCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Event 65 puts its single message argument first in the payload.
        /// </summary>
        [Event(65, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)65)]
        public void STR_ERROR_SERVICECONTAINER_SERVICE_NOT_EXIST(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(65, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICE_NOT_EXIST(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICE_NOT_EXIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Events 66, 67 and 68 share the one-argument shape and differ only in their ID, Task and
        /// name.
        /// </summary>
        [Event(66, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)66)]
        public void STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_RESTART(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(66, parameter0, stack_track, attributes); }
        }

        /// <summary>
        /// A three-entry array maps straight across, as for event 62.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_RESTART(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_RESTART(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        [Event(67, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)67)]
        public void STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_START(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(67, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_START(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_START(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        [Event(68, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)68)]
        public void STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_STOP(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(68, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_STOP(string[] parameters){ this.STR_ERROR_SERVICECONTAINER_SERVICES_FAILED_TO_STOP(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 69 carries only stack_track and attributes.
        /// </summary>
        [Event(69, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)69)]
        public void STR_ERROR_GENERAL_SAML_EXPIRED(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(69, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_SAML_EXPIRED(string[] parameters){ this.STR_ERROR_GENERAL_SAML_EXPIRED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Event 70 takes one message argument before the two trailing fields.
        /// </summary>
        [Event(70, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)70)]
        public void STR_ERROR_GENERAL_IS_NULL_OR_EMPTY(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(70, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_IS_NULL_OR_EMPTY(string[] parameters){ this.STR_ERROR_GENERAL_IS_NULL_OR_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 71 has no message argument, so its wrapper reads indices 0 and 1 only.
        /// </summary>
        [Event(71, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)71)]
        public void STR_ERROR_LICENSE_USER_IS_NOT_LICENSED(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(71, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_LICENSE_USER_IS_NOT_LICENSED(string[] parameters){ this.STR_ERROR_LICENSE_USER_IS_NOT_LICENSED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Events 72 and 73 each take one message argument, placed first in the payload.
        /// </summary>
        [Event(72, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)72)]
        public void STR_ERROR_LFDS_INVALID_ISSUER_URL(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(72, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_INVALID_ISSUER_URL(string[] parameters){ this.STR_ERROR_LFDS_INVALID_ISSUER_URL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        [Event(73, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)73)]
        public void STR_ERROR_LFDS_INVALID_REALM_URL(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(73, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_LFDS_INVALID_REALM_URL(string[] parameters){ this.STR_ERROR_LFDS_INVALID_REALM_URL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 74 is a two-field event.
        /// </summary>
        [Event(74, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)74)]
        public void STR_ERROR_GENERAL_NO_SUFFICIENT_RIGHT(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(74, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_NO_SUFFICIENT_RIGHT(string[] parameters){ this.STR_ERROR_GENERAL_NO_SUFFICIENT_RIGHT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Events 75 and 76 both take one message argument. Their IDs must stay distinct, because
        /// EventSource rejects two events that share an ID.
        /// </summary>
        [Event(75, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)75)]
        public void STR_ERROR_GENERAL_DESERIALIZE_XML_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(75, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_DESERIALIZE_XML_FAILED(string[] parameters){ this.STR_ERROR_GENERAL_DESERIALIZE_XML_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        [Event(76, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)76)]
        public void STR_ERROR_GENERAL_SERIALIZE_XML_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(76, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_SERIALIZE_XML_FAILED(string[] parameters){ this.STR_ERROR_GENERAL_SERIALIZE_XML_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 77 takes one message argument ahead of stack_track and attributes.
        /// </summary>
        [Event(77, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)77)]
        public void STR_ERROR_GENERAL_INVALID_IN_THE_PAST_DATETIME(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(77, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_INVALID_IN_THE_PAST_DATETIME(string[] parameters){ this.STR_ERROR_GENERAL_INVALID_IN_THE_PAST_DATETIME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 78 is the second four-string event here, so its WriteEvent call goes through the
        /// object-array overload, as event 60 does.
        /// </summary>
        [Event(78, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)78)]
        public void STR_ERROR_GENERAL_FILE_TYPE_NOT_SUPPORT(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(78, parameter0, parameter1, stack_track, attributes); }
        }

        /// <summary>
        /// Expects a four-entry array: two message arguments, then stack_track, then attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_FILE_TYPE_NOT_SUPPORT(string[] parameters){ this.STR_ERROR_GENERAL_FILE_TYPE_NOT_SUPPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));}
        /// <summary>
        /// Event 79 carries no message argument, only stack_track and attributes.
        /// </summary>
        [Event(79, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)79)]
        public void STR_ERROR_GENERAL_PORT_VALUE_SHOULD_WITHIN(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(79, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_PORT_VALUE_SHOULD_WITHIN(string[] parameters){ this.STR_ERROR_GENERAL_PORT_VALUE_SHOULD_WITHIN(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        /// <summary>
        /// Event 80 takes one message argument, written first.
        /// </summary>
        [Event(80, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)80)]
        public void STR_ERROR_GENERAL_FAILED_TO_FIND_ENDPOINT_WHICH_NAME(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(80, parameter0, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_FAILED_TO_FIND_ENDPOINT_WHICH_NAME(string[] parameters){ this.STR_ERROR_GENERAL_FAILED_TO_FIND_ENDPOINT_WHICH_NAME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Events 81 and 82 differ in shape: 81 has no message argument, while 82 has one.
        /// </summary>
        [Event(81, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)81)]
        public void STR_ERROR_GENERAL_CATALOG_PATH_SHOULDNT_BE_EMPTY(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(81, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_CATALOG_PATH_SHOULDNT_BE_EMPTY(string[] parameters){ this.STR_ERROR_GENERAL_CATALOG_PATH_SHOULDNT_BE_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        [Event(82, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)82)]
        public void STR_ERROR_GENERAL_SHOULDNT_BE_EMPTY(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(82, parameter0, stack_track, attributes); }
        }

        /// <summary>
        /// Reads indices 0 to 2. An array laid out for event 81 would put its attributes value into
        /// stack_track here.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_SHOULDNT_BE_EMPTY(string[] parameters){ this.STR_ERROR_GENERAL_SHOULDNT_BE_EMPTY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));}
        /// <summary>
        /// Event 83 is the third four-string event. Its name is long, but the manifest identifies
        /// it by ID 83 and Task 83.
        /// </summary>
        [Event(83, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)83)]
        public void STR_ERROR_GENERAL_FAILED_TO_START_OBNEVIO_FULL_TEXT_INDEXING_AND_SEARCH_SERVICE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Four strings again bind to WriteEvent(int, params object[]).
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(83, parameter0, parameter1, stack_track, attributes); }
        }

        /// <summary>
        /// Index 0 and index 1 are the two message arguments, 2 is stack_track and 3 is attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_GENERAL_FAILED_TO_START_OBNEVIO_FULL_TEXT_INDEXING_AND_SEARCH_SERVICE(string[] parameters){ this.STR_ERROR_GENERAL_FAILED_TO_START_OBNEVIO_FULL_TEXT_INDEXING_AND_SEARCH_SERVICE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));}
        /// <summary>
        /// Events 84 and 85 are both two-field events.
        /// </summary>
        [Event(84, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)84)]
        public void STR_ERROR_GENERAL_CATALOG_IS_CREATED_BY_ANOTHER_VERSION_FTS(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(84, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_CATALOG_IS_CREATED_BY_ANOTHER_VERSION_FTS(string[] parameters){ this.STR_ERROR_GENERAL_CATALOG_IS_CREATED_BY_ANOTHER_VERSION_FTS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        [Event(85, Keywords = (EventKeywords)1,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)85)]
        public void STR_ERROR_GENERAL_FAILED_TO_START_CATALOG(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(85, stack_track, attributes); }
        }

        [NonEvent]
        public void Log_STR_ERROR_GENERAL_FAILED_TO_START_CATALOG(string[] parameters){ this.STR_ERROR_GENERAL_FAILED_TO_START_CATALOG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));}
        #endregion

        /// <summary>
        /// Event 86 sits outside the Error log region and is the only Informational event here.
        /// Callers pass stack_track and attributes to it directly.
        /// </summary>
        [Event(86, Keywords = (EventKeywords)1,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)86)]
        public void STR_INFO_GENERAL_RETRY_START_CATALOG(string stack_track, string attributes)
        {
            // The check uses Informational, so a listener enabled only at Error level does not
            // receive this event. A listener enabled at Informational or Verbose receives it along
            // with the Error events above.
            if (IsEnabled(EventLevel.Informational, (EventKeywords)1, EventChannel.Admin)) { WriteEvent(86, stack_track, attributes); }
        }
        #endregion
    }
}
