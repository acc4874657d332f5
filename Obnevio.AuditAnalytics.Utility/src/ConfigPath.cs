/*
 * Parses a slash-separated configuration path into a chain of nodes under an empty-named root and
 * rebuilds path strings from it; the root never appears in output, and GetParentPath copies every
 * node but the last into a new chain.
 */
using System.Text;

namespace Obnevio.AuditAnalytics.Utility
{
    class ConfigPath
    {
        public const char Seperator = '/';

        private ConfigPathNode Root = new ConfigPathNode(string.Empty);

        public ConfigPath(string pathStr)
        {
            // Trailing separators are dropped, so "a/b/" and "a/b" build the same chain, and "" or
            // "///" leave the root childless.
            pathStr = pathStr.TrimEnd(Seperator);
            if (string.IsNullOrEmpty(pathStr))
            {
                return;
            }
            var currentNode = Root;
            foreach (var name in pathStr.Split(Seperator))
            {
                currentNode = currentNode.AddChild(name);
            }
        }

        private ConfigPath()
        {

        }

        public string GetPathName()
        {
            return Root.Child?.GetFullPathName() ?? string.Empty;
        }

        /// <summary>
        /// Returns null only for an empty path; "a" gives an empty path and "a/b/c" gives "a/b".
        /// </summary>
        public ConfigPath GetParentPath()
        {
            if (Root.Child == null)
            {
                return null;
            }
            var path = new ConfigPath();
            var pathNode = path.Root;
            for (var node = Root.Child; node.Child != null; node = node.Child)
            {
                pathNode = pathNode.AddChild(node.Name);
            }
            return path;
        }
    }

    class ConfigPathNode
    {
        public string Name { get; }
        public ConfigPathNode(string name)
        {
            this.Name = name;
        }
        /// <summary>
        /// Replaces any existing child and returns the new one, so the nodes form a single line.
        /// </summary>
        public ConfigPathNode AddChild(string name)
        {
            return this.Child = new ConfigPathNode(name)
            {
                Parent = this,
            };
        }

        public ConfigPathNode Parent { get; private set; }
        public ConfigPathNode Child { get; private set; }

        public string GetFullPathName()
        {
            var builder = new StringBuilder(Name);
            for (var node = Child; node != null; node = node.Child)
            {
                builder.Append('/').Append(node.Name);
            }

            return builder.ToString();
        }
    }
}
