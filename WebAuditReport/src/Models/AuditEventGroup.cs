/*
 * Plain data holder that groups audit event items under an id and name.
 */
namespace WebAuditReport.Models
{
    public sealed class AuditEventGroup
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public AuditEventItem[] Children { get; set; }
    }
}
