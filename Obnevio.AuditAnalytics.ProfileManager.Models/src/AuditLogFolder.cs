/*
 * Represents a folder holding audit logs, either a UNC share or a local path. Parse sorts a path
 * string into one of these, and FullPath resolves and caches the absolute path on first read.
 */
using System.IO;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public class AuditLogFolder
    {
        private string fullPath;

        public string Server { get; set; }

        public string Path { get; set; }

        public bool IsUnc { get; set; }

        /// <summary>
        /// Computed lazily and cached. An empty Path returns an empty string without caching, and
        /// UNC paths are used as given. Local paths resolve against the current directory, and any
        /// failure caches an empty string. Once cached, the value stays even if Path or IsUnc
        /// change; assigning null makes the next read recompute.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (fullPath == null)
                {
                    if (string.IsNullOrEmpty(Path))
                    {
                        return string.Empty;
                    }

                    if (IsUnc)
                    {
                        fullPath = Path;
                    }
                    else
                    {
                        try
                        {
                            fullPath = System.IO.Path.GetFullPath(Path);
                        }
                        catch
                        {
                            fullPath = string.Empty;
                        }
                    }
                }

                return fullPath;
            }
            set
            {
                fullPath = value;
            }
        }

        public string[] DataSources { get; set; }

        public AuditLogFolder()
        {
        }

        /// <summary>
        /// The cached full path is not copied, so the copy resolves its own; DataSources is the
        /// same shared array.
        /// </summary>
        public AuditLogFolder(AuditLogFolder folder)
        {
            Server = folder.Server;
            Path = folder.Path;
            IsUnc = folder.IsUnc;
            DataSources = folder.DataSources;
        }

        /// <summary>
        /// Null or empty input yields null. A path starting with \\ or // is UNC, with Server set
        /// to the first non-empty segment, e.g. srv01 for \\srv01\share. Anything else is local
        /// with Server set to localhost.
        /// </summary>
        public static AuditLogFolder Parse(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            if (path.StartsWith(@"\\"))
            {
                // With a limit of 2 and empty entries removed, the leading separators drop out and
                // element 0 is the server name. A path of only separators leaves no element, and
                // indexing it throws IndexOutOfRangeException.
                var rightPart = path.Split(new char[] { '\\' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
                return new AuditLogFolder
                {
                    Server = rightPart[0],
                    Path = path,
                    IsUnc = true
                };
            }
            else if (path.StartsWith("//"))
            {
                var rightPart = path.Split(new char[] { '/' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
                return new AuditLogFolder
                {
                    Server = rightPart[0],
                    Path = path,
                    IsUnc = true
                };
            }
            else
            {
                return new AuditLogFolder
                {
                    Server = "localhost",
                    Path = path,
                    IsUnc = false
                };
            }
        }
    }
}
