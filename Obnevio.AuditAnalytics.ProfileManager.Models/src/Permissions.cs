/*
 * Holds allowed and denied trustee lists, which start as empty arrays rather than null; setters
 * may still replace them.
 */
using Obnevio.AuditAnalytics.TrusteeService.Models;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public sealed class Permissions
    {
        public TrusteeInfo[] Allowed { get; set; } = new TrusteeInfo[0];
        public TrusteeInfo[] Denied { get; set; } = new TrusteeInfo[0];
    }
}
