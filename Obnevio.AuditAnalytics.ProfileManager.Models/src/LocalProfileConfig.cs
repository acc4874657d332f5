namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// local profile config
    /// 1. Storing the mapping between guid and profile file
    /// 2. file system watcher setting
    /// </summary>
    public sealed class LocalProfileConfig
    {
        /// <summary>
        /// Path of the profile file mapped to this profile.
        /// </summary>
        public string ProfileFile { get; set; }
        public string StatusFolder { get; set; }
        /// <summary>
        /// Whether a file system watcher is used for this profile.
        /// </summary>
        public bool FileSystemWatcher { get; set; }
    }
}
