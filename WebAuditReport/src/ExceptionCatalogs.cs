/*
 * Collects the event IDs of certain resource messages into two static int arrays, one labelled
 * short-term and one long-term. Each ID is read from its ResourceWrapper entry when the class is
 * first initialized, so the arrays hold plain numbers that callers can look up.
 */
using Obnevio.AuditAnalytics.I18n.Properties;

namespace WebAuditReport
{
    public static class ExceptionCatalogs
    {
        public static readonly int[] ShortTermExceptions =
        {
            ResourceWrapper.DebugAccesscontrolNoPermissionsForRepository.EventID,
            ResourceWrapper.DebugAccesscontrolNoPermissionsForReport.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermissionsForRepository.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermissionsForReport.EventID,
            ResourceWrapper.DebugDynamodbRecordNotExist.EventID,
            ResourceWrapper.DebugAuditNotInitializedYet.EventID
        };

        public static readonly int[] LongTermExceptions =
        {
            ResourceWrapper.DebugAccesscontrolNoPermission.EventID,
            ResourceWrapper.DebugAuditNotReadyForCurrentCustomer.EventID,
            ResourceWrapper.WarnAccesscontrolNoPermission.EventID,
            ResourceWrapper.WarnAuditNotReadyForCurrentCustomer.EventID
        };
    }
}
