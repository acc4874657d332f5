/*
 * Plain data holder for an audit event field's id, name and type.
 */
using System;

namespace WebAuditReport.Models
{
    public sealed class AuditEventField
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }
    }
}
