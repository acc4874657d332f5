/*
 * Public fields for one filter entry: column and predicate ids with display names, node id, field
 * type, and a value, date range or trustee list.
 */
namespace WebAuditReport
{
    public sealed class DataFilterObj
    {
        public string colDisplayName;
        public string colId;
        public string predDisplayName;
        public string predId;
        public int nodeID;

        public string fieldType;

        public ClientDateRangeObj dateRange;
        public ClientTrusteeInfoObj[] trusteeInfo;
        public object value;

        [System.Obsolete]
        public bool escape;
    }
}
