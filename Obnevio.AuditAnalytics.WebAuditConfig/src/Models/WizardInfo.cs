using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Models
{
    /// <summary>
    /// Model for adding a repository through wizard.
    /// </summary>
    public sealed class WizardInfo
    {
        /// <summary>
        /// The data source.
        /// </summary>
        public RepositorySource Source;

        /// <summary>
        /// Folders to import.
        /// </summary>
        public AuditLogFolderDetails[] Folders;

        /// <summary>
        /// Permissions.
        /// </summary>
        public Permissions Permissions;

        /// <summary>
        /// Search catalog information.
        /// </summary>
        public FtsDetails FtsInfo;
    }
}
