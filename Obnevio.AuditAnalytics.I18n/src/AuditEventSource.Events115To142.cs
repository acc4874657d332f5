namespace Obnevio.AuditAnalytics.I18n
{
    using System;
    using System.Diagnostics.Tracing;

    /// <summary>Event source for event logging</summary>
    public sealed partial class AuditEventSource : System.Diagnostics.Tracing.EventSource
    {
        /// <summary>
        /// Invalid audit event type
        /// </summary>
        /// <param name="parameter0">&apos;endpoint&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(115, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(115)))]
        public void STR_WARN_EXCEPTION_INVALID_VARIANT_TYPE(string parameter0, string stack_track, string attributes)
        {
            // The level, keyword and channel checked here repeat the Event attribute. If one of
            // them changes in the attribute, change it here too, or the event is skipped while a
            // listener is on, or written when it is not wanted.
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // The id passed to WriteEvent must equal the id in the Event attribute above, and
                // the arguments must follow the method's parameters in count, order and type.
                // EventSource builds its manifest from the signature, so any mismatch makes
                // listeners decode the payload against the wrong fields.
                WriteEvent(115, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Invalid audit event type
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;endpoint&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_INVALID_VARIANT_TYPE(string[] parameters)
        {
            // NonEvent keeps this overload out of the manifest, so it takes no event id. It only
            // maps array positions 0 to 2 onto the typed event, in the order the summary lists
            // them. Each value is fetched through SafeGetMessage, not read straight from the
            // array.
            this.STR_WARN_EXCEPTION_INVALID_VARIANT_TYPE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Invalid audit event file&apos;{0}&apos;
        /// </summary>
        /// <param name="parameter0">&apos;endpoint&apos; parameter</param>
        /// <param name="parameter1">&apos;endpoint&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(116, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(116)))]
        public void STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 116 carries four strings: two leading values, then stack track and
                // attributes. Keep this order in step with positions 0 to 3 of the array overload.
                WriteEvent(116, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Invalid audit event file&apos;{0}&apos;
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is &apos;endpoint&apos; parameter, 1 is &apos;endpoint&apos; parameter, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_FILE(string[] parameters)
        {
            // Positions 0 to 3 map onto the four parameters of event 116 in declaration order.
            // Reordering the typed parameters without changing these indexes would move values
            // into the wrong fields.
            this.STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_FILE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Audit event type&apos;{0}&apos; is valid but log parsing is not yet implemented.
        /// </summary>
        /// <param name="parameter0">&apos;endpoint&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(117, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(117)))]
        public void STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_TYPE(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(117, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Audit event type&apos;{0}&apos; is valid but log parsing is not yet implemented.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;endpoint&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_TYPE(string[] parameters)
        {
            this.STR_WARN_EXCEPTION_PARSING_INVALID_EVENT_TYPE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Indexing data from file &apos;{0}&apos;
        /// </summary>
        /// <param name="parameter0">Query</param>
        /// <param name="parameter1">Response</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(118, Keywords = ((EventKeywords)2L), Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = ((EventTask)(118)))]
        public void STR_DEBUG_PERFORMANCE_INDEXING_START(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Keyword 2 on the Operational channel at Verbose level marks the performance and
            // debug events. Listeners that enable only keyword 1 on Admin never receive this one.
            if (this.IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                // The payload order is what consumers see, so keep parameter0, parameter1, stack
                // track and attributes in that order.
                WriteEvent(118, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Indexing data from file &apos;{0}&apos;
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Query, 1 is Response, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_INDEXING_START(string[] parameters)
        {
            // Positions 0 to 3 fill event 118 in declaration order.
            this.STR_DEBUG_PERFORMANCE_INDEXING_START(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Failed to parse audit log file &apos;{0}&apos;.
        /// </summary>
        /// <param name="parameter0">&apos;configId&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(119, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(119)))]
        public void STR_ERROR_EXCEPTION_AUDIT_LOG_NOT_PARSED(string parameter0, string stack_track, string attributes)
        {
            // Error level with keyword 1 on the Admin channel. This must match the Event attribute
            // for event 119.
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(119, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Failed to parse audit log file &apos;{0}&apos;.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;configId&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_EXCEPTION_AUDIT_LOG_NOT_PARSED(string[] parameters)
        {
            // Positions 0 to 2 fill event 119 in declaration order.
            this.STR_ERROR_EXCEPTION_AUDIT_LOG_NOT_PARSED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Exception listing folders: {0}
        /// </summary>
        /// <param name="parameter0">&apos;configId&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(120, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(120)))]
        public void STR_ERROR_EXCEPTION_CATALOG_FOLDER(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 120 writes one value followed by stack track and attributes.
                WriteEvent(120, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Exception listing folders: {0}
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;configId&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_EXCEPTION_CATALOG_FOLDER(string[] parameters)
        {
            // Positions 0 to 2 fill event 120 in declaration order.
            this.STR_ERROR_EXCEPTION_CATALOG_FOLDER(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Exception initializing catalog {0}
        /// </summary>
        /// <param name="catalog_id">Catalog id</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(121, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(121)))]
        public void STR_WARN_EXCEPTION_CATALOG_INITIALIZATION(string catalog_id, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 121 is a Warning, not an Error. The IsEnabled check above uses the same
                // level.
                WriteEvent(121, catalog_id, stack_track, attributes);
            }
        }

        /// <summary>
        /// Exception initializing catalog {0}
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is Catalog id, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_CATALOG_INITIALIZATION(string[] parameters)
        {
            // Positions 0 to 2 fill event 121 in declaration order.
            this.STR_WARN_EXCEPTION_CATALOG_INITIALIZATION(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Vital product id &apos;{0}&apos; is not empty.
        /// </summary>
        /// <param name="parameter0">File path</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(122, Keywords = ((EventKeywords)1L), Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = ((EventTask)(122)))]
        public void STR_INFO_CONFIGURATION_VPC_ID_NOT_EMPTY(string parameter0, string stack_track, string attributes)
        {
            // Informational level on the Admin channel with keyword 1, matching the attribute of
            // event 122.
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                WriteEvent(122, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Vital product id &apos;{0}&apos; is not empty.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is File path, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_INFO_CONFIGURATION_VPC_ID_NOT_EMPTY(string[] parameters)
        {
            // Positions 0 to 2 fill event 122 in declaration order.
            this.STR_INFO_CONFIGURATION_VPC_ID_NOT_EMPTY(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Datasource &apos;{0}&apos; initialized.
        /// </summary>
        /// <param name="data_source">Data source</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(123, Keywords = ((EventKeywords)1L), Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = ((EventTask)(123)))]
        public void STR_INFO_DATASOURCE_INITIALIZED(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 123 writes the data source name followed by stack track and attributes.
                WriteEvent(123, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Datasource &apos;{0}&apos; initialized.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is Data source, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_INFO_DATASOURCE_INITIALIZED(string[] parameters)
        {
            // Positions 0 to 2 fill event 123 in declaration order.
            this.STR_INFO_DATASOURCE_INITIALIZED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Copy file &apos;{0}&apos; to &apos;{1}&apos; from AWS S3 with error.
        /// </summary>
        /// <param name="parameter0">Source</param>
        /// <param name="parameter1">File path</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(124, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(124)))]
        public void STR_WARN_DOWNLOAD_COPY_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 124 carries two leading values, source then file path, before stack track
                // and attributes.
                WriteEvent(124, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Copy file &apos;{0}&apos; to &apos;{1}&apos; from AWS S3 with error.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Source, 1 is File path, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_DOWNLOAD_COPY_FILE(string[] parameters)
        {
            // Positions 0 to 3 fill event 124 in declaration order.
            this.STR_WARN_DOWNLOAD_COPY_FILE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Destroy consul session with id &apos;{0}&apos; on &apos;{1}&apos; was unsuccessful with error. Will retry to destroy the session in &apos;{2}&apos; seconds.
        /// </summary>
        /// <param name="consul_session">Consul session</param>
        /// <param name="parameter1">&apos;delayTimeInSeconds&apos; parameter</param>
        /// <param name="parameter2">&apos;configId&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(125, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(125)))]
        public void STR_WARN_CONSUL_DESTROY_SESSION(string consul_session, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 125 has five string fields, so its payload goes through the object-array
                // form of WriteEvent. The order is still consul session, parameter1, parameter2,
                // stack track, attributes.
                WriteEvent(125, consul_session, parameter1, parameter2, stack_track, attributes);
            }
        }

        /// <summary>
        /// Destroy consul session with id &apos;{0}&apos; on &apos;{1}&apos; was unsuccessful with error. Will retry to destroy the session in &apos;{2}&apos; seconds.
        /// </summary>
        /// <param name="parameters">An array of values for this event., five elements: 0 is Consul session, 1 is &apos;delayTimeInSeconds&apos; parameter, 2 is &apos;configId&apos; parameter, 3 is Stack track, 4 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_CONSUL_DESTROY_SESSION(string[] parameters)
        {
            // Positions 0 to 4 fill event 125 in declaration order. The parameter docs give
            // position 1 as the delay and position 2 as the config id, so keep that order when
            // calling this.
            this.STR_WARN_CONSUL_DESTROY_SESSION(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3), this.SafeGetMessage(parameters, 4));
        }

        /// <summary>
        /// Error occurred when deleting file &apos;{0}&apos; on AWS S3 with error: {1}
        /// </summary>
        /// <param name="parameter0">S3 object key</param>
        /// <param name="parameter1">Exception</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(126, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(126)))]
        public void STR_ERROR_DOWNLOAD_DELETE_FILE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 126 writes the object key and the exception text before stack track and
                // attributes.
                WriteEvent(126, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Error occurred when deleting file &apos;{0}&apos; on AWS S3 with error: {1}
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is S3 object key, 1 is Exception, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_DOWNLOAD_DELETE_FILE(string[] parameters)
        {
            // Positions 0 to 3 fill event 126 in declaration order.
            this.STR_ERROR_DOWNLOAD_DELETE_FILE(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Exception creating folder &apos;{0}&apos;
        /// </summary>
        /// <param name="parameter0">Path</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(127, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(127)))]
        public void STR_WARN_GENERAL_CREATE_FOLDER(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 127 writes the path followed by stack track and attributes.
                WriteEvent(127, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Exception creating folder &apos;{0}&apos;
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is Path, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_GENERAL_CREATE_FOLDER(string[] parameters)
        {
            // Positions 0 to 2 fill event 127 in declaration order.
            this.STR_WARN_GENERAL_CREATE_FOLDER(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Failed to get file list from repository &apos;{0}&apos;. Error: {1}
        /// </summary>
        /// <param name="parameter0">&apos;data_source&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(128, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(128)))]
        public void STR_WARN_REPOSITORY_FAILED_LIST(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 128 takes one leading value only, followed by stack track and attributes.
                WriteEvent(128, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Failed to get file list from repository &apos;{0}&apos;. Error: {1}
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;data_source&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_REPOSITORY_FAILED_LIST(string[] parameters)
        {
            // Positions 0 to 2 fill event 128. Array elements past index 2 are never read.
            this.STR_WARN_REPOSITORY_FAILED_LIST(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Error occurred when deleting local or cached file &apos;{0}&apos;: {1}
        /// </summary>
        /// <param name="parameter0">Path</param>
        /// <param name="parameter1">Exception</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(129, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(129)))]
        public void STR_ERROR_SHAREDFILE_DELETE_LOCAL(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 129 writes the path and the exception text before stack track and
                // attributes.
                WriteEvent(129, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Error occurred when deleting local or cached file &apos;{0}&apos;: {1}
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Path, 1 is Exception, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_SHAREDFILE_DELETE_LOCAL(string[] parameters)
        {
            // Positions 0 to 3 fill event 129 in declaration order.
            this.STR_ERROR_SHAREDFILE_DELETE_LOCAL(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Total {0} seconds
        /// </summary>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(130, Keywords = ((EventKeywords)2L), Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = ((EventTask)(130)))]
        public void STR_DEBUG_PERFORMANCE_FINISHED(string stack_track, string attributes)
        {
            // Event 130 has only the two trailing fields, with no leading value.
            if (this.IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                // This WriteEvent call passes just the stack track and the attributes.
                WriteEvent(130, stack_track, attributes);
            }
        }

        /// <summary>
        /// Total {0} seconds
        /// </summary>
        /// <param name="parameters">An array of values for this event., two elements: 0 is Stack track, 1 is Request attributes</param>
        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_FINISHED(string[] parameters)
        {
            // Only positions 0 and 1 are read here: 0 is the stack track and 1 is the attributes.
            // Array elements past index 1 are never read.
            this.STR_DEBUG_PERFORMANCE_FINISHED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1));
        }

        /// <summary>
        /// Repository &apos;{0}&apos; is configured improperly. Data source &apos;{1}&apos; is not supported.
        /// </summary>
        /// <param name="parameter0">&apos;configId&apos; parameter</param>
        /// <param name="data_source">Data source</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(131, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(131)))]
        public void STR_ERROR_CONFIGURATION_INVALID_CONFIG_FOR_REPOSITORY(string parameter0, string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 131 writes the config id and the data source before stack track and
                // attributes.
                WriteEvent(131, parameter0, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Repository &apos;{0}&apos; is configured improperly. Data source &apos;{1}&apos; is not supported.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is &apos;configId&apos; parameter, 1 is Data source, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_CONFIGURATION_INVALID_CONFIG_FOR_REPOSITORY(string[] parameters)
        {
            // Positions 0 to 3 fill event 131 in declaration order.
            this.STR_ERROR_CONFIGURATION_INVALID_CONFIG_FOR_REPOSITORY(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// {0} {1}s handled in {2}s(CPU Time {3}s)
        /// </summary>
        /// <param name="parameter0">&apos;count&apos; parameter</param>
        /// <param name="parameter1">Type</param>
        /// <param name="parameter2">Real time</param>
        /// <param name="parameter3">CPU Time</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(132, Keywords = ((EventKeywords)2L), Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = ((EventTask)(132)))]
        public void STR_DEBUG_PERFORMANCE_COUNTER(string parameter0, string parameter1, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                // Event 132 has six fields: count, type, real time, CPU time, stack track and
                // attributes. All are strings, so callers format the numbers before passing them
                // in.
                WriteEvent(132, parameter0, parameter1, parameter2, parameter3, stack_track, attributes);
            }
        }

        /// <summary>
        /// {0} {1}s handled in {2}s(CPU Time {3}s)
        /// </summary>
        /// <param name="parameters">An array of values for this event., six elements: 0 is &apos;count&apos; parameter, 1 is Type, 2 is Real time, 3 is CPU Time, 4 is Stack track, 5 is Request attributes</param>
        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_COUNTER(string[] parameters)
        {
            // Positions 0 to 5 fill event 132 in declaration order.
            this.STR_DEBUG_PERFORMANCE_COUNTER(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3), this.SafeGetMessage(parameters, 4), this.SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Executing {0} task has finished.
        /// </summary>
        /// <param name="parameter0">&apos;endpoint&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(133, Keywords = ((EventKeywords)1L), Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = ((EventTask)(133)))]
        public void STR_INFO_SCHEDULER_FINISHED(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 133 writes one leading value followed by stack track and attributes.
                WriteEvent(133, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Executing {0} task has finished.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;endpoint&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_INFO_SCHEDULER_FINISHED(string[] parameters)
        {
            // Positions 0 to 2 fill event 133 in declaration order.
            this.STR_INFO_SCHEDULER_FINISHED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Task {0} is running in thread {0}.
        /// </summary>
        /// <param name="parameter0">Task id</param>
        /// <param name="parameter1">Thread id</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(134, Keywords = ((EventKeywords)2L), Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = ((EventTask)(134)))]
        public void STR_DEBUG_SCHEDULER_RUNNING(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                // Event 134 writes the task id and the thread id before stack track and
                // attributes.
                WriteEvent(134, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Task {0} is running in thread {0}.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Task id, 1 is Thread id, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULER_RUNNING(string[] parameters)
        {
            // Positions 0 to 3 fill event 134 in declaration order.
            this.STR_DEBUG_SCHEDULER_RUNNING(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Schedule task &apos; {0} &apos; is still running. See earlier log entry for &apos;STR_INFO_SCHEDULER_START&apos; and other logs from the schedule task.
        /// </summary>
        /// <param name="data_source">Data source</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(135, Keywords = ((EventKeywords)2L), Level = EventLevel.Verbose, Channel = EventChannel.Operational, Task = ((EventTask)(135)))]
        public void STR_DEBUG_SCHEDULER_TASK_SKIP(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Verbose, (EventKeywords)2L, EventChannel.Operational))
            {
                // Event 135 is Verbose on the Operational channel, so it is only written when a
                // listener enables keyword 2 at that level.
                WriteEvent(135, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Schedule task &apos; {0} &apos; is still running. See earlier log entry for &apos;STR_INFO_SCHEDULER_START&apos; and other logs from the schedule task.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is Data source, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_DEBUG_SCHEDULER_TASK_SKIP(string[] parameters)
        {
            // Positions 0 to 2 fill event 135 in declaration order.
            this.STR_DEBUG_SCHEDULER_TASK_SKIP(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Locker does not match. Release lock to &apos;{0}&apos;.
        /// </summary>
        /// <param name="parameter0">&apos;lockName&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(136, Keywords = ((EventKeywords)1L), Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = ((EventTask)(136)))]
        public void STR_INFO_THREADING_UNKNOWN_LOCKER(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 136 writes the lock name followed by stack track and attributes.
                WriteEvent(136, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Locker does not match. Release lock to &apos;{0}&apos;.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is &apos;lockName&apos; parameter, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_INFO_THREADING_UNKNOWN_LOCKER(string[] parameters)
        {
            // Positions 0 to 2 fill event 136 in declaration order.
            this.STR_INFO_THREADING_UNKNOWN_LOCKER(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Locked by: {0}. Reason: {1}.
        /// </summary>
        /// <param name="parameter0">Locker machine</param>
        /// <param name="parameter1">Lock reason</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(137, Keywords = ((EventKeywords)1L), Level = EventLevel.Informational, Channel = EventChannel.Admin, Task = ((EventTask)(137)))]
        public void STR_INFO_THREADING_LOCKED_BY(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Informational, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 137 writes the locker machine and the lock reason before stack track and
                // attributes.
                WriteEvent(137, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Locked by: {0}. Reason: {1}.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Locker machine, 1 is Lock reason, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_INFO_THREADING_LOCKED_BY(string[] parameters)
        {
            // Positions 0 to 3 fill event 137 in declaration order.
            this.STR_INFO_THREADING_LOCKED_BY(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Copy object &apos;{0}&apos; from AWS S3 but such file does not exist.
        /// </summary>
        /// <param name="parameter0">S3 object key</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(138, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(138)))]
        public void STR_WARN_DOWNLOAD_S3_FILE_NOT_EXIST(string parameter0, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 138 writes the object key followed by stack track and attributes.
                WriteEvent(138, parameter0, stack_track, attributes);
            }
        }

        /// <summary>
        /// Copy object &apos;{0}&apos; from AWS S3 but such file does not exist.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is S3 object key, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_DOWNLOAD_S3_FILE_NOT_EXIST(string[] parameters)
        {
            // Positions 0 to 2 fill event 138 in declaration order.
            this.STR_WARN_DOWNLOAD_S3_FILE_NOT_EXIST(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }

        /// <summary>
        /// Exception while searching documents: Exception {0} {1}
        /// </summary>
        /// <param name="fts_exception">&apos;exception&apos; parameter</param>
        /// <param name="fts_error_code">&apos;ftsErrorCode&apos; parameter</param>
        /// <param name="parameter2">&apos;ftsSearchModeRequested&apos; parameter</param>
        /// <param name="parameter3">&apos;ftsSearchModeReturned&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(139, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(139)))]
        public void STR_WARN_LFFTS_EXCEPTION(string fts_exception, string fts_error_code, string parameter2, string parameter3, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 139 has six string fields, so its payload goes through the object-array
                // form of WriteEvent. The field order follows the method parameters.
                WriteEvent(139, fts_exception, fts_error_code, parameter2, parameter3, stack_track, attributes);
            }
        }

        /// <summary>
        /// Exception while searching documents: Exception {0} {1}
        /// </summary>
        /// <param name="parameters">An array of values for this event., six elements: 0 is &apos;exception&apos; parameter, 1 is &apos;ftsErrorCode&apos; parameter, 2 is &apos;ftsSearchModeRequested&apos; parameter, 3 is &apos;ftsSearchModeReturned&apos; parameter, 4 is Stack track, 5 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_LFFTS_EXCEPTION(string[] parameters)
        {
            // Positions 0 to 5 fill event 139 in declaration order.
            this.STR_WARN_LFFTS_EXCEPTION(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3), this.SafeGetMessage(parameters, 4), this.SafeGetMessage(parameters, 5));
        }

        /// <summary>
        /// Interval value is too small ({0}). Reset to {1}.
        /// </summary>
        /// <param name="parameter0">&apos;entityName&apos; parameter</param>
        /// <param name="parameter1">&apos;intervalInMinutes&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(140, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(140)))]
        public void STR_WARN_CONFIGURAION_INTERVAL_TOO_SMALL(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 140 writes the entity name and the interval before stack track and
                // attributes.
                WriteEvent(140, parameter0, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Interval value is too small ({0}). Reset to {1}.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is &apos;entityName&apos; parameter, 1 is &apos;intervalInMinutes&apos; parameter, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_CONFIGURAION_INTERVAL_TOO_SMALL(string[] parameters)
        {
            // Positions 0 to 3 fill event 140 in declaration order.
            this.STR_WARN_CONFIGURAION_INTERVAL_TOO_SMALL(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Consul session with id &apos;{0}&apos; on &apos;{1}&apos; is not found.
        /// </summary>
        /// <param name="consul_session">Consul session</param>
        /// <param name="parameter1">&apos;configId&apos; parameter</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(141, Keywords = ((EventKeywords)1L), Level = EventLevel.Warning, Channel = EventChannel.Admin, Task = ((EventTask)(141)))]
        public void STR_WARN_CONSUL_SESSION_NOT_FOUND(string consul_session, string parameter1, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Warning, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 141 writes the consul session and the config id before stack track and
                // attributes.
                WriteEvent(141, consul_session, parameter1, stack_track, attributes);
            }
        }

        /// <summary>
        /// Consul session with id &apos;{0}&apos; on &apos;{1}&apos; is not found.
        /// </summary>
        /// <param name="parameters">An array of values for this event., four elements: 0 is Consul session, 1 is &apos;configId&apos; parameter, 2 is Stack track, 3 is Request attributes</param>
        [NonEvent]
        public void Log_STR_WARN_CONSUL_SESSION_NOT_FOUND(string[] parameters)
        {
            // Positions 0 to 3 fill event 141 in declaration order.
            this.STR_WARN_CONSUL_SESSION_NOT_FOUND(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2), this.SafeGetMessage(parameters, 3));
        }

        /// <summary>
        /// Lock at &apos;{0}&apos; is lost without renewing. Please check the reason why lock is renewed and improve the performance if neccessary. No new task will be started in current application life circle until lock is obtained.
        /// </summary>
        /// <param name="data_source">Data source</param>
        /// <param name="stack_track">Stack track</param>
        /// <param name="attributes">Request attributes</param>
        [Event(142, Keywords = ((EventKeywords)1L), Level = EventLevel.Error, Channel = EventChannel.Admin, Task = ((EventTask)(142)))]
        public void STR_ERROR_THREADING_LOCK_RELEASED(string data_source, string stack_track, string attributes)
        {
            if (this.IsEnabled(EventLevel.Error, (EventKeywords)1L, EventChannel.Admin))
            {
                // Event 142 is Error level on the Admin channel. It writes one leading value
                // followed by stack track and attributes.
                WriteEvent(142, data_source, stack_track, attributes);
            }
        }

        /// <summary>
        /// Lock at &apos;{0}&apos; is lost without renewing. Please check the reason why lock is renewed and improve the performance if neccessary. No new task will be started in current application life circle until lock is obtained.
        /// </summary>
        /// <param name="parameters">An array of values for this event., three elements: 0 is Data source, 1 is Stack track, 2 is Request attributes</param>
        [NonEvent]
        public void Log_STR_ERROR_THREADING_LOCK_RELEASED(string[] parameters)
        {
            // Positions 0 to 2 fill event 142 in declaration order.
            this.STR_ERROR_THREADING_LOCK_RELEASED(this.SafeGetMessage(parameters, 0), this.SafeGetMessage(parameters, 1), this.SafeGetMessage(parameters, 2));
        }
    }
}
