/*
 * Represents one localized audit log event whose text comes from the LogResource template "event_"
 * + EventName, filled by Parameters whose last slot is kept for diagnosis text (type, stack trace,
 * inner resource). An instance built by the public constructor is an unfilled template;
 * SetParameters and the SetParametersWithDiagnosisInformation overloads return a new filled
 * instance and refuse to fill one that already carries parameters, inner resource, type or stack
 * trace. Attributes sit in a case-insensitive dictionary, with their JSON form cached in
 * attributesString until a mutator clears it. WriteToEtw hands the parameters plus that JSON to a
 * delegate. The formatted message is computed lazily in DefaultCulture.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.Utility
{
    [DataContract(Namespace = "http://obnevio.com/namespaces/audit-analytics/v1")]
    [Serializable]
    public sealed class AuditResource
    {
        /// <summary>
        /// Shared by the AttributesString getter and setter; MaxDepth limits how deeply nested the
        /// attribute JSON may be.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, MaxDepth = 3 };

        /// <summary>
        /// Type of the exception
        /// </summary>
        [DataMember]
        private readonly string type;

        /// <summary>
        /// Set to true by the constructor when no diagnosis is requested, or by SetStackTrace, so a
        /// stack trace is accepted at most once and never on templates or SetParameters results.
        /// </summary>
        private bool isTraceStackUpdated;
        /// <summary>
        /// One-shot flag read and flipped by ShouldReportException.
        /// </summary>
        private bool isExceptionReported;

        /// <summary>
        /// Includes the trailing diagnosis slot, so callers supply parameterCount - 1 values; with
        /// 3, callers pass two strings and index 2 holds diagnosis text.
        /// </summary>
        [DataMember]
        private readonly int parameterCount;

        /// <summary>
        /// Left out of serialization; WriteToEtw recovers it from ResourceWrapper by EventID when
        /// it is null.
        /// </summary>
        [NonSerialized]
        private Action<string[]> writeToEtw;

        /// <summary>
        /// The lambda reads DefaultCulture when Value is first taken, not at construction;
        /// SetStackTrace replaces it so the updated diagnosis slot is reformatted.
        /// </summary>
        private Lazy<string> lazyFullMessage;

        /// <summary>
        /// Full message stored from other source
        /// Used in the case of Fault Exception
        /// </summary>
        private string fullMessage;

        // Cache message so as not to repeatedly localize strings
        private string localizedMessage;

        [DataMember]
        public string EventName { get; private set; }

        /// <summary>
        /// Null marks an unfilled template; the Set methods throw when this is already non-null.
        /// </summary>
        [DataMember]
        public string[] Parameters { get; private set; } = null;

        [DataMember]
        public int EventID { get; private set; }

        [DataMember]
        public string Component { get; private set; }

        [DataMember]
        public AuditLoggingLevel LoggingLevel { get; private set; }

        [DataMember]
        public AuditResource InnerResource { get; private set; }

        [DataMember]
        public string StackTrace { get; private set; }

        /// <summary>
        /// Falls back to EventName when no type was passed in.
        /// </summary>
        public string Type => type ?? EventName;

        /// <summary>
        /// Static hook called by FinalizeAttributes to collect context attributes.
        /// </summary>
        public static GatherAttributes AppendAttributes;

        /// <summary>
        /// Full message of an exception created from a faulted web service response.
        /// </summary>
        [DataMember]
        public string FullMessage
        {
            // An explicitly assigned message takes precedence over the lazily formatted
            // default-culture one.
            get => fullMessage ?? lazyFullMessage.Value;
            set => fullMessage = value;
        }

        /// <summary>
        /// Localized full message
        /// </summary>
        [DataMember]
        public string LocalizedFullMessage
        {
            get
            {
                // The result is cached only once Parameters is set, so the cache keeps the culture
                // of the first read; a template is reformatted on every read, and GetMessage
                // throws for templates unless parameterCount is 1.
                return localizedMessage ?? (Parameters != null ? localizedMessage = GetMessageInCurrentThreadCulture() : GetMessageInCurrentThreadCulture());
            }

            set => localizedMessage = value;
        }

        private string attributesString;

        [DataMember]
        public string AttributesString
        {
            get
            {
                // Null means stale; every attribute mutator below resets it to null.
                if (attributesString == null)
                {
                    // No attributes serialize to an empty string rather than "{}".
                    if (Attributes == null || Attributes.Count == 0)
                    {
                        attributesString = string.Empty;
                    }
                    else
                    {
                        attributesString = JsonConvert.SerializeObject(Attributes, serializerSettings);
                    }
                }

                return attributesString;
            }

            private set
            {
                if (string.IsNullOrEmpty(value))
                {
                    attributesString = string.Empty;
                    Attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    attributesString = value;
                    try
                    {
                        // Copies the parsed values into a case-insensitive dictionary to match the
                        // other attribute paths.
                        Attributes = new Dictionary<string, object>(
                            JsonConvert.DeserializeObject<IDictionary<string, object>>(value),
                            StringComparer.OrdinalIgnoreCase);
                    }
                    catch (Exception e)
                    {
                        // Reporting the parse failure is itself wrapped so the setter never
                        // throws; attributesString keeps the unparsed text while Attributes falls
                        // back to empty.
                        try
                        {
                            var errorMessage = $"Failed parse metadata from {value}, as {e.Message}";
                            ResourceWrapper.ErrorGeneralMessage.SetParameters(errorMessage).WriteToEtw();
                            Console.WriteLine(errorMessage);
                        }
                        catch {}

                        Attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    }
                }
            }
        }

        /// <summary>
        /// Assigning this directly does not reset attributesString; the Set and Add methods do.
        /// </summary>
        public IDictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// Builds a template: no parameters, inner resource or type, and stack trace marked as
        /// already set.
        /// </summary>
        public AuditResource(
            int eventID,
            string eventName,
            AuditLoggingLevel loggingLevel,
            Action<string[]> writeToEtw,
            string component,
            int parameterCount)
            : this(eventID, eventName, loggingLevel, writeToEtw, null, component, parameterCount, null, null, false)
        {
        }

        /// <summary>
        /// When setDiagnosisInformation is true the diagnosis slot is written immediately;
        /// StackTrace is still null then, so only Type and the inner resource's message go in, and
        /// parameters must be non-null.
        /// </summary>
        private AuditResource(
            int eventID,
            string eventName,
            AuditLoggingLevel loggingLevel,
            Action<string[]> writeToEtw,
            string[] parameters,
            string component,
            int parameterCount,
            AuditResource innerResource,
            string type,
            bool setDiagnosisInformation)
        {
            EventName = eventName;
            EventID = eventID;
            LoggingLevel = loggingLevel;
            Parameters = parameters;
            this.writeToEtw = writeToEtw;
            Component = component;
            this.parameterCount = parameterCount;
            InnerResource = innerResource;
            this.type = type;
            if (setDiagnosisInformation)
            {
                SetDiagnosisInformation();
            }
            else
            {
                isTraceStackUpdated = true;
            }

            lazyFullMessage = new Lazy<string>(() => GetMessage(DefaultCulture));
        }

        public string GetMessage(CultureInfo culture, bool skipTrackStack = false)
        {
            // The resource key is "event_" followed by EventName, looked up in the given culture.
            var msgTemplate = LogResource.ResourceManager.GetString("event_" + EventName, culture);
            // With parameterCount 1 the only slot is the diagnosis one, so an unfilled template
            // formats with a single empty string.
            if (Parameters == null && parameterCount == 1)
            {
                // Single parameter message with no parameters, same with SetParameters(string.Empty)
                return string.Format(msgTemplate, emptyParameters1);
            }
            else
            {
                if (Parameters == null)
                {
                    throw new NullReferenceException(nameof(Parameters));
                }
                // skipTrackStack blanks the diagnosis slot instead of printing it.
                var parameters = skipTrackStack
                    ? GetParametersWithoutStack()
                    : Parameters;
                return string.Format(msgTemplate, parameters);
            }
        }

        /// <summary>
        /// The last element stays null, which string.Format renders as empty: with parameterCount
        /// 3, ["a","b","diag"] becomes ["a","b",null].
        /// </summary>
        private string[] GetParametersWithoutStack()
        {
            // Copy all the parameters excepted the last one stacktrace
            string[] normalizedParameters = new string[parameterCount];
            Array.Copy(Parameters, normalizedParameters, parameterCount - 1);
            return normalizedParameters;
        }

        public string GetMessageInCurrentThreadCulture(bool skipTrackStack = false)
        {
            return GetMessage(CultureInfo.CurrentCulture, skipTrackStack);
        }

        /// <summary>
        /// Returns a new instance rather than changing this one, so attributes set on the template
        /// are not carried over; a null argument returns the unfilled template itself.
        /// </summary>
        public AuditResource SetParameters(params string[] parameters)
        {
            if (parameters == null)
            {
                return this;
            }

            if (Parameters != null || InnerResource != null || type != null || StackTrace != null)
            {
                throw new InvalidOperationException(nameof(SetParameters));
            }

            var nomalizedParameters = NormalizedParameters(parameters);

            return new AuditResource(
                EventID,
                EventName,
                LoggingLevel,
                writeToEtw,
                nomalizedParameters,
                Component,
                parameterCount,
                null,
                null,
                false);
        }

        /// <summary>
        /// Replaces all attributes; null leaves an empty case-insensitive dictionary.
        /// </summary>
        public AuditResource SetAttributes(IDictionary<string, object> attributes)
        {
            if (attributes == null)
            {
                Attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                Attributes = new Dictionary<string, object>(attributes, StringComparer.OrdinalIgnoreCase);
            }

            attributesString = null;
            return this;
        }

        /// <summary>
        /// Empty keys and null values are ignored; with overwite false an existing key keeps its
        /// value.
        /// </summary>
        public AuditResource AddAttribute(string key, object value, bool overwite = true)
        {
            if (string.IsNullOrEmpty(key) || value == null)
            {
                return this;
            }

            if (Attributes == null)
            {
                Attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }

            if (!overwite && Attributes.ContainsKey(key))
            {
                return this;
            }

            Attributes[key] = value;
            attributesString = null;

            return this;
        }

        /// <summary>
        /// attributesString is cleared even when no entry was actually added.
        /// </summary>
        public AuditResource AddAttributes(IDictionary<string, object> attributes, bool overwite = true)
        {
            if (attributes != null)
            {
                foreach (var attr in attributes)
                {
                    AddAttribute(attr.Key, attr.Value, overwite);
                }

                attributesString = null;
            }
            return this;
        }

        /// <summary>
        /// Fetch all attributes and inject to message context.
        /// </summary>
        public void FinalizeAttributes()
        {
            // Context attributes are added without overwriting, so values already set on the
            // resource win; a null hook gives null, which AddAttributes ignores, and failures are
            // logged at debug level and swallowed.
            try
            {
                var attributes = AppendAttributes?.Invoke();
                AddAttributes(attributes, overwite: false);
            }
            catch (Exception ex)
            {
                ResourceWrapper.DebugGeneralMessage.SetParameters(
                    $"Failed to gather context attributes, {ex}").WriteToEtw();
                return;
            }
        }

        /// <summary>
        /// Pads or truncates to parameterCount - 1 values, filling gaps with "n/a": with
        /// parameterCount 4, ["x"] becomes ["x","n/a","n/a"] and five values keep the first three.
        /// </summary>
        public string[] CorrectParameters(string[] parameters)
        {
            if (parameters == null || parameters.Length == parameterCount - 1)
            {
                return parameters;
            }

            var correctedParameters = new string[parameterCount - 1];
            Array.Copy(parameters, correctedParameters, Math.Min(parameters.Length, parameterCount - 1));

            for (var i = parameters.Length; i < correctedParameters.Length; i++)
            {
                correctedParameters[i] = "n/a";
            }

            return correctedParameters;
        }

        /// <summary>
        /// emptyParameters1 feeds single-slot templates in GetMessage; emptyParameters0 replaces
        /// null in the diagnosis overloads.
        /// </summary>
        private static readonly string[] emptyParameters1 = new string[] { string.Empty };
        private static readonly string[] emptyParameters0 = new string[0];

        /// <summary>
        /// Formatted the resource for diagnosis and tracking. stack trace, error code and inner resource are appended to the last parameter.
        /// </summary>
        public AuditResource SetParametersWithDiagnosisInformation(AuditResource innerResource, string type, params string[] parameters)
        {
            // A null argument becomes an empty array, which NormalizedParameters accepts only when
            // parameterCount is 1.
            parameters = parameters ?? emptyParameters0;
            if (Parameters != null || InnerResource != null || this.type != null || StackTrace != null)
            {
                throw new InvalidOperationException(nameof(SetParametersWithDiagnosisInformation));
            }

            var nomalizedParameters = NormalizedParameters(parameters);

            return new AuditResource(
                EventID,
                EventName,
                LoggingLevel,
                writeToEtw,
                nomalizedParameters,
                Component,
                parameterCount,
                innerResource,
                type,
                true);
        }

        /// <summary>
        /// setStackTrace false keeps innerResource and type but leaves the diagnosis slot empty and
        /// blocks any later SetStackTrace.
        /// </summary>
        public AuditResource SetParametersWithDiagnosisInformation(AuditResource innerResource, bool setStackTrace, string type, params string[] parameters)
        {
            parameters = parameters ?? emptyParameters0;
            if (Parameters != null || InnerResource != null || this.type != null || StackTrace != null)
            {
                throw new InvalidOperationException(nameof(SetParametersWithDiagnosisInformation));
            }

            var nomalizedParameters = NormalizedParameters(parameters);

            return new AuditResource(
                EventID,
                EventName,
                LoggingLevel,
                writeToEtw,
                nomalizedParameters,
                Component,
                parameterCount,
                innerResource,
                type,
                setStackTrace);
        }

        /// <summary>
        /// Throws unless exactly parameterCount - 1 values are given, then copies them into an
        /// array one longer whose last slot starts empty: with parameterCount 3, ["a","b"] becomes
        /// ["a","b",""].
        /// </summary>
        private string[] NormalizedParameters(string[] parameters)
        {
            if (parameters == null)
            {
                return new string[0];
            }
            else if (parameters.Length != parameterCount - 1)
            {
                throw new MessageIncorrectNumberOfParametersException(EventName, parameterCount - 1, parameters.Length);
            }

            var nomalizedParameters = new string[parameterCount];
            Array.Copy(parameters, nomalizedParameters, parameterCount - 1);
            // Diagnosis information, including error code, inner exception and stack trace, will be set in the last paramater when written to ETW.
            nomalizedParameters[parameterCount - 1] = string.Empty;
            return nomalizedParameters;
        }

        /// <summary>
        /// Falls back to EventName when formatting throws, for example on an unfilled
        /// multi-parameter template.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return FullMessage;
            }
            catch (Exception ex)
            {
                try
                {
                    Console.WriteLine(ex.ToString());
                }
                catch {}
            }

            return EventName;
        }

        /// <summary>
        /// Every failure is caught and written to the console, so logging never throws to the
        /// caller.
        /// </summary>
        public void WriteToEtw()
        {
            try
            {
                if (writeToEtw == null)
                {
                    writeToEtw = ResourceWrapper.TryGetResource(EventID)?.writeToEtw;
                }

                if (writeToEtw == null)
                {
                    // The missing sink is reported through the general error event before the
                    // throw reaches the catch below.
                    ResourceWrapper.ErrorGeneralMessage.SetParameters(FullMessage).WriteToEtw();
                    throw new NullReferenceException(nameof(writeToEtw));
                }

                // The delegate receives parameterCount + 1 strings: parameters, diagnosis slot,
                // then the attribute JSON.
                writeToEtw(Parameters.Concat(new[] { AttributesString }).ToArray());
            }
            catch (Exception ex)
            {
                try
                {
                    Console.WriteLine(ex.ToString());
                }
                catch {}
            }
        }

        public void SetWriteToEtw(Action<string[]> writeToEtw)
        {
            this.writeToEtw = writeToEtw;
        }

        /// <summary>
        /// Null means the current Environment.StackTrace is used.
        /// </summary>
        public void SetStackTrace(string stackTrace)
        {
            if (isTraceStackUpdated)
            {
                return;
            }
            else
            {
                stackTrace = stackTrace ?? Environment.StackTrace;
            }

            if (Parameters == null)
            {
                throw new InvalidOperationException(nameof(SetStackTrace));
            }

            isTraceStackUpdated = true;
            // StackTrace can already hold a value on an instance restored by serialization, whose
            // flag is false; the new trace is then placed before the old one.
            StackTrace = StackTrace == null ? stackTrace : stackTrace + "\n---- original stack trace:\n" + StackTrace;
            SetDiagnosisInformation();
            // Only the lazy message is rebuilt; a cached localizedMessage or assigned fullMessage
            // is not reset here.
            lazyFullMessage = new Lazy<string>(() => GetMessage(DefaultCulture));
        }

        /// <summary>
        /// Overwrites the last parameter; the inner resource's FullMessage carries its own
        /// diagnosis text, so nesting repeats down the chain. Type "Timeout" with stack "at X"
        /// gives "\nType: Timeout\nStack trace:\nat X".
        /// </summary>
        private void SetDiagnosisInformation()
        {
            var innerMsg = InnerResource == null ? string.Empty : "\nInner resource:\n" + InnerResource.FullMessage;
            var stackMsg = StackTrace == null ? string.Empty : "\nStack trace:\n" + StackTrace;
            Parameters[parameterCount - 1] = "\nType: " + Type + stackMsg + innerMsg;
        }

        /// <summary>
        /// Check if the exception has reported. If not, mark as reported and return true, otherwise return false.
        /// </summary>
        public bool ShouldReportException()
        {
            // Only the first call on an instance returns true.
            if (isExceptionReported)
            {
                return false;
            }
            else
            {
                isExceptionReported = true;
                return true;
            }
        }

        /// <summary>
        /// Check if this message contains sensitive data.
        /// </summary>
        /// <returns><c>true</c>, if this message contains sensitive data, <c>false</c> otherwise.</returns>
        public bool HasSensitiveData()
        {
            // Any Component other than exactly "Pub", including null, counts as sensitive; the
            // comparison is case-sensitive.
            return !"Pub".Equals(Component);
        }

        /// <summary>
        /// Static for all resources; it starts as the culture current when the type is initialized.
        /// </summary>
        public static CultureInfo DefaultCulture { get; set; } = CultureInfo.CurrentCulture;

        /// <summary>
        /// The log level
        /// Critical is the highest log level, while Debug is the lowest
        /// </summary>
        [DataContract(Namespace = "http://obnevio.com/namespaces/audit-analytics/v1")]
        public enum AuditLoggingLevel
        {
            /// <summary>
            /// Designates very severe error events that usually led to termination.
            /// </summary>
            [EnumMember]
            Critical = 0,

            /// <summary>
            /// Designates error events that usually might still allow the application to continue running.
            /// </summary>
            [EnumMember]
            Error = 1,

            /// <summary>
            /// Designates potentially harmful situations.
            /// </summary>
            [EnumMember]
            Warning = 2,

            /// <summary>
            /// Designates informational messages that highlight the progress of the application at coarse-grained level.
            /// </summary>
            [EnumMember]
            Info = 3,

            /// <summary>
            /// Designates fine-grained informational events that are most useful to debug an application.
            /// </summary>
            [EnumMember]
            Debug = 4,
        }

        /// <summary>
        /// Signature of the AppendAttributes hook.
        /// </summary>
        public delegate IDictionary<string, object> GatherAttributes();
    }
}
