/*
 * The values are distinct powers of two, so they combine as bit flags.
 */
namespace Obnevio.AuditAnalytics.ImportService.Models
{
    enum TrusteeModifiedProperty
    {
        kTrusteeFlag = 1,
        kPrivilege = 2,
        kUIF = 4,
        kReadOnly = 8
    }
}
