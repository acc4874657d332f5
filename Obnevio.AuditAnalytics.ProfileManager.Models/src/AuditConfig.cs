/*
 * Holds an audit source's type plus optional log folders or S3 profile settings.
 */
namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public sealed class AuditConfig
    {
        public SourceType SourceType { get; set; }
        public AuditLogFolder[]? SourceFolders { get; set; }
        public AWSS3Profile? AWSS3Profile { get; set; }
    }
}
