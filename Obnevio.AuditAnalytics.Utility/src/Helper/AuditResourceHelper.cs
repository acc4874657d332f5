/*
 * Converts AuditResource descriptors and arbitrary exceptions into FaultException<AuditResource>
 * values whose message is the resource's message in the current thread culture.
 * CreateResourceFromException is the shared core: it walks an exception's InnerException chain
 * recursively and builds one resource per level, reusing the Detail of any level that is already
 * an audit fault. Every CreateException overload first calls SetParametersWithDiagnosisInformation
 * with the caller's parameters. If the resource rejects the count with
 * MessageIncorrectNumberOfParametersException, the overload logs that error and retries with
 * CorrectParameters, so a parameter-count mismatch never reaches the caller.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public static class AuditResourceHelper
    {
        private static AuditResource CreateResourceFromException(this AuditResource resource, Exception exception, bool forceCreate, bool setStackTrace)
        {
            // With forceCreate false, an existing audit fault's Detail is reused as it is, so its
            // EventID survives wrapping. For example, an InvalidOperationException wrapping such a
            // fault yields a new outer resource whose inner resource is that fault's Detail.
            if (!forceCreate && exception is FaultException<AuditResource> castedException)
            {
                return castedException.Detail;
            }

            // Inner levels are always converted with forceCreate false and setStackTrace true, so
            // the chain is built from the innermost exception outward.
            var innerResource = exception.InnerException == null ? null : CreateResourceFromException(resource, exception.InnerException, false, true);
            AuditResource auditResource = null;
            try
            {
                // The exception's runtime type name is passed, and its message is the only message
                // parameter. If the resource expects a different count, the catch block retries
                // with corrected parameters.
                auditResource = resource.SetParametersWithDiagnosisInformation(innerResource, setStackTrace, exception.GetType().ToString(), new string[] { exception.Message });
            }
            catch (MessageIncorrectNumberOfParametersException e)
            {
                LogHelper.SafeLog(e);
                auditResource = resource.SetParametersWithDiagnosisInformation(innerResource, setStackTrace, exception.GetType().ToString(), resource.CorrectParameters(new string[] { exception.Message }));
            }

            if (setStackTrace)
            {
                auditResource.SetStackTrace(exception.StackTrace);
            }

            return auditResource;
        }

        internal static AuditResource CreateReportResourceFromException(this AuditResource resource, Exception exception, bool promptDebugAuditException)
        {
            if (exception is FaultException<AuditResource> castedException)
            {
                // The stack trace is attached unless the detail is Debug-level and
                // promptDebugAuditException is set, in which case the detail is returned without
                // it.
                if (castedException.Detail.LoggingLevel != AuditResource.AuditLoggingLevel.Debug || !promptDebugAuditException) { castedException.Detail.SetStackTrace(exception.StackTrace); }
                return castedException.Detail;
            }
            return CreateResourceFromException(resource, exception, true, true);
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, params string[] parameters)
        {
            return CreateException(resource, (IDictionary<string, object>)null, parameters);
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, IDictionary<string, object> attributes, params string[] parameters)
        {
            try
            {
                resource = resource.SetParametersWithDiagnosisInformation(null, null, parameters);
            }
            catch (MessageIncorrectNumberOfParametersException e)
            {
                LogHelper.SafeLog(e);
                resource = resource.SetParametersWithDiagnosisInformation(null, null, resource.CorrectParameters(parameters));
            }

            // Attributes are applied after the parameters, and the shorter overload passes a null
            // dictionary through to this point.
            resource.SetAttributes(attributes);
            return new FaultException<AuditResource>(resource, resource.GetMessageInCurrentThreadCulture(true));
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, bool setStackTrace, params string[] parameters)
        {
            return CreateException(resource, setStackTrace, null, parameters);
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, bool setStackTrace, IDictionary<string, object> attributes, params string[] parameters)
        {
            try
            {
                resource = resource.SetParametersWithDiagnosisInformation(null, setStackTrace, null, parameters);
            }
            catch (MessageIncorrectNumberOfParametersException e)
            {
                LogHelper.SafeLog(e);
                resource = resource.SetParametersWithDiagnosisInformation(null, null, resource.CorrectParameters(parameters));
            }

            resource.SetAttributes(attributes);
            return new FaultException<AuditResource>(resource, resource.GetMessageInCurrentThreadCulture(true));
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, Exception innerException, params string[] parameters)
        {
            return CreateException(resource, innerException, null, parameters);
        }

        public static FaultException<AuditResource> CreateException(this AuditResource resource, Exception innerException, IDictionary<string, object> attributes = null, params string[] parameters)
        {
            try
            {
                // The inner exception is converted through ErrorGeneralException unless it is
                // already an audit fault, and the catch block repeats that conversion for the
                // retry.
                resource = resource.SetParametersWithDiagnosisInformation(CreateResourceFromException(ResourceWrapper.ErrorGeneralException, innerException, false, true), null, parameters);
            }
            catch (MessageIncorrectNumberOfParametersException e)
            {
                LogHelper.SafeLog(e);
                resource = resource.SetParametersWithDiagnosisInformation(CreateResourceFromException(ResourceWrapper.ErrorGeneralException, innerException, false, true), null, resource.CorrectParameters(parameters));
            }

            resource.SetAttributes(attributes);
            return new FaultException<AuditResource>(resource, resource.GetMessageInCurrentThreadCulture(true));
        }

        /// <summary>
        /// An exception that is already an audit fault is returned unchanged. Anything else is
        /// wrapped as ErrorGeneralException, with its inner chain converted.
        /// </summary>
        public static FaultException<AuditResource> CreateFaultException(this Exception ex)
        {
            if (ex is FaultException<AuditResource> fe)
            {
                return fe;
            }

            var ar = CreateResourceFromException(ResourceWrapper.ErrorGeneralException, ex, false, true);
            return new FaultException<AuditResource>(ar, ar.GetMessageInCurrentThreadCulture(true));
        }
    }
}
