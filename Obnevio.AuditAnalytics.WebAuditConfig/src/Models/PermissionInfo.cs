using Obnevio.AuditAnalytics.TrusteeService.Models;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Models
{
    /// <summary>
    /// Model for saving the permission info to profile.
    /// </summary>
    public sealed class PermissionInfo : TrusteeInfo
    {
        /// <summary>
        /// Whether user is allowed to access the data source.
        /// <see langword="true"/> for allow, <see langword="false"/> for decline.
        /// </summary>
        public bool IsAllowed;

        /// <summary>
        /// Gets the raw <see cref="TrusteeInfo"/> object.
        /// </summary>
        /// <returns>The raw <see cref="TrusteeInfo"/> object.</returns>
        public TrusteeInfo GetTrustee()
        {
            // Builds a fresh base-type instance so the result carries no IsAllowed value, for
            // example when it is serialized as a plain trustee.
            return new TrusteeInfo
            {
                DisplayName = DisplayName,
                IsUser = IsUser,
                Sid = Sid
            };
        }
    }
}
