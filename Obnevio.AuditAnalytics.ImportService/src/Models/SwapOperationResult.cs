/*
 * Swap outcomes: Unknown is 0 and Succeed is 1, while the failure values run from 10 to 13.
 */
namespace Obnevio.AuditAnalytics.ImportService.Models
{
    internal enum SwapOperationResult
    {
        Unknown,
        Succeed,
        FailedSwap = 10,
        UnableSwap,
        FailedRollback,
        FailedStartCatalog
    }
}
