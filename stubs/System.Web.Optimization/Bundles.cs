// Stand-in for System.Web.Optimization: bundles are lists of site files, rendered as one plain tag per existing file (no minifying, no joining).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        private readonly List<string> paths = new List<string>();
        private readonly string tagFormat;

        protected Bundle(string virtualPath, string tagFormat)
        {
            Path = virtualPath;
            this.tagFormat = tagFormat;
        }

        public string Path { get; }

        /// <summary>Adds site paths; a "*" in a file name matches the files of that folder.</summary>
        public Bundle Include(params string[] virtualPaths)
        {
            paths.AddRange(virtualPaths);
            return this;
        }

        internal string Render()
        {
            var tags = new StringBuilder();
            foreach (var path in paths)
            {
                var folder = VirtualPathUtility.GetDirectory(path);
                var physical = HostingEnvironment.MapPath(folder);
                if (physical == null || !Directory.Exists(physical))
                {
                    continue;
                }
                foreach (var file in Directory.GetFiles(physical, VirtualPathUtility.GetFileName(path)).OrderBy(f => f))
                {
                    var url = VirtualPathUtility.ToAbsolute(folder + IO.Path.GetFileName(file));
                    tags.AppendLine(string.Format(tagFormat, HttpUtility.HtmlAttributeEncode(url)));
                }
            }
            return tags.ToString();
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath, "<script src=\"{0}\"></script>") { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath, "<link href=\"{0}\" rel=\"stylesheet\"/>") { }
    }

    public class BundleCollection
    {
        private readonly Dictionary<string, Bundle> bundles = new Dictionary<string, Bundle>();

        public void Add(Bundle bundle) => bundles[bundle.Path] = bundle;

        /// <summary>
        /// A path that names no bundle renders nothing in this stub, unlike
        /// System.Web.Optimization, which renders a tag for that path as a plain URL.
        /// </summary>
        internal IHtmlString Render(string[] virtualPaths) =>
            new HtmlString(string.Concat(virtualPaths.Select(p => bundles.TryGetValue(p, out var b) ? b.Render() : string.Empty)));
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths) => BundleTable.Bundles.Render(paths);
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths) => BundleTable.Bundles.Render(paths);
    }
}
