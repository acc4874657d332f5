/*
 * One entry of a report list, with public fields set once by the constructor; the modify date is
 * kept as a string.
 */
using System;

namespace WebAuditReport
{
    [Serializable]
    public class ReportListItem
    {
        public string Id;
        public string Name;

        public string ModifyDate;
        public bool Shared;
        public string Owner;

        public ReportListItem(string id, string name, string modifyDate, bool shared, string owner)
        {
            Id = id;
            Name = name;
            ModifyDate = modifyDate;
            Shared = shared;
            Owner = owner;
        }
    }
}
