#pragma warning disable IDE1006, IDE0060, CA1822
namespace Obnevio.AuditAnalytics.I18n
{
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Takes positions 0, 1 and 2 of parameters as the three arguments, in that order. The
        /// array layout is the whole contract with callers, so reordering the target method's
        /// parameters would silently swap which string lands in which payload field.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_FAILED_INIT_GENERAL_DATA_SOURCE(string[] parameters) => this.STR_WARN_FAILED_INIT_GENERAL_DATA_SOURCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// The attribute ID, the Task number and the first argument to WriteEvent are all 368. The
        /// ID must match the WriteEvent argument so that the payload is tied to this method's
        /// schema. Each event here also gets its own task, numbered the same as the event.
        /// </summary>
        [Event(368, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)368)]
        public void STR_WARN_EXPORT_TOO_MANY_DATA(string stack_track, string attributes)
        {
            // The guard passes the same level, keyword and channel as the attribute. With a
            // session enabled at Informational (4), this Warning (3) event passes the check. With
            // a session enabled only at Error (2), it is skipped before WriteEvent runs.
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                // Two strings fit a typed WriteEvent overload. The payload fields follow the
                // method's parameter order, stack_track then attributes, so listeners decode them
                // by position against the manifest.
                this.WriteEvent(368, stack_track, attributes);
            }
        }
        /// <summary>
        /// Position 0 becomes stack_track and position 1 becomes attributes. Any entries past index
        /// 1 are never read.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_EXPORT_TOO_MANY_DATA(string[] parameters) => this.STR_WARN_EXPORT_TOO_MANY_DATA(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 369 carries the widest payload in this block, five strings, with the file,
        /// repository and server fields ahead of the trailing stack_track and attributes pair.
        /// </summary>
        [Event(369, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)369)]
        public void STR_WARN_AUDITLOG_UNABLE_TO_LOAD(string audit_log_file, string repository_name, string server_name, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                // No typed WriteEvent overload takes five strings, so this call goes through the
                // params object[] form and builds an array on every write. The IsEnabled guard
                // keeps that cost off the path where no session listens.
                this.WriteEvent(369, audit_log_file, repository_name, server_name, stack_track, attributes);
            }
        }
        /// <summary>
        /// Worked mapping: for a five-entry array, index 0 is audit_log_file, 1 is repository_name,
        /// 2 is server_name, 3 is stack_track and 4 is attributes. These are written as event 369's
        /// payload in that same order.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_AUDITLOG_UNABLE_TO_LOAD(string[] parameters) => this.STR_WARN_AUDITLOG_UNABLE_TO_LOAD(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        /// <summary>
        /// Like the other three-string events here, the caller-specific value comes first as
        /// parameter0, ahead of the shared stack_track and attributes pair.
        /// </summary>
        [Event(370, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)370)]
        public void STR_WARN_LFFTS_CATALOG_SIZE_RETRIEVE_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                // Three strings match the typed three-string WriteEvent overload, so this write
                // needs no object array.
                this.WriteEvent(370, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_LFFTS_CATALOG_SIZE_RETRIEVE_FAILED(string[] parameters) => this.STR_WARN_LFFTS_CATALOG_SIZE_RETRIEVE_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Error is level 2, so sessions enabled at Error or any less severe level receive this
        /// event. Only a session limited to Critical filters it out.
        /// </summary>
        [Event(371, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)371)]
        public void STR_ERROR_MIGRATION_CONVERT_LEGACY_CONFIG(string parameter0, string stack_track, string attributes)
        {
            // The guard names Error to match the attribute. If the guard named a different level,
            // it would disagree with the level sessions are filtering on.
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(371, parameter0, stack_track, attributes);
            }
        }
        /// <summary>
        /// Index 0 becomes parameter0, index 1 stack_track and index 2 attributes. The same
        /// three-position layout holds for events 372 and 373 below.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_CONVERT_LEGACY_CONFIG(string[] parameters) => this.STR_ERROR_MIGRATION_CONVERT_LEGACY_CONFIG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Same shape, level and channel as event 371. Only the ID and task, 372, tell the two
        /// events apart in a trace.
        /// </summary>
        [Event(372, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)372)]
        public void STR_ERROR_MIGRATION_CONVERT_LEGACY_REPORT(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(372, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_CONVERT_LEGACY_REPORT(string[] parameters) => this.STR_ERROR_MIGRATION_CONVERT_LEGACY_REPORT(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 373 is the last of the three consecutive Error events with a single leading
        /// string.
        /// </summary>
        [Event(373, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)373)]
        public void STR_ERROR_MIGRATION_INVALID_LEGACY_CONFIG(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(373, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_MIGRATION_INVALID_LEGACY_CONFIG(string[] parameters) => this.STR_ERROR_MIGRATION_INVALID_LEGACY_CONFIG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Informational is level 4, so this event reaches only sessions enabled at Informational
        /// or Verbose. A session enabled at Warning drops it.
        /// </summary>
        [Event(374, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)374)]
        public void STR_INFO_MIGRATION_SUCCEED(string stack_track, string attributes)
        {
            // This check uses Informational, matching the attribute. The same is true of events
            // 376 to 381.
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(374, stack_track, attributes);
            }
        }
        /// <summary>
        /// A two-position wrapper: index 0 is stack_track and index 1 is attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_SUCCEED(string[] parameters) => this.STR_INFO_MIGRATION_SUCCEED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 375 sits between Informational events but is declared at Warning. A Warning-level
        /// session therefore sees 375 but not 374 or 376.
        /// </summary>
        [Event(375, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)375)]
        public void STR_WARN_MIGRATION_NO_DATA(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(375, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_MIGRATION_NO_DATA(string[] parameters) => this.STR_WARN_MIGRATION_NO_DATA(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 376 adds a leading parameter0 to the Informational payload, so its wrapper reads
        /// three positions instead of two.
        /// </summary>
        [Event(376, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)376)]
        public void STR_INFO_MIGRATION_SUCCEED_FOR(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(376, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_SUCCEED_FOR(string[] parameters) => this.STR_INFO_MIGRATION_SUCCEED_FOR(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Events 377, 378 and 379 share the two-string Informational shape and differ only in ID
        /// and task.
        /// </summary>
        [Event(377, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)377)]
        public void STR_INFO_MIGRATION_CONVERT_REPORTS(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(377, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_CONVERT_REPORTS(string[] parameters) => this.STR_INFO_MIGRATION_CONVERT_REPORTS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        [Event(378, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)378)]
        public void STR_INFO_MIGRATION_CONVERT_REPOSITORIES(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(378, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_CONVERT_REPOSITORIES(string[] parameters) => this.STR_INFO_MIGRATION_CONVERT_REPOSITORIES(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        [Event(379, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)379)]
        public void STR_INFO_MIGRATION_PARSE_LEGACY_CONFIG(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(379, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_PARSE_LEGACY_CONFIG(string[] parameters) => this.STR_INFO_MIGRATION_PARSE_LEGACY_CONFIG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 380 is declared at Informational even though it carries a value ahead of the stack
        /// trace. Sessions must be enabled at Informational or Verbose to capture it.
        /// </summary>
        [Event(380, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)380)]
        public void STR_INFO_MIGRATION_SKIP_FAILED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(380, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_SKIP_FAILED(string[] parameters) => this.STR_INFO_MIGRATION_SKIP_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 381 has the same three-string Informational shape as event 380.
        /// </summary>
        [Event(381, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = (EventTask)381)]
        public void STR_INFO_MIGRATION_STAGE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(381, parameter0, stack_track, attributes);
            }
        }
        /// <summary>
        /// The same mapping as the other three-position wrappers: 0 is parameter0, 1 is stack_track
        /// and 2 is attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_MIGRATION_STAGE(string[] parameters) => this.STR_INFO_MIGRATION_STAGE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// The method keeps the name STR_WARN_UAC_ENALED. The wrapper below is named to match it,
        /// so renaming one means renaming both and every caller.
        /// </summary>
        [Event(382, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)382)]
        public void STR_WARN_UAC_ENALED(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(382, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_UAC_ENALED(string[] parameters) => this.STR_WARN_UAC_ENALED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 383 is a two-string Warning event whose payload has only stack_track and
        /// attributes.
        /// </summary>
        [Event(383, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)383)]
        public void STR_WARN_MIGRATION_REPOSITORY_FAILED(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(383, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_MIGRATION_REPOSITORY_FAILED(string[] parameters) => this.STR_WARN_MIGRATION_REPOSITORY_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 384 is Error level with data_source as its leading field. Its wrapper reads it
        /// from index 0.
        /// </summary>
        [Event(384, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)384)]
        public void STR_ERROR_IMPORTING_FAILED(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(384, data_source, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_ERROR_IMPORTING_FAILED(string[] parameters) => this.STR_ERROR_IMPORTING_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 385 carries four strings: repository and user_name come first, then stack_track
        /// and attributes.
        /// </summary>
        [Event(385, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Error, Channel = EventChannel.Admin, Task = (EventTask)385)]
        public void STR_ERROR_SESSION_ACCESS_FAILED(string repository, string user_name, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                // Four strings exceed the typed WriteEvent overloads, so like event 369 this call
                // builds an object array, but only after the enabled check passes.
                this.WriteEvent(385, repository, user_name, stack_track, attributes);
            }
        }
        /// <summary>
        /// Worked mapping: index 0 is repository, 1 is user_name, 2 is stack_track and 3 is
        /// attributes. Changing the order of the event's parameters would shift all four without
        /// any compile error.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SESSION_ACCESS_FAILED(string[] parameters) => this.STR_ERROR_SESSION_ACCESS_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        /// <summary>
        /// Events 386 and 387 both lead with server_name and are both Warning. Only their IDs tell
        /// them apart.
        /// </summary>
        [Event(386, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)386)]
        public void STR_WARN_VALIDATION_INVALID_SERVER(string server_name, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(386, server_name, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_INVALID_SERVER(string[] parameters) => this.STR_WARN_VALIDATION_INVALID_SERVER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        [Event(387, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)387)]
        public void STR_WARN_VALIDATION_INVALID_SSL(string server_name, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(387, server_name, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_INVALID_SSL(string[] parameters) => this.STR_WARN_VALIDATION_INVALID_SSL(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 388 has the same shape as 386 and 387, but its leading field is named parameter0
        /// rather than server_name, so the manifest field names differ.
        /// </summary>
        [Event(388, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)388)]
        public void STR_WARN_VALIDATION_INVALID_SERVER_NAME(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(388, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_INVALID_SERVER_NAME(string[] parameters) => this.STR_WARN_VALIDATION_INVALID_SERVER_NAME(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 389 is a two-string Warning event, so it takes the typed two-string WriteEvent
        /// path.
        /// </summary>
        [Event(389, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)389)]
        public void STR_WARN_LFFTS_CATALOG_FAILED_TO_DETACH(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(389, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_LFFTS_CATALOG_FAILED_TO_DETACH(string[] parameters) => this.STR_WARN_LFFTS_CATALOG_FAILED_TO_DETACH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 390 has the same two-string Warning shape as event 389.
        /// </summary>
        [Event(390, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)390)]
        public void STR_WARN_DATASOURCE_FAILED_TO_DELETE(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(390, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_DATASOURCE_FAILED_TO_DELETE(string[] parameters) => this.STR_WARN_DATASOURCE_FAILED_TO_DELETE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 391 is Warning with data_source first. Its wrapper takes it from position 0, as
        /// the wrapper for event 384 does.
        /// </summary>
        [Event(391, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)391)]
        public void STR_WARN_REPORTING_SITE_FAILED_INIT_REPO(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(391, data_source, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_REPORTING_SITE_FAILED_INIT_REPO(string[] parameters) => this.STR_WARN_REPORTING_SITE_FAILED_INIT_REPO(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 392 has only the shared pair of fields, so its wrapper reads positions 0 and 1.
        /// </summary>
        [Event(392, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)392)]
        public void STR_WARN_LFFTS_NOT_RUNNING(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(392, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_LFFTS_NOT_RUNNING(string[] parameters) => this.STR_WARN_LFFTS_NOT_RUNNING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        /// <summary>
        /// Event 393 has a data_source lead field like event 391, at the same Warning level.
        /// </summary>
        [Event(393, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)393)]
        public void STR_WARN_MIGRATION_ONE_REPOSITORY_FAILED(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(393, data_source, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_MIGRATION_ONE_REPOSITORY_FAILED(string[] parameters) => this.STR_WARN_MIGRATION_ONE_REPOSITORY_FAILED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Events 394, 395 and 396 are three consecutive Warning events, each with parameter0 ahead
        /// of the shared pair.
        /// </summary>
        [Event(394, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)394)]
        public void STR_WARN_VALIDATION_REPORT_NAME_EXIST(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(394, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_REPORT_NAME_EXIST(string[] parameters) => this.STR_WARN_VALIDATION_REPORT_NAME_EXIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 395 uses the same three-string layout as event 394.
        /// </summary>
        [Event(395, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)395)]
        public void STR_WARN_VALIDATION_REPORT_NAME_INVALID(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(395, parameter0, stack_track, attributes);
            }
        }
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_REPORT_NAME_INVALID(string[] parameters) => this.STR_WARN_VALIDATION_REPORT_NAME_INVALID(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        /// <summary>
        /// Event 396 is the highest ID in this block. An event added later needs a new ID and task
        /// number that no other event in the class uses.
        /// </summary>
        [Event(396, Keywords = (EventKeywords)Keywords.App, Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = (EventTask)396)]
        public void STR_WARN_VALIDATION_REPORT_NAME_RESERVED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)Keywords.App, EventChannel.Admin))
            {
                this.WriteEvent(396, parameter0, stack_track, attributes);
            }
        }
        /// <summary>
        /// The last wrapper follows the same three-position layout. Index 0 becomes parameter0, 1
        /// becomes stack_track and 2 becomes attributes, and the result is written as event 396.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_VALIDATION_REPORT_NAME_RESERVED(string[] parameters) => this.STR_WARN_VALIDATION_REPORT_NAME_RESERVED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
    }
}
