/*
 * Gives each event id from 30 to 58 a constant name, nested privately inside AuditEventSource so
 * that only that class can refer to the ids by name instead of as bare numbers.
 */
namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource
    {
        /// <summary>
        /// Event ids of the events in AuditEventSource.Events030To058.cs, the same numbers ResourceWrapper.TryGetResource maps.
        /// </summary>
        private static class EventIds
        {
            /// <summary>
            /// The ids run without gaps, one per event, in the order listed. A constant names an
            /// event only while it equals that event's EventAttribute id; changing a value here
            /// renumbers nothing and only makes the name point at a different id. Being const, each
            /// value is compiled into the code that reads it, so that code must be rebuilt to see a
            /// change.
            /// </summary>
            public const int STR_ERROR_GENERAL_MAX_RECEIVED_MESSAGE_IS_OUT_OF_RANGE = 30;
            public const int STR_WARN_CONFIGURATION_NO_CONFIGURATION_FOUND_IN_CONFIGURATION_KEY = 31;
            public const int STR_WARN_GENERAL_NEED_RELOGIN = 32;
            public const int STR_INFO_GENERAL_STARTING = 33;
            public const int STR_INFO_GENERAL_STOPPING = 34;
            public const int STR_ERROR_GENERAL_MESSAGE = 35;
            public const int STR_CRITICAL_GENERAL_MESSAGE = 36;
            public const int STR_DEBUG_GENERAL_MESSAGE = 37;
            public const int STR_INFO_GENERAL_MESSAGE = 38;
            public const int STR_WARN_GENERAL_MESSAGE = 39;
            public const int STR_ERROR_GENERAL_FAILED_RENEW_TOKEN = 40;
            public const int STR_DEBUG_GENERAL_CREATE_NEW_WCF_CLIENT = 41;
            public const int STR_DEBUG_GENERAL_REFER = 42;
            public const int STR_DEBUG_GENERAL_URI = 43;
            public const int STR_INFO_GENERAL_APPLICATION_IS_LICENSED = 44;
            public const int STR_ERROR_GENERAL_EXCEPTION = 45;
            public const int STR_ERROR_CONFIGURATION_EXCEPTION = 46;
            public const int STR_ERROR_GENERAL_RELOGIN_EXCEPTION = 47;
            public const int STR_ERROR_GENERAL_REPORT_EXCEPTION = 48;
            public const int STR_DEBUG_GENERAL_REPORT_EXCEPTION = 49;
            public const int STR_DEBUG_GENERAL_EXCEPTION = 50;
            public const int STR_WARN_UTILITY_FAILED_TO_LOCK_FILE = 51;
            public const int STR_WARN_UTILITY_FAILED_TO_WRITE_FILE = 52;
            public const int STR_ERROR_SERVICECONTAINER_CREATE_SERVICE_FAILED = 53;
            public const int STR_ERROR_SERVICECONTAINER_SERVICE_FAILED_TO_DELETE = 54;
            public const int STR_ERROR_SERVICECONTAINER_DUPLICATE_SERVICEREGISTRATION_NAMES = 55;
            public const int STR_ERROR_SERVICECONTAINER_GIVEN_SERVICE_TYPE_NOT_IMPLEMENT_IMANAGEDSERVICE = 56;
            public const int STR_ERROR_SERVICECONTAINER_IS_INVALID = 57;
            public const int STR_ERROR_SERVICECONTAINER_NOT_IMPLEMENT_IMANAGEDSERVICE_NOT_START_INSTANCE = 58;
        }
    }
}
