using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Settings of the full-text search engine as shown to the config site.
    /// </summary>
    public class FtsConfig
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public int ApiVersion { get; set; }

        public string CatalogFolder { get; set; }

        public string Status { get; set; }
    }

    /// <summary>
    /// A node of the folder browser.
    /// </summary>
    public class FolderTreeItem
    {
        public FolderTreeItem()
        {
        }

        public FolderTreeItem(string name, string path, string type, bool hasChild)
        {
            Name = name;
            Path = path;
            Type = type;
            HasChild = hasChild;
        }

        public string Name { get; set; }

        public string Path { get; set; }

        public string Type { get; set; }

        public bool HasChild { get; set; }

        public FolderTreeItem[] Children { get; set; }
    }

    public class ServiceAccount
    {
        public string DisplayName { get; set; }

        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// What a legacy installation holds that can be migrated.
    /// </summary>
    public class Migratable
    {
        public string[] Repositories { get; set; }

        public string[] Users { get; set; }

        public string[] Folders { get; set; }

        public int TotalReports { get; set; }

        public string State { get; set; }
    }

    public class DataSourceValidationResult
    {
        public bool IsReigstered { get; set; }

        public bool IsAccessable { get; set; }

        public bool IsExist { get; set; }

        public bool IsValid { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// A log folder with what was found in it and the data sources a change of it affects.
    /// </summary>
    public class AuditLogFolderDetails : AuditLogFolder
    {
        public AuditLogFolderDetails()
        {
        }

        public AuditLogFolderDetails(AuditLogFolder folder) : base(folder)
        {
        }

        public bool IsExist { get; set; }

        public bool IsAudited { get; set; }

        public int LogFileCount { get; set; }

        public string[] Affected { get; set; }
    }
}
