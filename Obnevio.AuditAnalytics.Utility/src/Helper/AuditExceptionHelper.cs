using Obnevio.AuditAnalytics.I18n.Properties;
using System;
using System.Linq;
using System.ServiceModel;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    /// <summary>
    /// Helpers that classify exceptions, including AggregateException wrappers, by audit fault type
    /// and event id, and decide which faults may reach clients.
    /// </summary>
    public static class AuditExceptionHelper
    {
        // Do not remove any events from the list below or the release will break exception handling logic in client (Web AccessModule)
        internal static readonly int[] ExposableEvents = new int[] {
            ResourceWrapper.ErrorConfigurationChart.EventID,
            ResourceWrapper.DebugValidationExportType.EventID,
            ResourceWrapper.DebugValidationExportPath.EventID,
            ResourceWrapper.DebugValidationExportTypeMultipleSources.EventID,
            ResourceWrapper.DebugValidationExportColumnsCount.EventID,
            ResourceWrapper.WarnValidationInvalidServerName.EventID,
            ResourceWrapper.WarnMalformedId.EventID,
            ResourceWrapper.CriticalExceptionBackgroundServiceNotRunning.EventID,
            ResourceWrapper.WarnLfftsConnection.EventID,
            ResourceWrapper.WarnLfftsFailedSearch.EventID,
            ResourceWrapper.DebugArgumentexceptionInvalidCharsInReportName.EventID,
            ResourceWrapper.ErrorExceptionNotAllowedRetrieveLog.EventID,
            ResourceWrapper.DebugAccesscontrolNoPermission.EventID,
            ResourceWrapper.DebugAccesscontrolNoPermissionsForRepository.EventID,
            ResourceWrapper.DebugAccesscontrolNoPermissionsForReport.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermission.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermissionsForRepository.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermissionsForReport.EventID,
            ResourceWrapper.DebugExceptionReservedReportName.EventID,
            ResourceWrapper.DebugAuditNotInitializedYet.EventID,
            ResourceWrapper.ErrorExceptionInvalidQuery.EventID,
            ResourceWrapper.WarnValidationUnsupportedCriterionType.EventID,
            ResourceWrapper.DebugDynamodbRecordNotExist.EventID,
            ResourceWrapper.DebugValidationInvalidSid.EventID,
            ResourceWrapper.DebugAuditNotReadyForCurrentCustomer.EventID,
            ResourceWrapper.WarnAuditNotReadyForCurrentCustomer.EventID,
            ResourceWrapper.ErrorConfigurationDomainNotOperational.EventID,
            ResourceWrapper.ErrorConfigurationRepositoryValidationFailed.EventID,
            ResourceWrapper.ErrorConfigurationCreateCatalogError.EventID,
            ResourceWrapper.ErrorConfigurationInvalidFolderPath.EventID,
            ResourceWrapper.ErrorConfigurationCatalogPathValidation.EventID,
            ResourceWrapper.WarnLfftsCatalogDuplicated.EventID,
            ResourceWrapper.WarnLfftsCatalogUnmatchSchema.EventID,
            ResourceWrapper.WarnLfftsCatalogUnmatchSource.EventID,
            ResourceWrapper.WarnLfftsCatalogFailedToAttach.EventID,
            ResourceWrapper.ErrorConfigurationAccessLogFolderPathDenied.EventID,
            ResourceWrapper.ErrorConfigurationAccessLogFolderDeviceNotready.EventID,
            ResourceWrapper.ErrorMigrationInvalidLegacyConfig.EventID,
            ResourceWrapper.ErrorMigrationConvertLegacyConfig.EventID,
            ResourceWrapper.ErrorMigrationConvertLegacyReport.EventID,
            ResourceWrapper.WarnMigrationNoData.EventID,
            ResourceWrapper.WarnMigrationRepositoryFailed.EventID,
            ResourceWrapper.WarnLfftsCatalogFailedToDetach.EventID,
            ResourceWrapper.WarnDatasourceFailedToDelete.EventID,
            ResourceWrapper.DebugSchemaMigrationMigrated.EventID,
            ResourceWrapper.DebugCatalogNotInitialized.EventID,
            ResourceWrapper.ErrorLfftsConnection.EventID,
            ResourceWrapper.ErrorLfftsVersion.EventID,
            ResourceWrapper.DebugScheduleStopFailed.EventID,
        };

        /// <summary>
        /// For an AggregateException this is true only when every flattened inner exception is T,
        /// and false when any one differs.
        /// </summary>
        public static bool IsException<T>(this Exception ex) where T : Exception
        {
            if (ex is not AggregateException aggregateException)
            {
                return ex is T;
            }

            return ExceptionHelper.AllException<T>(aggregateException);
        }

        public static bool IsAuditException(this Exception ex)
        {
            if (ex is not AggregateException aggregateException)
            {
                return ex is FaultException<AuditResource>;
            }

            return ExceptionHelper.AllException<FaultException<AuditResource>>(aggregateException);
        }

        /// <summary>
        /// Matches the event id on every wrapped fault, so one matching fault beside an unrelated
        /// exception gives false.
        /// </summary>
        public static bool IsAuditException(this Exception ex, int eventId)
        {
            if (ex is AggregateException aggregateEx)
            {
                return ExceptionHelper.AllException<FaultException<AuditResource>>(aggregateEx, (ae) =>
                {
                    return ae.Detail.EventID == eventId;
                });
            }

            return ex is FaultException<AuditResource> ae1 && ae1.Detail.EventID == eventId;
        }

        /// <summary>
        /// A fault is exposable when its detail carries no sensitive data, or when its event id is
        /// on the allow list even though the detail is sensitive. Non-fault exceptions are never
        /// exposable.
        /// </summary>
        public static bool IsExposableException(this Exception ex)
        {
            // Unwrapping comes first so that a single fault inside an AggregateException is still
            // recognised as a fault.
            var realEx = ex.GetRealException();
            return realEx is FaultException<AuditResource> faultEx
                && (!faultEx.Detail.HasSensitiveData() || ExposableEvents.Contains(faultEx.Detail.EventID));
        }

        /// <summary>
        /// Used to retrieve meaningful exceptions until Event Handlers are included in .Net Core.
        /// Current problem is that OnNext events will wrap the exception (usually only 1) in an AggregateException.
        /// We want to retreive the real exception so we can use the resource information, but there are times where
        /// different exceptions are wrapped in an AggregateException, so we want to return the aggregate in this case.
        /// The following code returns:
        /// either the real (singular) exception,
        /// the same (singular or multiple) exceptions that were wrapped (if from multiple different sources)  
        /// Other real exceptions
        /// </summary>
        public static Exception GetRealException(this Exception exception)
        {
            if (exception is AggregateException aggregateException)
            {
                var flattenException = aggregateException?.Flatten();
                if (flattenException == null)
                {
                    return null;
                }

                var flattenedInnerExceptions = flattenException.InnerExceptions;
                if (flattenedInnerExceptions == null)
                {
                    return null;
                }

                // Returns the flattened inner exception, so nested aggregates holding one exception
                // come back as that exception.
                if (flattenedInnerExceptions.Count == 1)
                {
                    return flattenedInnerExceptions.First();
                }

                // If all the inner exceptions are exactly the same then they're likely from a single source.
                // Therefore we want to return the first one. This way we can give a helpful error message.
                // Otherwise if there are a variety of exceptions then let's return the aggregate exception which
                // will return a generic error message listing out the exceptions.
                var exceptionsWithDistinctType = flattenedInnerExceptions.GroupBy(ex => ex.Message);
                // Grouping is by message, not by type, so two different exception types with the
                // same text count as one source.
                if (exceptionsWithDistinctType.Count() == 1)
                {
                    return flattenedInnerExceptions.First();
                }
            }

            return exception;
        }
    }
}
