using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
#pragma warning disable 1591
    public sealed partial class AuditEventSource : EventSource
    {
        [Event(226, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)226)]
        public void STR_INFO_BACKUP_INVALID_CONFIGURATION_FILE(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(226, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_BACKUP_INVALID_CONFIGURATION_FILE(string[] parameters)
        {
            STR_INFO_BACKUP_INVALID_CONFIGURATION_FILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(227, Keywords=(EventKeywords)1L, Level=EventLevel.Error, Channel=EventChannel.Admin, Task=(EventTask)227)]
        public void STR_ERROR_RABBITMQ_FAILED_TO_CONNECT(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(227, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_RABBITMQ_FAILED_TO_CONNECT(string[] parameters)
        {
            STR_ERROR_RABBITMQ_FAILED_TO_CONNECT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(228, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)228)]
        public void STR_WARN_RABBITMQ_FAILED_TO_PUBLISH_MESSAGE(
            string parameter0, string parameter1, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(228, parameter0, parameter1, parameter2, parameter3, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_RABBITMQ_FAILED_TO_PUBLISH_MESSAGE(string[] parameters)
        {
            STR_WARN_RABBITMQ_FAILED_TO_PUBLISH_MESSAGE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        [Event(229, Keywords=(EventKeywords)1L, Level=EventLevel.Error, Channel=EventChannel.Admin, Task=(EventTask)229)]
        public void STR_ERROR_RABBITMQ_GENERAL_EXCEPTION(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(229, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_RABBITMQ_GENERAL_EXCEPTION(string[] parameters)
        {
            STR_ERROR_RABBITMQ_GENERAL_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(230, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)230)]
        public void STR_WARN_RABBITMQ_MISCONFIGURED_ROUTING(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(230, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_RABBITMQ_MISCONFIGURED_ROUTING(string[] parameters)
        {
            STR_WARN_RABBITMQ_MISCONFIGURED_ROUTING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(231, Keywords=(EventKeywords)1L, Level=EventLevel.Critical, Channel=EventChannel.Admin, Task=(EventTask)231)]
        public void STR_CRITICAL_PROGRAM_IS_TERMINATING(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Critical, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(231, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_CRITICAL_PROGRAM_IS_TERMINATING(string[] parameters)
        {
            STR_CRITICAL_PROGRAM_IS_TERMINATING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(232, Keywords=(EventKeywords)1L, Level=EventLevel.Error, Channel=EventChannel.Admin, Task=(EventTask)232)]
        public void STR_ERROR_RABBITMQ_NOT_WORKING(
            string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(232, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_RABBITMQ_NOT_WORKING(string[] parameters)
        {
            STR_ERROR_RABBITMQ_NOT_WORKING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        [Event(233, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)233)]
        public void STR_INFO_FINISH_MIGRATE_REPORT(
            string customer_id, string data_source, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(233, customer_id, data_source, parameter2, parameter3, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_FINISH_MIGRATE_REPORT(string[] parameters)
        {
            STR_INFO_FINISH_MIGRATE_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        [Event(234, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)234)]
        public void STR_INFO_START_MIGRATE_REPORT(
            string customer_id, string data_source, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(234, customer_id, data_source, parameter2, parameter3, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_START_MIGRATE_REPORT(string[] parameters)
        {
            STR_INFO_START_MIGRATE_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        [Event(235, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)235)]
        public void STR_WARN_UNSUPPORTED_REPORT_MIGRATION(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(235, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_UNSUPPORTED_REPORT_MIGRATION(string[] parameters)
        {
            STR_WARN_UNSUPPORTED_REPORT_MIGRATION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(236, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)236)]
        public void STR_WARN_REPORT_OPERATION_FAILED(
            string parameter0, string report_id, string data_source, string parameter3, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(236, parameter0, report_id, data_source, parameter3, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_REPORT_OPERATION_FAILED(string[] parameters)
        {
            STR_WARN_REPORT_OPERATION_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5));
        }

        [Event(237, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)237)]
        public void STR_WARN_MALFORMED_ID(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(237, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MALFORMED_ID(string[] parameters)
        {
            STR_WARN_MALFORMED_ID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(238, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)238)]
        public void STR_INFO_IMPORT_STATUS(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(238, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_IMPORT_STATUS(string[] parameters)
        {
            STR_INFO_IMPORT_STATUS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(239, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)239)]
        public void STR_WARN_FAILED_TO_ACQUIRE_IMPORT_REPORTER_LOCK(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(239, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_FAILED_TO_ACQUIRE_IMPORT_REPORTER_LOCK(string[] parameters)
        {
            STR_WARN_FAILED_TO_ACQUIRE_IMPORT_REPORTER_LOCK(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(240, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)240)]
        public void STR_INFO_SAVEDREPORT_MIGRATION_FINISHED(
            string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(240, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SAVEDREPORT_MIGRATION_FINISHED(string[] parameters)
        {
            STR_INFO_SAVEDREPORT_MIGRATION_FINISHED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(241, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)241)]
        public void STR_INFO_DATA_AGE_CHANGED(
            string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(241, data_source, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_DATA_AGE_CHANGED(string[] parameters)
        {
            STR_INFO_DATA_AGE_CHANGED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(242, Keywords=(EventKeywords)1L, Level=EventLevel.Error, Channel=EventChannel.Admin, Task=(EventTask)242)]
        public void STR_ERROR_FOLDER_NOT_EXIST(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(242, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_FOLDER_NOT_EXIST(string[] parameters)
        {
            STR_ERROR_FOLDER_NOT_EXIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(243, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)243)]
        public void STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_ACS(
            string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(243, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_ACS(string[] parameters)
        {
            STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_ACS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(244, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)244)]
        public void STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_METADATA_SERVICE(
            string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(244, parameter0, parameter1, parameter2, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_METADATA_SERVICE(string[] parameters)
        {
            STR_WARN_ACS_FAILED_TO_COMMUNICATE_WITH_METADATA_SERVICE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(245, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)245)]
        public void STR_WARN_ACCESSCONTROL_EXCEPTION(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(245, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_ACCESSCONTROL_EXCEPTION(string[] parameters)
        {
            STR_WARN_ACCESSCONTROL_EXCEPTION(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(246, Keywords=(EventKeywords)2L, Level=EventLevel.Verbose, Channel=EventChannel.Operational, Task=(EventTask)246)]
        public void STR_DEBUG_VALIDATION_INVALID_SID(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, (EventKeywords) 2, EventChannel.Operational))
            {
                WriteEvent(246, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_VALIDATION_INVALID_SID(string[] parameters)
        {
            STR_DEBUG_VALIDATION_INVALID_SID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(247, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)247)]
        public void STR_WARN_FAILED_SETUP_GENERAL_QUEUE(
            string customer_id, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(247, customer_id, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_FAILED_SETUP_GENERAL_QUEUE(string[] parameters)
        {
            STR_WARN_FAILED_SETUP_GENERAL_QUEUE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        [Event(248, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)248)]
        public void STR_WARN_IMPORT_S3_TIMEOUT(
            string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(248, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_IMPORT_S3_TIMEOUT(string[] parameters)
        {
            STR_WARN_IMPORT_S3_TIMEOUT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        [Event(249, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)249)]
        public void STR_WARN_PROFILE_INITIALIZED(
            string customer_id, string data_source, string catalog_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(249, customer_id, data_source, catalog_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_PROFILE_INITIALIZED(string[] parameters)
        {
            STR_WARN_PROFILE_INITIALIZED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(250, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)250)]
        public void STR_INFO_GENERAL_PROFILE_BEGIN_INIT(
            string customer_id, string catalog_name, string catalog_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(250, customer_id, catalog_name, catalog_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_PROFILE_BEGIN_INIT(string[] parameters)
        {
            STR_INFO_GENERAL_PROFILE_BEGIN_INIT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(251, Keywords=(EventKeywords)1L, Level=EventLevel.Informational, Channel=EventChannel.Admin, Task=(EventTask)251)]
        public void STR_INFO_GENERAL_PROFILE_INIT(
            string customer_id, string catalog_name, string catalog_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(251, customer_id, catalog_name, catalog_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_GENERAL_PROFILE_INIT(string[] parameters)
        {
            STR_INFO_GENERAL_PROFILE_INIT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        [Event(252, Keywords=(EventKeywords)1L, Level=EventLevel.Warning, Channel=EventChannel.Admin, Task=(EventTask)252)]
        public void STR_WARN_GENERAL_PROFILE_NOT_INIT(
            string customer_id, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, (EventKeywords) 1, EventChannel.Admin))
            {
                WriteEvent(252, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_GENERAL_PROFILE_NOT_INIT(string[] parameters)
        {
            STR_WARN_GENERAL_PROFILE_NOT_INIT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }
    }
#pragma warning restore 1591
}
