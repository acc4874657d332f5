/*
 * Holds an upload flag and a version string, defaulting to false and null.
 */
namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public sealed class SavedReportProfile
    {
        public bool Uploaded { get; set; }
        public string Version { get; set; }
    }
}
