/*
 * Tests the layered configuration manager against two JSON files in a fresh folder: global.json
 * loaded at the root path "" and site.json at "site/app". Keys take the form path:section:key.
 * Reads fall back from a path to its parents, and writes go to the file that already holds the
 * key, or else to the file of the given path.
 */
using System;
using System.IO;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using Obnevio.AuditAnalytics.Utility;
using Xunit;

namespace Utility.Tests
{
    public class ConfigStoreTests : IDisposable
    {
        /// <summary>
        /// Created per instance, and xUnit builds one instance per test, so each test has its own
        /// folder, which Dispose deletes.
        /// </summary>
        private readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cfg-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        private string Root => Path.Combine(Dir, "global.json");

        private string Site => Path.Combine(Dir, "site.json");

        public ConfigStoreTests()
        {
            File.WriteAllText(Root, "{\"appSettings\":{\"timeout\":\"30\"}}");
            File.WriteAllText(Site, "{\"appSettings\":{\"name\":\"a\"}}");
        }

        public void Dispose() => Directory.Delete(Dir, true);

        private string Saved(string file, string key) => (string)JObject.Parse(File.ReadAllText(file))["appSettings"][key];

        [Fact]
        public void SetAndGet_FallBackToParentPaths()
        {
            using var manager = ConfigurationManager.CreateInstanceForTest();
            manager.Load("", Root);
            manager.Load("site/app", Site);

            // site/app has no timeout of its own, so "30" comes from the root file.
            Assert.Equal("30", manager.Get<string>("site/app:appSettings:timeout"));
            manager.Set("site/app:appSettings:timeout", "60");
            manager.Set("site/app:appSettings:extra", "x");

            Assert.Equal("60", Saved(Root, "timeout"));
            Assert.Equal("x", Saved(Site, "extra"));
            // site/app/page has no file of its own, so the key is found at its parent site/app.
            Assert.Equal("x", manager.Get<string>("site/app/page:appSettings:extra"));
            // The root does not see keys written to its children, so extra is not found at the
            // root path.
            Assert.False(manager.TryGet<string>(":appSettings:extra", out _));
        }

        [Fact]
        public void WritableConfigLocksItsFile_ReadOnlyConfigRefusesSet()
        {
            using var writer = ConfigurationManager.CreateInstanceForTest();
            writer.Load("", Root);
            using var other = ConfigurationManager.CreateInstanceForTest();

            // A second writable load of a file already held by writer is refused. A read-only load
            // succeeds, but Set on it throws.
            Assert.Throws<FaultException<AuditResource>>(() => other.Load("", Root));
            other.Load("", Root, readOnly: true);
            Assert.Throws<InvalidOperationException>(() => other.Set(":appSettings:timeout", "1"));
        }
    }
}
