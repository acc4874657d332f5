namespace Obnevio.AuditAnalytics.TrusteeService.Models
{
    /// <summary>
    /// A user or group granted or denied access to a data source, identified by its Sid.
    /// </summary>
    public class TrusteeInfo
    {
        public string DisplayName { get; set; }

        public string Domain { get; set; }

        public string Sid { get; set; }

        public bool IsUser { get; set; }
    }
}
