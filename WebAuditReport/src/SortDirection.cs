/*
 * Ascending or descending sort order, marked Serializable.
 */
namespace WebAuditReport
{
    [System.Serializable]
    public enum SortDirection
    {
        ASC, DESC
    }
}
