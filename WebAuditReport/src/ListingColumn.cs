using System;

namespace WebAuditReport
{
    [Serializable]
    public class ListingColumn
    {
        /// <summary>
        /// Public field names are serialized as they stand. showInDlg is kept alongside filterable
        /// for older clients.
        /// </summary>
        public string field;

        public string fieldType;

        // deprecated by "filterable"
        public bool showInDlg;

        // can filter event records by this column in frond-end
        public bool filterable;
    }
}
