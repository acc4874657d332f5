/*
 * Defines one part of a partial EventSource: events 397 through 424, which report scheduler,
 * data-source, export-validation, catalog and schema-migration activity as typed events. Each
 * event method first calls IsEnabled with its own level, keyword and channel, then calls
 * WriteEvent with the id given in its Event attribute, so no payload is written when no listener
 * wants it. Most events also have a NonEvent Log_ companion. The companion takes a positional
 * string array, reads each slot through SafeGetMessage (shared with the rest of the partial class)
 * and passes the values to the event method. Every payload ends with stack_track and attributes,
 * so in each wrapper the last two indexes feed those two fields.
 */
namespace Obnevio.AuditAnalytics.I18n {
    using System.Diagnostics.Tracing;

    public sealed partial class AuditEventSource : System.Diagnostics.Tracing.EventSource {
        
        /// <summary>
        /// Event 397 is Informational under keyword 1 on the Admin channel. Every Informational,
        /// Warning and Error event here uses that pairing. The Verbose events use keyword 2 with
        /// the Operational channel instead. Task is set to the event id itself, and the id must
        /// stay unique across every part of this EventSource.
        /// </summary>
        [System.Diagnostics.Tracing.Event(397, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(397)))]
        public void STR_INFO_SCHEDULER_SKIPPING_NOT_INITIALIZED(string parameter0, string parameter1, string stack_track, string attributes) {
            // The guard repeats the level, keyword and channel from the attribute. If the
            // attribute changes, this check must change with it, or writes that a listener asked
            // for will be skipped.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Arguments must reach WriteEvent in the same order as the method parameters,
                // because EventSource maps payload fields by position against the signature. With
                // four strings this call uses the params object[] overload, which allocates an
                // array on each write.
                this.WriteEvent(397, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// NonEvent stops EventSource from treating this public void method as an event of its own.
        /// Without it, the string[] parameter would become part of a generated event definition.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEDULER_SKIPPING_NOT_INITIALIZED(string[] parameters) {
            // The array is read by position: parameter0 comes from index 0, parameter1 from 1,
            // stack_track from 2 and attributes from 3. What a short or null array yields depends
            // on SafeGetMessage.
            this.STR_INFO_SCHEDULER_SKIPPING_NOT_INITIALIZED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 398 is the first Warning in this range. A session enabled at Informational still
        /// receives it, because Warning is more severe. A session enabled only at Warning receives
        /// this event but not 397.
        /// </summary>
        [System.Diagnostics.Tracing.Event(398, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Warning, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(398)))]
        public void STR_WARN_DATASOURCE_NOT_INITIALIZED(string parameter0, string stack_track, string attributes) {
            // The guard uses Warning, not Informational, to match the attribute. The level passed
            // here must equal the declared level for the check to mean anything.
            if (this.IsEnabled(EventLevel.Warning, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // With three strings, WriteEvent resolves to the dedicated (int, string, string,
                // string) overload, so no object array is allocated.
                this.WriteEvent(398, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// The wrapper reads three slots. Any fourth entry in the array is never read.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_WARN_DATASOURCE_NOT_INITIALIZED(string[] parameters) {
            // Index 0 feeds parameter0, 1 feeds stack_track and 2 feeds attributes.
            this.STR_WARN_DATASOURCE_NOT_INITIALIZED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 399 is Verbose on keyword 2 and the Operational channel. It reaches only sessions
        /// that enable Verbose level with a keyword mask that includes the value 2.
        /// </summary>
        [System.Diagnostics.Tracing.Event(399, Keywords=((System.Diagnostics.Tracing.EventKeywords)(2)), Level=System.Diagnostics.Tracing.EventLevel.Verbose, Channel=System.Diagnostics.Tracing.EventChannel.Operational, Task=((System.Diagnostics.Tracing.EventTask)(399)))]
        public void STR_DEBUG_VALIDATION_EXPORT_TYPE(string parameter0, string stack_track, string attributes) {
            // This guard tests keyword 2 and Operational. Copying keyword 1 and Admin from the
            // nearby events would test a different keyword and channel than the attribute
            // declares.
            if (this.IsEnabled(EventLevel.Verbose, ((EventKeywords)(2)), EventChannel.Operational))
            {
                // The id 399 here must equal the attribute id; a mismatch makes EventSource report
                // an error instead of a clean event.
                this.WriteEvent(399, parameter0, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// This wrapper is a NonEvent like the others, so it has no id or manifest entry of its
        /// own.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_DEBUG_VALIDATION_EXPORT_TYPE(string[] parameters) {
            // Three slots are read, in the same order as the event method's parameters.
            this.STR_DEBUG_VALIDATION_EXPORT_TYPE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 400 is a second Verbose, keyword 2, Operational event. It carries two unnamed data
        /// fields ahead of the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(400, Keywords=((System.Diagnostics.Tracing.EventKeywords)(2)), Level=System.Diagnostics.Tracing.EventLevel.Verbose, Channel=System.Diagnostics.Tracing.EventChannel.Operational, Task=((System.Diagnostics.Tracing.EventTask)(400)))]
        public void STR_DEBUG_VALIDATION_EXPORT_PATH(string parameter0, string parameter1, string stack_track, string attributes) {
            // The check mirrors the attribute of event 400 exactly.
            if (this.IsEnabled(EventLevel.Verbose, ((EventKeywords)(2)), EventChannel.Operational))
            {
                // Four strings again go through the object-array overload of WriteEvent.
                this.WriteEvent(400, parameter0, parameter1, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper feeds four positional fields to event 400.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_DEBUG_VALIDATION_EXPORT_PATH(string[] parameters) {
            // For an array such as {"x","y","s","a"}, parameter0 gets "x", parameter1 "y",
            // stack_track "s" and attributes "a", assuming SafeGetMessage returns present entries
            // as they are.
            this.STR_DEBUG_VALIDATION_EXPORT_PATH(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 401 carries only the trailing stack_track and attributes pair, with no data field
        /// of its own.
        /// </summary>
        [System.Diagnostics.Tracing.Event(401, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(401)))]
        public void STR_INFO_SCHEMA_MIGRATION_BUILD_LIST(string stack_track, string attributes) {
            // The guard is the same Informational, keyword 1, Admin check used by most events
            // here.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Two strings match the (int, string, string) overload of WriteEvent.
                this.WriteEvent(401, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads only indexes 0 and 1.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_BUILD_LIST(string[] parameters) {
            // In this wrapper stack_track comes from index 0 and attributes from index 1. In the
            // four-field wrappers those come from indexes 2 and 3, so callers must size the array
            // for each event.
            this.STR_INFO_SCHEMA_MIGRATION_BUILD_LIST(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Event 402 carries total_customer and total_repository as strings. Consumers receive text
        /// rather than numbers, and any formatting of the counts happens before this call.
        /// </summary>
        [System.Diagnostics.Tracing.Event(402, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(402)))]
        public void STR_INFO_SCHEMA_MIGRATION_BUILD_LIST_RESULT(string total_customer, string total_repository, string stack_track, string attributes) {
            // The check matches the attribute of event 402.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // The two totals keep their declared order in the payload.
                this.WriteEvent(402, total_customer, total_repository, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper is positional, like the others.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_BUILD_LIST_RESULT(string[] parameters) {
            // Index 0 is total_customer and index 1 is total_repository. Passing them in the other
            // order would swap the two counts without any error.
            this.STR_INFO_SCHEMA_MIGRATION_BUILD_LIST_RESULT(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 403 carries data_source then customer_id. Several migration events use this same
        /// pair in this same order.
        /// </summary>
        [System.Diagnostics.Tracing.Event(403, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(403)))]
        public void STR_INFO_SCHEMA_MIGRATION_CATALOG_CREATE(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // data_source is written first and customer_id second, matching the signature.
                this.WriteEvent(403, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_CATALOG_CREATE(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_CATALOG_CREATE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 404 has no data field, only the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(404, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(404)))]
        public void STR_INFO_SCHEMA_MIGRATION_FINISHED(string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Two-string overload, with no array allocation.
                this.WriteEvent(404, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads two slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_FINISHED(string[] parameters) {
            // Index 0 is stack_track and index 1 is attributes.
            this.STR_INFO_SCHEMA_MIGRATION_FINISHED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Event 405 carries customer_id alone, without a data source.
        /// </summary>
        [System.Diagnostics.Tracing.Event(405, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(405)))]
        public void STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER(string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload of WriteEvent.
                this.WriteEvent(405, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER(string[] parameters) {
            // Index 0 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 406 has the same shape as 405 but its own id and task, so listeners can tell the
        /// two apart by id alone.
        /// </summary>
        [System.Diagnostics.Tracing.Event(406, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(406)))]
        public void STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER_SKIP(string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Written under id 406.
                this.WriteEvent(406, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER_SKIP(string[] parameters) {
            // Index 0 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_GENERAL_FOR_CUSTOMER_SKIP(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 407 carries only the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(407, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(407)))]
        public void STR_INFO_SCHEMA_MIGRATION_GENERAL_SOURCE(string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Two-string overload.
                this.WriteEvent(407, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads two slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_GENERAL_SOURCE(string[] parameters) {
            // Index 0 is stack_track and index 1 is attributes.
            this.STR_INFO_SCHEMA_MIGRATION_GENERAL_SOURCE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Event 408 carries two unnamed fields ahead of the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(408, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(408)))]
        public void STR_INFO_SCHEMA_MIGRATION_PROGRESS(string parameter0, string parameter1, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four strings go through the object-array overload.
                this.WriteEvent(408, parameter0, parameter1, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_PROGRESS(string[] parameters) {
            // parameter0 and parameter1 come from indexes 0 and 1.
            this.STR_INFO_SCHEMA_MIGRATION_PROGRESS(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 409 carries only the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(409, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(409)))]
        public void STR_INFO_SCHEMA_MIGRATION_START(string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Two-string overload.
                this.WriteEvent(409, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads two slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_START(string[] parameters) {
            // Index 0 is stack_track and index 1 is attributes.
            this.STR_INFO_SCHEMA_MIGRATION_START(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Event 410 uses the data_source and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(410, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(410)))]
        public void STR_INFO_SCHEMA_MIGRATION_NOT_IDLE(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four strings go through the object-array overload.
                this.WriteEvent(410, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_NOT_IDLE(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_NOT_IDLE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 411 carries only the trailing pair. Its name is kept as written, because the
        /// method name becomes the event name that listeners see.
        /// </summary>
        [System.Diagnostics.Tracing.Event(411, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(411)))]
        public void STR_INFO_SHCEMA_MIGRATION_FINISHED(string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Two-string overload.
                this.WriteEvent(411, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads two slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SHCEMA_MIGRATION_FINISHED(string[] parameters) {
            // Index 0 is stack_track and index 1 is attributes.
            this.STR_INFO_SHCEMA_MIGRATION_FINISHED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }
        
        /// <summary>
        /// Event 412 uses the data_source and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(412, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(412)))]
        public void STR_INFO_MIGRATION_SCHEMA_FOR_REPORTS(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Fields are written in signature order.
                this.WriteEvent(412, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_MIGRATION_SCHEMA_FOR_REPORTS(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_INFO_MIGRATION_SCHEMA_FOR_REPORTS(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 413 carries a single catalog_id.
        /// </summary>
        [System.Diagnostics.Tracing.Event(413, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(413)))]
        public void STR_INFO_CATALOG_GET_OLDEST_RECORD(string catalog_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload.
                this.WriteEvent(413, catalog_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_CATALOG_GET_OLDEST_RECORD(string[] parameters) {
            // Index 0 is catalog_id.
            this.STR_INFO_CATALOG_GET_OLDEST_RECORD(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 414 is a Warning that carries customer_id.
        /// </summary>
        [System.Diagnostics.Tracing.Event(414, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Warning, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(414)))]
        public void STR_WARN_SCHEMA_MIGRATION_FAILED(string customer_id, string stack_track, string attributes) {
            // The guard uses the Warning level from the attribute.
            if (this.IsEnabled(EventLevel.Warning, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload.
                this.WriteEvent(414, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_WARN_SCHEMA_MIGRATION_FAILED(string[] parameters) {
            // Index 0 is customer_id.
            this.STR_WARN_SCHEMA_MIGRATION_FAILED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 415 is Verbose on keyword 2 and Operational. It has the widest payload in this
        /// range, with three data fields before the trailing pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(415, Keywords=((System.Diagnostics.Tracing.EventKeywords)(2)), Level=System.Diagnostics.Tracing.EventLevel.Verbose, Channel=System.Diagnostics.Tracing.EventChannel.Operational, Task=((System.Diagnostics.Tracing.EventTask)(415)))]
        public void STR_DEBUG_SCHEMA_MIGRATION_GET_FIRST_RECORD(string data_source, string customer_id, string parameter2, string stack_track, string attributes) {
            // The guard tests keyword 2 and Operational, not the keyword 1 and Admin pairing used
            // by its neighbours.
            if (this.IsEnabled(EventLevel.Verbose, ((EventKeywords)(2)), EventChannel.Operational))
            {
                // Five strings go through the object-array overload of WriteEvent.
                this.WriteEvent(415, data_source, customer_id, parameter2, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads five slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_DEBUG_SCHEMA_MIGRATION_GET_FIRST_RECORD(string[] parameters) {
            // Indexes 0 to 2 feed data_source, customer_id and parameter2. stack_track is at index
            // 3 and attributes at index 4.
            this.STR_DEBUG_SCHEMA_MIGRATION_GET_FIRST_RECORD(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3), this.SafeGetMessage(parameters, 4));
        }
        
        /// <summary>
        /// Event 416 uses the data_source and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(416, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(416)))]
        public void STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four-string write through the object-array overload.
                this.WriteEvent(416, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_INDEXING_FINISHED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 417 has the same payload shape as 416 under its own id.
        /// </summary>
        [System.Diagnostics.Tracing.Event(417, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(417)))]
        public void STR_INFO_SCHEMA_MIGRATION_INDEXING_START(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Written under id 417.
                this.WriteEvent(417, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_INDEXING_START(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_INFO_SCHEMA_MIGRATION_INDEXING_START(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 418 carries one unnamed field.
        /// </summary>
        [System.Diagnostics.Tracing.Event(418, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Informational, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(418)))]
        public void STR_INFO_SCHEMA_MIGRATION_SKIPPED(string parameter0, string stack_track, string attributes) {
            // The guard mirrors the attribute.
            if (this.IsEnabled(EventLevel.Informational, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload.
                this.WriteEvent(418, parameter0, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_INFO_SCHEMA_MIGRATION_SKIPPED(string[] parameters) {
            // Index 0 is parameter0.
            this.STR_INFO_SCHEMA_MIGRATION_SKIPPED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 419 is a Warning that carries the data_source and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(419, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Warning, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(419)))]
        public void STR_WARN_SCHEMA_MIGRATION_LOAD_REPO_FAILED(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard uses the Warning level from the attribute.
            if (this.IsEnabled(EventLevel.Warning, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four-string write through the object-array overload.
                this.WriteEvent(419, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_WARN_SCHEMA_MIGRATION_LOAD_REPO_FAILED(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_WARN_SCHEMA_MIGRATION_LOAD_REPO_FAILED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 420 is the first Error in this range. Sessions enabled at any level from Error
        /// upward in verbosity receive it.
        /// </summary>
        [System.Diagnostics.Tracing.Event(420, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Error, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(420)))]
        public void STR_ERROR_CATALOG_CREATE_SHADOW_CATALOG(string catalog_id, string stack_track, string attributes) {
            // The guard uses Error to match the attribute.
            if (this.IsEnabled(EventLevel.Error, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload.
                this.WriteEvent(420, catalog_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_ERROR_CATALOG_CREATE_SHADOW_CATALOG(string[] parameters) {
            // Index 0 is catalog_id.
            this.STR_ERROR_CATALOG_CREATE_SHADOW_CATALOG(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 421 is an Error that carries the data_source and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(421, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Error, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(421)))]
        public void STR_ERROR_SCHEMA_MIGRATION_BACKUP_REPORTS(string data_source, string customer_id, string stack_track, string attributes) {
            // The guard uses the Error level from the attribute.
            if (this.IsEnabled(EventLevel.Error, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four-string write through the object-array overload.
                this.WriteEvent(421, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads four slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_BACKUP_REPORTS(string[] parameters) {
            // Index 0 is data_source and index 1 is customer_id.
            this.STR_ERROR_SCHEMA_MIGRATION_BACKUP_REPORTS(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }
        
        /// <summary>
        /// Event 422 is an Error that carries shadow_catalog_id.
        /// </summary>
        [System.Diagnostics.Tracing.Event(422, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Error, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(422)))]
        public void STR_ERROR_SCHEMA_MIGRATION_CLEAN_UP_CATALOG(string shadow_catalog_id, string stack_track, string attributes) {
            // The guard uses the Error level from the attribute.
            if (this.IsEnabled(EventLevel.Error, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Three-string overload.
                this.WriteEvent(422, shadow_catalog_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads three slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_CLEAN_UP_CATALOG(string[] parameters) {
            // Index 0 is shadow_catalog_id.
            this.STR_ERROR_SCHEMA_MIGRATION_CLEAN_UP_CATALOG(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
        
        /// <summary>
        /// Event 423 is an Error with five fields. report_name comes first, before the data_source
        /// and customer_id pair.
        /// </summary>
        [System.Diagnostics.Tracing.Event(423, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Error, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(423)))]
        public void STR_ERROR_SCHEMA_MIGRATION_MIGRATE_REPORT(string report_name, string data_source, string customer_id, string stack_track, string attributes) {
            // The guard uses the Error level from the attribute.
            if (this.IsEnabled(EventLevel.Error, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Five strings go through the object-array overload.
                this.WriteEvent(423, report_name, data_source, customer_id, stack_track, attributes);
            }
        }
        
        /// <summary>
        /// The wrapper reads five slots.
        /// </summary>
        [System.Diagnostics.Tracing.NonEvent()]
        public void Log_STR_ERROR_SCHEMA_MIGRATION_MIGRATE_REPORT(string[] parameters) {
            // Index 0 is report_name, 1 is data_source, 2 is customer_id, 3 is stack_track and 4
            // is attributes.
            this.STR_ERROR_SCHEMA_MIGRATION_MIGRATE_REPORT(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3), this.SafeGetMessage(parameters, 4));
        }
        
        /// <summary>
        /// Event 424 is an Error that carries shadow_catalog_id, then original_catalog_id. Fields
        /// are matched by position, so swapping the two arguments would silently swap the ids in
        /// the payload.
        /// </summary>
        [System.Diagnostics.Tracing.Event(424, Keywords=((System.Diagnostics.Tracing.EventKeywords)(1)), Level=System.Diagnostics.Tracing.EventLevel.Error, Channel=System.Diagnostics.Tracing.EventChannel.Admin, Task=((System.Diagnostics.Tracing.EventTask)(424)))]
        public void STR_ERROR_SCHEMA_MIGRATION_ROLLBACK_SWAP(string shadow_catalog_id, string original_catalog_id, string stack_track, string attributes) {
            // The guard uses the Error level from the attribute.
            if (this.IsEnabled(EventLevel.Error, ((EventKeywords)(1)), EventChannel.Admin))
            {
                // Four strings go through the object-array overload of WriteEvent.
                this.WriteEvent(424, shadow_catalog_id, original_catalog_id, stack_track, attributes);
            }
        }
    }
}
