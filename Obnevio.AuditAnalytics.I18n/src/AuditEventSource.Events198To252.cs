/*
 * Declares audit events 198 through 225 on a partial EventSource. Each event is a pair of methods:
 * an [Event] method that takes named string fields and writes them, and a [NonEvent] Log_ wrapper
 * that takes a flat string array. A caller hands the wrapper an array, and the wrapper passes each
 * slot through SafeGetMessage by position, then hands the results in order to the event method.
 * The event method checks IsEnabled for its own level, keyword and channel before calling
 * WriteEvent with the same ID. Every event here ends with stack_track and attributes, so those two
 * come from the last two slots the wrapper reads. Informational, warning, error and critical
 * events use Keywords.Info on the Admin channel, while the verbose ones use Keywords.Performance
 * on the Operational channel.
 */
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.I18n
{
    public sealed partial class AuditEventSource : EventSource
    {

        /// <summary>
        /// EventSource builds its manifest from this attribute. The ID here, the ID passed to
        /// WriteEvent and the parameter order must stay in step, because payload values are matched
        /// to field names by position. Every event in this file sets Task to the same number as its
        /// event ID, giving each event its own task.
        /// </summary>
        [Event(
            198,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)198)]
        public void STR_INFO_TRACKING_ENABLED(string module_name, string stack_track, string attributes)
        {
            // This IsEnabled overload tests level, keyword and channel together. A session that
            // enabled only Keywords.Performance, or one enabled at Warning or a coarser level,
            // skips this write.
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                // The positional arguments become the payload in declared order: module_name is
                // field 0, stack_track field 1 and attributes field 2. Swapping them here without
                // changing the signature would put stack text under the module_name field.
                WriteEvent(
                    198, 
                    module_name,
                    stack_track,
                    attributes);
            }
        }

        /// <summary>
        /// [NonEvent] keeps this public void method out of the manifest. Without it, EventSource
        /// would try to treat the array wrapper as an event of its own.
        /// </summary>
        [NonEvent]
        public void Log_STR_INFO_TRACKING_ENABLED(string[] parameters)
        {
            // Arguments are evaluated before the event method runs, so all three SafeGetMessage
            // calls happen even when the event is disabled. For new[] { "m", "s", "a" }, slots 0,
            // 1 and 2 feed module_name, stack_track and attributes in that order.
            STR_INFO_TRACKING_ENABLED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// This event has the same three-field shape as 198, but the first field is parameter0.
        /// Listeners tell the two apart by event ID, not by payload layout.
        /// </summary>
        [Event(
            199,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)199)]
        public void STR_INFO_TRACKING_PAGE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                // Three string arguments match the WriteEvent(int, string, string, string)
                // overload, so this write builds no object array.
                WriteEvent(
                    199, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_TRACKING_PAGE(string[] parameters)
        {
            // Slot 0 goes to parameter0, and slots 1 and 2 fill the trailing stack_track and
            // attributes pair.
            STR_INFO_TRACKING_PAGE(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 200 repeats the 199 layout under its own ID and task.
        /// </summary>
        [Event(
            200,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)200)]
        public void STR_INFO_TRACKING_TRACK(string parameter0, string stack_track, string attributes)
        {
            // The gate must name the same level, keyword and channel as the attribute above, or
            // listeners could be asked for events this check then drops.
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    200, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_TRACKING_TRACK(string[] parameters)
        {
            // The wrapper maps slots 0, 1 and 2 in order onto parameter0, stack_track and
            // attributes.
            STR_INFO_TRACKING_TRACK(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 201 has six fields: customer_id, data_source, the unnamed parameter2, catalog_id,
        /// then the trailing pair.
        /// </summary>
        [Event(
            201,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)201)]
        public void STR_INFO_IMPORT_CATALOG_ID_CHANGED(string customer_id, string data_source, string parameter2, string catalog_id, string stack_track, string attributes)
        {
            // With six arguments this check matters more than for the short events, because the
            // write below allocates when it runs.
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                // No typed WriteEvent overload takes six strings, so this call uses the params
                // object[] form and allocates an array on each enabled call.
                WriteEvent(
                    201, 
                    customer_id,
                    data_source,
                    parameter2,
                    catalog_id,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_IMPORT_CATALOG_ID_CHANGED(string[] parameters)
        {
            // The slots map one to one: 0 customer_id, 1 data_source, 2 parameter2, 3 catalog_id,
            // 4 stack_track, 5 attributes. A caller whose array is shorter than six still reaches
            // this call, and what the higher slots yield is up to SafeGetMessage.
            STR_INFO_IMPORT_CATALOG_ID_CHANGED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4),
                SafeGetMessage(parameters, 5)
                );
        }

        /// <summary>
        /// This is the first warning-level event in this block. It keeps Keywords.Info and the
        /// Admin channel, so only its Level separates it from the informational events.
        /// </summary>
        [Event(
            202,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)202)]
        public void STR_WARN_CATALOG_NOT_EXIST(string data_source, string stack_track, string attributes)
        {
            // A session enabled at Warning passes this check but drops events 198 to 201, which
            // are Informational. A session enabled at Informational receives both.
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    202, 
                    data_source,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_CATALOG_NOT_EXIST(string[] parameters)
        {
            // Slot 0 fills data_source, and slots 1 and 2 fill stack_track and attributes.
            STR_WARN_CATALOG_NOT_EXIST(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 203 carries three unnamed fields before the trailing pair, five string fields in
        /// all.
        /// </summary>
        [Event(
            203,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)203)]
        public void STR_WARN_IMPORT_EVENT_DISORDERED(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                // Five strings also go through the object array overload, in the order parameter0,
                // parameter1, parameter2, stack_track, attributes.
                WriteEvent(
                    203, 
                    parameter0,
                    parameter1,
                    parameter2,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_IMPORT_EVENT_DISORDERED(string[] parameters)
        {
            // Given an array of five values, slots 0 to 2 feed the unnamed fields and slots 3 and
            // 4 feed stack_track and attributes.
            STR_WARN_IMPORT_EVENT_DISORDERED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
                );
        }

        /// <summary>
        /// Event 204 names its leading fields log_file and data_source. It is a Warning on the Info
        /// keyword, like 202 and 203.
        /// </summary>
        [Event(
            204,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)204)]
        public void STR_WARN_IMPORT_FILE_DISORDERED(string log_file, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                // No typed overload takes four strings either, so this write also allocates an
                // object array when enabled.
                WriteEvent(
                    204, 
                    log_file,
                    data_source,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_IMPORT_FILE_DISORDERED(string[] parameters)
        {
            // Slot 0 is log_file, slot 1 data_source, slot 2 stack_track and slot 3 attributes.
            STR_WARN_IMPORT_FILE_DISORDERED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Event 205 is Informational again, between warnings. IDs in this block are not grouped by
        /// level, so filter on Level rather than on ID ranges.
        /// </summary>
        [Event(
            205,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)205)]
        public void STR_INFO_LOG_FILE_UPDATED(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // This check uses the Informational level to match the attribute, not Warning like the
            // events on either side.
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    205,
                    parameter0,
                    parameter1,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_LOG_FILE_UPDATED(string[] parameters)
        {
            // The wrapper reads four slots, two unnamed fields followed by the trailing pair.
            STR_INFO_LOG_FILE_UPDATED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Event 206 is a Warning with one unnamed field before stack_track and attributes.
        /// </summary>
        [Event(
            206,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)206)]
        public void STR_WARN_MALFORMED_MESSAGE(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                // Three strings match a typed WriteEvent overload here, so this write needs no
                // array allocation.
                WriteEvent(
                    206, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_MALFORMED_MESSAGE(string[] parameters)
        {
            // Slot 0 fills parameter0, and slots 1 and 2 fill the trailing pair.
            STR_WARN_MALFORMED_MESSAGE(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 207 is Informational with two unnamed fields before the trailing pair.
        /// </summary>
        [Event(
            207,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)207)]
        public void STR_INFO_USER_CANCEL_REQ(string parameter0, string parameter1, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    207, 
                    parameter0,
                    parameter1,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_USER_CANCEL_REQ(string[] parameters)
        {
            // The four slots go in order to parameter0, parameter1, stack_track and attributes.
            STR_INFO_USER_CANCEL_REQ(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// This is the first Keywords.Performance event in the block, at Verbose level on the
        /// Operational channel. A session sees it only if it enables that keyword at Verbose.
        /// </summary>
        [Event(
            208,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)208)]
        public void STR_DEBUG_PERFORMANCE_MESSAGE(string parameter0, string parameter1, string stack_track, string attributes)
        {
            // Verbose is the most detailed level, so any session enabled at Informational or a
            // coarser level filters this out even with the keyword set.
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    208, 
                    parameter0,
                    parameter1,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_PERFORMANCE_MESSAGE(string[] parameters)
        {
            // The four-slot mapping matches event 207, with two unnamed fields and then
            // stack_track and attributes.
            STR_DEBUG_PERFORMANCE_MESSAGE(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Events 209 and 210 share the customer_id, data_source layout. Only their IDs keep the
        /// two records apart for a listener.
        /// </summary>
        [Event(
            209,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)209)]
        public void STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADED(string customer_id, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                // The four strings use the object array overload, in the order customer_id,
                // data_source, stack_track, attributes.
                WriteEvent(
                    209, 
                    customer_id,
                    data_source,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADED(string[] parameters)
        {
            // Slot 0 is customer_id, slot 1 data_source, slot 2 stack_track and slot 3 attributes.
            STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADED(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Event 210 has the same fields, keyword and channel as 209 under a separate ID and task.
        /// </summary>
        [Event(
            210,
            Keywords = Keywords.Info,
            Level = EventLevel.Informational,
            Channel = EventChannel.Admin,
            Task = (EventTask)210)]
        public void STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADING(string customer_id, string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Informational, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    210, 
                    customer_id,
                    data_source,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADING(string[] parameters)
        {
            // The slot mapping is the same as for 209, so one array layout serves both events.
            STR_INFO_IMPORT_DEFAULT_REPORT_UPLOADING(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Event 211 is a Warning on Keywords.Info with one unnamed field.
        /// </summary>
        [Event(
            211,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)211)]
        public void STR_WARN_DOWNLOAD_REPORT_DATA(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    211, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_DOWNLOAD_REPORT_DATA(string[] parameters)
        {
            // The three slots map to parameter0, stack_track and attributes.
            STR_WARN_DOWNLOAD_REPORT_DATA(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 212 carries only the trailing pair and no message field of its own.
        /// </summary>
        [Event(
            212,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)212)]
        public void STR_WARN_LFFTS_CONNECTION(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                // Only stack_track and attributes are written, through the two-string WriteEvent
                // overload.
                WriteEvent(
                    212, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_LFFTS_CONNECTION(string[] parameters)
        {
            // In two-field events, stack_track is read from slot 0 rather than after message
            // fields, so each caller must build its array to fit the arity of the event it
            // targets.
            STR_WARN_LFFTS_CONNECTION(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Events 213 to 215 are Verbose Performance events on the Operational channel, each with
        /// one unnamed field and the trailing pair.
        /// </summary>
        [Event(
            213,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)213)]
        public void STR_DEBUG_ARGUMENTEXCEPTION(string parameter0, string stack_track, string attributes)
        {
            // As with event 208, this write happens only for sessions with Keywords.Performance
            // enabled at Verbose on the Operational channel.
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    213, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_ARGUMENTEXCEPTION(string[] parameters)
        {
            // Slot 0 fills parameter0, and slots 1 and 2 fill stack_track and attributes.
            STR_DEBUG_ARGUMENTEXCEPTION(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 214 has the same layout and gate as 213 under its own ID and task.
        /// </summary>
        [Event(
            214,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)214)]
        public void STR_DEBUG_ARGUMENTEXCEPTION_INVALID_CHARS_IN_REPORT_NAME(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    214, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_ARGUMENTEXCEPTION_INVALID_CHARS_IN_REPORT_NAME(string[] parameters)
        {
            // The slot mapping is the same as for 213.
            STR_DEBUG_ARGUMENTEXCEPTION_INVALID_CHARS_IN_REPORT_NAME(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 215 repeats the 213 layout under ID and task 215.
        /// </summary>
        [Event(
            215,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)215)]
        public void STR_DEBUG_ARGUMENTEXCEPTION_INVALID_FILE_PATH(string parameter0, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    215,
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_ARGUMENTEXCEPTION_INVALID_FILE_PATH(string[] parameters)
        {
            // The wrapper reads three slots in the same order as its siblings 213 and 214.
            STR_DEBUG_ARGUMENTEXCEPTION_INVALID_FILE_PATH(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 216 is the only Critical event in this block and carries just the trailing pair.
        /// </summary>
        [Event(
            216,
            Keywords = Keywords.Info,
            Level = EventLevel.Critical,
            Channel = EventChannel.Admin,
            Task = (EventTask)216)]
        public void STR_CRITICAL_EXCEPTION_BACKGROUND_SERVICE_NOT_RUNNING(string stack_track, string attributes)
        {
            // Critical is the least detailed level, so any session that enabled Keywords.Info on
            // the Admin channel passes this check, whatever level it asked for.
            if (IsEnabled(EventLevel.Critical, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    216, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_CRITICAL_EXCEPTION_BACKGROUND_SERVICE_NOT_RUNNING(string[] parameters)
        {
            // Slots 0 and 1 become stack_track and attributes.
            STR_CRITICAL_EXCEPTION_BACKGROUND_SERVICE_NOT_RUNNING(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 217 is a two-field Warning on Keywords.Info, shaped like 212.
        /// </summary>
        [Event(
            217,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)217)]
        public void STR_WARN_LFFTS_FAILED_SEARCH(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    217, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_LFFTS_FAILED_SEARCH(string[] parameters)
        {
            // As in the other two-field wrappers, slot 0 is stack_track and slot 1 is attributes.
            STR_WARN_LFFTS_FAILED_SEARCH(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 218 is a Warning with three unnamed fields plus the trailing pair, the same shape
        /// as 203.
        /// </summary>
        [Event(
            218,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)218)]
        public void STR_WARN_EXCEPTION_INVALID_CONTENT(string parameter0, string parameter1, string parameter2, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                // Five strings mean the object array overload and one allocation per enabled
                // write.
                WriteEvent(
                    218, 
                    parameter0,
                    parameter1,
                    parameter2,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_EXCEPTION_INVALID_CONTENT(string[] parameters)
        {
            // Slots 0 to 2 fill the unnamed fields, and slots 3 and 4 fill stack_track and
            // attributes.
            STR_WARN_EXCEPTION_INVALID_CONTENT(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3),
                SafeGetMessage(parameters, 4)
                );
        }

        /// <summary>
        /// Events 219 and 220 are the Error-level events in this block, both on Keywords.Info and
        /// the Admin channel.
        /// </summary>
        [Event(
            219,
            Keywords = Keywords.Info,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)219)]
        public void STR_ERROR_EXCEPTION_INVALID_QUERY(string stack_track, string attributes)
        {
            // A session enabled at Error or any more detailed level passes here. A session enabled
            // at Critical only does not.
            if (IsEnabled(EventLevel.Error, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    219, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_EXCEPTION_INVALID_QUERY(string[] parameters)
        {
            // The two slots become stack_track and attributes.
            STR_ERROR_EXCEPTION_INVALID_QUERY(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 220 names its leading fields user_name and repository_name before the trailing
        /// pair.
        /// </summary>
        [Event(
            220,
            Keywords = Keywords.Info,
            Level = EventLevel.Error,
            Channel = EventChannel.Admin,
            Task = (EventTask)220)]
        public void STR_ERROR_EXCEPTION_NOT_ALLOWED_RETRIEVE_LOG(string user_name, string repository_name, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Error, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    220, 
                    user_name,
                    repository_name,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_ERROR_EXCEPTION_NOT_ALLOWED_RETRIEVE_LOG(string[] parameters)
        {
            // Slot 0 is user_name, slot 1 repository_name, slot 2 stack_track and slot 3
            // attributes.
            STR_ERROR_EXCEPTION_NOT_ALLOWED_RETRIEVE_LOG(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2),
                SafeGetMessage(parameters, 3)
                );
        }

        /// <summary>
        /// Events 221, 222 and 224 are Verbose Performance events that carry only stack_track and
        /// attributes.
        /// </summary>
        [Event(
            221,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)221)]
        public void STR_DEBUG_AUDIT_NOT_INITIALIZED_YET(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    221, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_AUDIT_NOT_INITIALIZED_YET(string[] parameters)
        {
            // Slots 0 and 1 become stack_track and attributes.
            STR_DEBUG_AUDIT_NOT_INITIALIZED_YET(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 222 has the same two-field Verbose layout as 221.
        /// </summary>
        [Event(
            222,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)222)]
        public void STR_DEBUG_ACCESSCONTROL_NO_PERMISSION(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    222, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_ACCESSCONTROL_NO_PERMISSION(string[] parameters)
        {
            STR_DEBUG_ACCESSCONTROL_NO_PERMISSION(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 223 adds a data_source field ahead of the trailing pair, under the same
        /// Performance gate.
        /// </summary>
        [Event(
            223,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)223)]
        public void STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(string data_source, string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    223, 
                    data_source,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(string[] parameters)
        {
            // Slot 0 is data_source, and slots 1 and 2 are stack_track and attributes.
            STR_DEBUG_ACCESSCONTROL_NO_PERMISSIONS_FOR_REPOSITORY(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }

        /// <summary>
        /// Event 224 is another two-field Verbose event on the Operational channel.
        /// </summary>
        [Event(
            224,
            Keywords = Keywords.Performance,
            Level = EventLevel.Verbose,
            Channel = EventChannel.Operational,
            Task = (EventTask)224)]
        public void STR_DEBUG_EXCEPTION_RESERVED_REPORT_NAME(string stack_track, string attributes)
        {
            if (IsEnabled(EventLevel.Verbose, Keywords.Performance, EventChannel.Operational))
            {
                WriteEvent(
                    224, 
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_DEBUG_EXCEPTION_RESERVED_REPORT_NAME(string[] parameters)
        {
            // Two slots are read in order for stack_track and attributes.
            STR_DEBUG_EXCEPTION_RESERVED_REPORT_NAME(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1)
                );
        }

        /// <summary>
        /// Event 225 is a Warning on Keywords.Info with one unnamed field, the highest ID declared
        /// in this file.
        /// </summary>
        [Event(
            225,
            Keywords = Keywords.Info,
            Level = EventLevel.Warning,
            Channel = EventChannel.Admin,
            Task = (EventTask)225)]
        public void STR_WARN_VALIDATION_UNSUPPORTED_CRITERION_TYPE(string parameter0, string stack_track, string attributes)
        {
            // This check uses Warning to match the attribute. Changing one without the other would
            // desynchronize the gate from what listeners subscribe to.
            if (IsEnabled(EventLevel.Warning, Keywords.Info, EventChannel.Admin))
            {
                WriteEvent(
                    225, 
                    parameter0,
                    stack_track,
                    attributes);
            }
        }

        [NonEvent]
        public void Log_STR_WARN_VALIDATION_UNSUPPORTED_CRITERION_TYPE(string[] parameters)
        {
            // Slot 0 fills parameter0, and slots 1 and 2 fill stack_track and attributes, matching
            // the other one-field wrappers.
            STR_WARN_VALIDATION_UNSUPPORTED_CRITERION_TYPE(SafeGetMessage(parameters, 0),
                SafeGetMessage(parameters, 1),
                SafeGetMessage(parameters, 2)
                );
        }
    }
}
