/*
 * Process-wide, mutable settings; ImporterStatus.GetOldestLog reads MaxStatusLogNumber (default
 * 10), and ProfileCacheTime defaults to 30.
 */
using Obnevio.AuditAnalytics.Utility;
using Microsoft.Extensions.DependencyInjection;

namespace Obnevio.AuditAnalytics.ProfileManager
{
    public static class ProfileManagerSettings
    {
        public static int MaxStatusLogNumber { get; set; } = 10;
        public static int ProfileCacheTime { get; set; } = 30;
    }
}
