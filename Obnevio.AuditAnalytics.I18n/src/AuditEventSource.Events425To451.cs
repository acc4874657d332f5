/*
 * Emits schema-migration audit events through .NET EventSource. Each event is an [Event] method
 * that checks IsEnabled for its own level, keyword and channel, then calls WriteEvent with the
 * same ID. Most events also have a [NonEvent] Log_ wrapper that takes a positional string array
 * and passes its entries, read through SafeGetMessage, into that method's arguments in order.
 * Every event here ends its payload with stack_track and attributes.
 */
using System.Diagnostics.Tracing;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {
        /// <summary>
        /// Passes the first four array entries, in order, into the four arguments of
        /// STR_ERROR_SCHEMA_MIGRATION_ROLLBACK_SWAP. Entries past index 3 are never read, so
        /// callers must put the values in that exact order.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_ROLLBACK_SWAP(string[] parameters)
        {
            this.STR_ERROR_SCHEMA_MIGRATION_ROLLBACK_SWAP(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// For event 425, the attribute ID, the Task cast and the first WriteEvent argument must
        /// all stay the same number. EventSource ties the WriteEvent call to this attribute by ID.
        /// Payload fields take their names and order from this method's parameters, so reordering
        /// parameters changes what listeners read for each field.
        /// </summary>
        [Event(425, Keywords = Keywords.Configurations,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)425)]
        public void STR_ERROR_SCHEMA_MIGRATION_START_CATALOG(string catalog_id, string stack_track, string attributes)
        {
            // The three-part IsEnabled check needs the level, the keyword and the channel to match
            // together. A session that wants Configurations at Error level but not the Admin
            // channel therefore gets nothing, and WriteEvent is skipped entirely.
            if (this.IsEnabled(EventLevel.Error, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(425, catalog_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Maps parameters[0] to catalog_id, [1] to stack_track and [2] to attributes. Nothing
        /// checks names, only positions.
        /// </summary>
        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_START_CATALOG(string[] parameters)
        {
            this.STR_ERROR_SCHEMA_MIGRATION_START_CATALOG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Error event 426 carries two catalog IDs, shadow first and original second, ahead of the
        /// shared stack_track and attributes fields, for four string fields in all.
        /// </summary>
        [Event(426, Keywords = Keywords.Configurations,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)426)]
        public void STR_ERROR_SCHEMA_MIGRATION_SWAP_CATALOGS(string shadow_catalog_id, string original_catalog_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.Configurations, EventChannel.Admin))
            {
                // EventSource has dedicated WriteEvent overloads only for up to three strings.
                // Four strings go through the params object[] overload, which builds an array on
                // every call. The IsEnabled guard above keeps that cost away when no session is
                // listening.
                WriteEvent(426, shadow_catalog_id, original_catalog_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_SWAP_CATALOGS(string[] parameters)
        {
            // Index order must mirror the event's parameter order: 0 shadow_catalog_id, 1
            // original_catalog_id, 2 stack_track, 3 attributes.
            this.STR_ERROR_SCHEMA_MIGRATION_SWAP_CATALOGS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 427 has the widest payload in this group: seven string fields. It shares the
        /// Configurations keyword, Error level and Admin channel with 425 and 426.
        /// </summary>
        [Event(427, Keywords = Keywords.Configurations,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)427)]
        public void STR_ERROR_SCHEMA_MIGRATION_SWITCH_CATALOG(string shadow_catalog_id, string original_catalog_id, string data_source, string customer_id, string cause, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, Keywords.Configurations, EventChannel.Admin))
            {
                // The arguments must follow the declared parameter order exactly. EventSource
                // serializes them positionally against the manifest built from this method's
                // signature, so swapping two arguments here mislabels the fields without any
                // error.
                WriteEvent(427, shadow_catalog_id, original_catalog_id, data_source, customer_id, cause, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_SWITCH_CATALOG(string[] parameters)
        {
            // Given {"s","o","d","c","x","t","a"}, this yields shadow_catalog_id="s",
            // original_catalog_id="o", data_source="d", customer_id="c", cause="x",
            // stack_track="t" and attributes="a". An array shorter than seven still calls
            // SafeGetMessage for every index from 0 to 6.
            this.STR_ERROR_SCHEMA_MIGRATION_SWITCH_CATALOG(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4), SafeGetMessage(parameters, 5), SafeGetMessage(parameters, 6));
        }

        /// <summary>
        /// Event 428 is the first Informational event in this group. Its IsEnabled check must use
        /// the same level as the attribute's Level, so that the guard and the manifest agree on
        /// which sessions receive it.
        /// </summary>
        [Event(428, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)428)]
        public void STR_INFO_SCHEMA_MIGRATION_STILL_INDEXING(string catalog_id, string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                // Five strings again go through the object[] overload of WriteEvent, behind the
                // same guard.
                WriteEvent(428, catalog_id, data_source, customer_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Positions 0 to 4 fill catalog_id, data_source, customer_id, stack_track and attributes
        /// in that order.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_STILL_INDEXING(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_STILL_INDEXING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3), SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// Event 429 uses the Users keyword, Verbose level and Operational channel, unlike the
        /// Configurations/Admin events around it. A session enabled only for Configurations never
        /// sees it. ETW does not accept Verbose-level events on the Admin channel, so moving this
        /// event there would not work.
        /// </summary>
        [Event(429, Keywords = Keywords.Users,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)429)]
        public void STR_DEBUG_SCHEMA_MIGRATION_MIGRATED(string data_source, string stack_track, string attributes)
        {
            // The guard repeats Verbose, Users and Operational from the attribute. Changing one
            // side without the other lets the two drift apart.
            if (this.IsEnabled(EventLevel.Verbose, Keywords.Users, EventChannel.Operational))
            {
                WriteEvent(429, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Three positions only: 0 data_source, 1 stack_track, 2 attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEMA_MIGRATION_MIGRATED(string[] parameters)
        {
            this.STR_DEBUG_SCHEMA_MIGRATION_MIGRATED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Informational event 430 reports data_source and customer_id ahead of the shared trailing
        /// fields.
        /// </summary>
        [Event(430, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)430)]
        public void STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED_IN_LFFTS(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(430, data_source, customer_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Reads indices 0 to 3 in order into the event's four parameters.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED_IN_LFFTS(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED_IN_LFFTS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 431 has the same four-field shape and routing as 430. Only the ID distinguishes
        /// them, so each needs its own unique number.
        /// </summary>
        [Event(431, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)431)]
        public void STR_INFO_SCHEMA_MIGRATION_BACKUP_REPORTS(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(431, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_BACKUP_REPORTS(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_BACKUP_REPORTS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 432 is at Warning level on the Admin channel. A session filtering at Error level
        /// or stricter skips it, while Warning or Informational sessions receive it.
        /// </summary>
        [Event(432, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)432)]
        public void STR_WARN_SCHEMA_MIGRATION_LOAD_FIRST_RECORD(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(432, data_source, customer_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Index 0 is data_source and index 1 is customer_id, then the two shared trailing fields.
        /// </summary>
        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_LOAD_FIRST_RECORD(string[] parameters)
        {
            this.STR_WARN_SCHEMA_MIGRATION_LOAD_FIRST_RECORD(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 433 carries only customer_id plus the trailing fields. Three strings let
        /// WriteEvent use its dedicated three-string overload rather than an object array.
        /// </summary>
        [Event(433, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)433)]
        public void STR_INFO_SCHEMA_MIGRATION_INDEXED_CUSTOMER(string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(433, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_INDEXED_CUSTOMER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_INDEXED_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 434 has the same three-field layout as 433. Listeners tell them apart by ID alone.
        /// </summary>
        [Event(434, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)434)]
        public void STR_INFO_SCHEMA_MIGRATION_INDEXING_CUSTOMER(string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(434, customer_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Positions 0 to 2 map to customer_id, stack_track and attributes.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_INDEXING_CUSTOMER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_INDEXING_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 435 carries data_source and customer_id, with the Informational, Configurations
        /// and Admin routing used by most events here.
        /// </summary>
        [Event(435, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)435)]
        public void STR_INFO_SCHEMA_MIGRATION_SWITCHED(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(435, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_SWITCHED(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_SWITCHED(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 436 is the customer-only counterpart of 435: one leading field, then the two
        /// shared trailing fields.
        /// </summary>
        [Event(436, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)436)]
        public void STR_INFO_SCHEMA_MIGRATION_SWITCHED_CUSTOMER(string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(436, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_SWITCHED_CUSTOMER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_SWITCHED_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 437 uses the same four-field shape as 435, under its own ID and Task.
        /// </summary>
        [Event(437, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)437)]
        public void STR_INFO_SCHEMA_MIGRATION_SWITCHING(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(437, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_SWITCHING(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_SWITCHING(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 438 is the customer-only counterpart of 437, with three string fields.
        /// </summary>
        [Event(438, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)438)]
        public void STR_INFO_SCHEMA_MIGRATION_SWITCHING_CUSTOMER(string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(438, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_SWITCHING_CUSTOMER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_SWITCHING_CUSTOMER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 439 is the second event on the Users keyword, Verbose level and Operational
        /// channel, so it reaches only sessions enabled for that keyword at Verbose.
        /// </summary>
        [Event(439, Keywords = Keywords.Users,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)439)]
        public void STR_DEBUG_SCHEMA_MIGRATION_SKIP_PROCESS(string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, Keywords.Users, EventChannel.Operational))
            {
                // Three strings, so the dedicated three-string WriteEvent overload applies.
                WriteEvent(439, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_SCHEMA_MIGRATION_SKIP_PROCESS(string[] parameters)
        {
            this.STR_DEBUG_SCHEMA_MIGRATION_SKIP_PROCESS(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Events 440 to 443 carry no leading fields, only stack_track and attributes, so their
        /// payloads have two strings.
        /// </summary>
        [Event(440, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)440)]
        public void STR_INFO_SCHEMA_MIGRATION_FINISH_INDEX_SCHEDULER(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(440, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_FINISH_INDEX_SCHEDULER(string[] parameters)
        {
            // Only indices 0 and 1 are read. Any further entries in the array are ignored.
            this.STR_INFO_SCHEMA_MIGRATION_FINISH_INDEX_SCHEDULER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 441 matches 440 in shape and routing. Only the ID and Task differ.
        /// </summary>
        [Event(441, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)441)]
        public void STR_INFO_SCHEMA_MIGRATION_FINISH_SWITCH_SCHEDULER(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(441, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_FINISH_SWITCH_SCHEDULER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_FINISH_SWITCH_SCHEDULER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 442 has the same two-field layout, under ID and Task 442.
        /// </summary>
        [Event(442, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)442)]
        public void STR_INFO_SCHEMA_MIGRATION_START_INDEX_SCHEDULER(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(442, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_START_INDEX_SCHEDULER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_START_INDEX_SCHEDULER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 443 completes the two-field set, under its own ID and Task.
        /// </summary>
        [Event(443, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)443)]
        public void STR_INFO_SCHEMA_MIGRATION_START_SWITCH_SCHEDULER(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(443, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_START_SWITCH_SCHEDULER(string[] parameters)
        {
            this.STR_INFO_SCHEMA_MIGRATION_START_SWITCH_SCHEDULER(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Warning event 444 names its first two payload fields parameter0 and parameter1. Those
        /// names pass through to listeners as the field names, so renaming them changes what
        /// consumers must look up.
        /// </summary>
        [Event(444, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)444)]
        public void STR_WARN_SCHEMA_MIGRATION_SKIP_SWITCH(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(444, parameter0, parameter1, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_SKIP_SWITCH(string[] parameters)
        {
            // Indices 0 and 1 fill parameter0 and parameter1, then 2 and 3 fill stack_track and
            // attributes.
            this.STR_WARN_SCHEMA_MIGRATION_SKIP_SWITCH(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Events 445 to 448 are all Warning level with the same data_source, customer_id,
        /// stack_track and attributes layout. They differ only by ID.
        /// </summary>
        [Event(445, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)445)]
        public void STR_WARN_SCHEMA_MIGRATION_MIGRATE_REPOSITORY(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(445, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_MIGRATE_REPOSITORY(string[] parameters)
        {
            // Same positional mapping as the other four-field Warning wrappers: data_source,
            // customer_id, stack_track, attributes.
            this.STR_WARN_SCHEMA_MIGRATION_MIGRATE_REPOSITORY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 446 is a Warning with the shared four-field layout, under ID and Task 446.
        /// </summary>
        [Event(446, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)446)]
        public void STR_WARN_SCHEMA_MIGRATION_SWITCH_REPOSITORY(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(446, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_SWITCH_REPOSITORY(string[] parameters)
        {
            this.STR_WARN_SCHEMA_MIGRATION_SWITCH_REPOSITORY(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 447 is a Warning with the same layout, under its own ID.
        /// </summary>
        [Event(447, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)447)]
        public void STR_WARN_SCHEMA_MIGRATION_RESET_PROFILE(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(447, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_RESET_PROFILE(string[] parameters)
        {
            this.STR_WARN_SCHEMA_MIGRATION_RESET_PROFILE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Event 448 is the last of the four-field Warning events in this group.
        /// </summary>
        [Event(448, Keywords = Keywords.Configurations,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)448)]
        public void STR_WARN_SCHEMA_MIGRATION_RESUME_DATA_SOURCE(string data_source, string customer_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(448, data_source, customer_id, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_SCHEMA_MIGRATION_RESUME_DATA_SOURCE(string[] parameters)
        {
            // Reads indices 0 to 3. Index 1 becomes customer_id, so swapping data_source and
            // customer_id in the caller's array swaps them in the event too.
            this.STR_WARN_SCHEMA_MIGRATION_RESUME_DATA_SOURCE(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2), SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Informational event 449 has one leading field named parameter0, which listeners see
        /// under that name, followed by the two shared trailing fields.
        /// </summary>
        [Event(449, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)449)]
        public void STR_INFO_SCHEMA_MIGRATION_LOAD_UPLOADED_LIST(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(449, parameter0, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_LOAD_UPLOADED_LIST(string[] parameters)
        {
            // Position 0 goes to parameter0, and positions 1 and 2 go to the trailing fields.
            this.STR_INFO_SCHEMA_MIGRATION_LOAD_UPLOADED_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1), SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Event 450 carries only the two shared trailing fields, like events 440 to 443.
        /// </summary>
        [Event(450, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)450)]
        public void STR_INFO_SCHEMA_MIGRATION_NO_UPLOADED_LIST(string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                WriteEvent(450, stack_track, attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_SCHEMA_MIGRATION_NO_UPLOADED_LIST(string[] parameters)
        {
            // Two positions are read: 0 for stack_track and 1 for attributes.
            this.STR_INFO_SCHEMA_MIGRATION_NO_UPLOADED_LIST(SafeGetMessage(parameters, 0), SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Event 451 has the same three-field layout as 449, with parameter0 first, under ID and
        /// Task 451.
        /// </summary>
        [Event(451, Keywords = Keywords.Configurations,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)451)]
        public void STR_INFO_SCHEMA_MIGRATION_UPLOADED_LIST(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, Keywords.Configurations, EventChannel.Admin))
            {
                // The ID passed here must equal the attribute's 451. WriteEvent uses this number
                // to find the event's metadata.
                WriteEvent(451, parameter0, stack_track, attributes);
            }
        }
    }
}
