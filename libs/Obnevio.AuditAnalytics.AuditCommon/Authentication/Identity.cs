using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using Obnevio.AuditAnalytics.Utility;

namespace Obnevio.AuditAnalytics.AuditCommon.Authentication
{
    /// <summary>
    /// What the site reads about the signed-in user.
    /// </summary>
    public interface IClaimsReader
    {
        string Name { get; }

        string Id { get; }

        string CustomerId { get; }

        string TrackingId { get; }
    }

    public static class Identity
    {
        public const string CustomerIdClaim = "customerid";
        public const string TrackingIdClaim = "trackingid";

        public static IClaimsReader GetClaimsReader(this IPrincipal principal) => new ClaimsReader(principal?.Identity as ClaimsIdentity);

        public static string GetTrackingId(IPrincipal principal) => GetClaimsReader(principal).TrackingId;

        /// <summary>The folder name that keeps one user's stored files apart from another's.</summary>
        public static string GetUserStorageId(IPrincipal principal)
        {
            var reader = GetClaimsReader(principal);
            return reader.CustomerId + "_" + reader.Id;
        }

        /// <summary>
        /// Name from the identity; id from the name identifier claim, else the name; customer from
        /// its claim, else the on-premises customer; tracking id from its claim, else the id.
        /// </summary>
        private sealed class ClaimsReader : IClaimsReader
        {
            private readonly ClaimsIdentity identity;

            public ClaimsReader(ClaimsIdentity identity)
            {
                this.identity = identity;
            }

            public string Name => identity?.Name;

            public string Id => Find(ClaimTypes.NameIdentifier) ?? Name;

            public string CustomerId => Find(CustomerIdClaim) ?? HardCoded.DummyCustomerId;

            public string TrackingId => Find(TrackingIdClaim) ?? Id;

            private string Find(string type) => identity?.Claims.FirstOrDefault(c => c.Type == type)?.Value;
        }
    }
}
