using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.TrusteeService.Models;

namespace Obnevio.AuditAnalytics.AuditCommon.AccessControl
{
    /// <summary>
    /// The user's claims and the data sources they are weighed against.
    /// </summary>
    public interface IReportingClaimsProvider
    {
        IClaimsReader Claims { get; }

        DataSourceProfile[] GetProfiles();
    }

    /// <summary>
    /// On premises: every profile the report service knows, read once per provider.
    /// </summary>
    public sealed class LocalReportingClaimsProvider : IReportingClaimsProvider
    {
        private readonly IProfileManager profileManager;
        private DataSourceProfile[] profiles;

        public LocalReportingClaimsProvider(IClaimsReader claims, IProfileManager profileManager)
        {
            Claims = claims;
            this.profileManager = profileManager;
        }

        public IClaimsReader Claims { get; }

        public DataSourceProfile[] GetProfiles() =>
            profiles ?? (profiles = profileManager.GetProfiles().ConfigureAwait(false).GetAwaiter().GetResult() ?? new DataSourceProfile[0]);
    }

    public sealed class DataSourceAccessControlPolicy
    {
        /// <summary>
        /// Anonymous mode lets everyone view every source; otherwise the user must be allowed by
        /// name or id and not denied.
        /// </summary>
        public bool CanView(DataSourceProfile profile, IClaimsReader claims)
        {
            if (Configuration.AllowAnonymous)
            {
                return true;
            }
            var permissions = profile.Permissions;
            return Matches(permissions?.Allowed, claims) && !Matches(permissions?.Denied, claims);
        }

        /// <summary>A source is ready once its search catalog is initialized and attached.</summary>
        public bool IsReady(DataSourceProfile profile) => profile.Initialized && !profile.IsDetached;

        private static bool Matches(IEnumerable<TrusteeInfo> trustees, IClaimsReader claims) =>
            trustees?.Any(t => string.Equals(t.Sid, claims.Id, StringComparison.OrdinalIgnoreCase)
                || string.Equals(t.DisplayName, claims.Name, StringComparison.OrdinalIgnoreCase)) == true;
    }

    public interface IDataSourceAccessControl
    {
        string[] GetAllSources(bool readyOnly = false);

        bool CanAccess(string dataSource);
    }

    public sealed class DataSourceAccessControl : IDataSourceAccessControl
    {
        private readonly DataSourceAccessControlPolicy policy;
        private readonly IReportingClaimsProvider claimsProvider;

        public DataSourceAccessControl(DataSourceAccessControlPolicy policy, IReportingClaimsProvider claimsProvider)
        {
            this.policy = policy;
            this.claimsProvider = claimsProvider;
        }

        /// <summary>Ids of the sources the user may view; with readyOnly, only those ready for viewing.</summary>
        public string[] GetAllSources(bool readyOnly = false) => claimsProvider.GetProfiles()
            .Where(p => p.DataSource != null && policy.CanView(p, claimsProvider.Claims) && (!readyOnly || policy.IsReady(p)))
            .Select(p => p.DataSource.Id)
            .ToArray();

        public bool CanAccess(string dataSource) => GetAllSources().Contains(dataSource, StringComparer.OrdinalIgnoreCase);
    }
}
