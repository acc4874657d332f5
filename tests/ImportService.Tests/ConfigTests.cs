/*
 * Exercises the import service's config endpoints through the shared ServiceFixture: full-text
 * search settings and the catalog folder, a profile's catalog lifecycle, retention options, log
 * folders, the folder browser and the first-run flag. Several checks read ImportService.json
 * through SavedConfiguration to show that a change reached the saved file. Tests that change
 * fx.Config.EffectiveFts.CatalogFolder put the previous value back in finally, because every class
 * in the 'service' collection shares the fixture and with it that setting.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    [Collection("service")]
    public class ConfigTests
    {
        /// <summary>
        /// The prefix ends in a slash so that each route can simply be appended.
        /// </summary>
        private const string Config = "api/v1/import-service/config/";
        private readonly ServiceFixture fx;

        public ConfigTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Reads the file again on every access. Checks against it only look for a substring.
        /// </summary>
        private string SavedConfiguration => File.ReadAllText(Path.Combine(fx.ConfigFolder, "ImportService.json"));

        [Fact]
        public async Task FtsSettingsAreShownAndTheCatalogFolderIsChanged()
        {
            // The current catalog folder is kept so that finally can restore it.
            var before = fx.Config.EffectiveFts.CatalogFolder;
            var folder = Path.Combine(fx.Root, "catalogs");
            try
            {
                // With withStatus=true, the answer must carry a Running status and the port from
                // the fixture's configuration.
                var fts = await fx.Call(HttpMethod.Get, Config + "lffts?withStatus=true");
                Assert.Equal("Running", fts["status"].Value<string>());
                Assert.Equal(fx.Config.EffectiveFts.SearchServer.Port, fts["port"].Value<int>());

                // The folder is set by POST and read back. It is then changed again through the
                // default-catalog-folder PUT to folder + '2', which must appear in the saved file.
                await fx.Call(HttpMethod.Post, Config + "lffts", new { CatalogFolder = folder });
                Assert.Equal(folder, (await fx.Call(HttpMethod.Get, Config + "lffts"))["catalogFolder"].Value<string>());
                await fx.Call(HttpMethod.Put, Config + "lffts/default-catalog-folder?catalogFolder=" + Uri.EscapeDataString(folder + "2"));
                Assert.Contains(folder + "2", SavedConfiguration);
            }
            finally
            {
                fx.Config.EffectiveFts.CatalogFolder = before;
            }
        }

        [Fact]
        public async Task CatalogOfAProfileIsListedStoppedStartedDetachedAndAttached()
        {
            // The catalog route uses the returned id, and the catalog list must hold a name
            // containing the profile name 'Handled'.
            var id = await fx.AddInitializedProfile("Handled");
            var catalog = Config + $"profile/{id}/catalog";
            Assert.Contains(await fx.Call(HttpMethod.Get, Config + "catalogs"), c => c["catalogName"].Value<string>().Contains("Handled"));

            // Stop and start are each confirmed by reading the catalog status right after.
            await fx.Call(HttpMethod.Post, catalog + "/stop");
            Assert.Equal("Stopped", (await fx.Call(HttpMethod.Get, catalog))["catalogStatus"]["status"].Value<string>());
            await fx.Call(HttpMethod.Post, catalog + "/start");
            Assert.Equal("Running", (await fx.Call(HttpMethod.Get, catalog))["catalogStatus"]["status"].Value<string>());

            // Detach answers with the catalog path. The directory is created before attaching, and
            // this attach call passes no createIfNotExist.
            var path = (await fx.Call(HttpMethod.Post, catalog + "/detach"))["catalogPath"].Value<string>();
            Assert.True((await fx.GetProfile(id)).IsDetached);
            Directory.CreateDirectory(path);
            await fx.Call(HttpMethod.Post, catalog + $"/attach?catalogPath={Uri.EscapeDataString(path)}");
            Assert.False((await fx.GetProfile(id)).IsDetached);
            Assert.Equal("Running", (await fx.Call(HttpMethod.Get, catalog))["catalogStatus"]["status"].Value<string>());
        }

        [Fact]
        public async Task RetentionOptionsAreSaved()
        {
            // The limitation must come back from GET and also appear in the saved file.
            await fx.Call(HttpMethod.Post, Config + "retention-options", new { Limitation = 5184000, DeletionDelay = 86400 });

            Assert.Equal(5184000, (await fx.Call(HttpMethod.Get, Config + "retention-options"))["limitation"].Value<int>());
            Assert.Contains("5184000", SavedConfiguration);
        }

        [Fact]
        public async Task LogFoldersAreAddedDescribedEditedAndDeleted()
        {
            // Only first is created on disk; second is used only as the new path of the edited
            // entry.
            var folder = Path.Combine(fx.Root, "folders", "first");
            var renamed = Path.Combine(fx.Root, "folders", "second");
            Directory.CreateDirectory(folder);

            // log-folders takes an array even for a single folder.
            await fx.Call(HttpMethod.Post, Config + "log-folders", new[] { new { Path = folder } });
            Assert.Contains(await fx.Call(HttpMethod.Get, Config + "log-folders"), f => f["path"].Value<string>() == folder);
            // Details is a POST with the path in the body, and the new folder must report
            // isAudited.
            Assert.True((await fx.Call(HttpMethod.Post, Config + "log-folders/details", new { Path = folder }))["isAudited"].Value<bool>());

            // The old path goes in the query string, escaped, and the new path goes in the body.
            await fx.Call(HttpMethod.Put, Config + "log-folders?path=" + Uri.EscapeDataString(folder), new { Path = renamed });
            Assert.Contains(renamed, SavedConfiguration);
            await fx.Call(HttpMethod.Delete, Config + "log-folders?path=" + Uri.EscapeDataString(renamed));
            Assert.DoesNotContain(await fx.Call(HttpMethod.Get, Config + "log-folders"), f => f["path"].Value<string>() == renamed);
        }

        [Fact]
        public async Task FolderBrowserListsDrivesAndSubFolders()
        {
            // Making browsed/child gives browsed exactly one sub-folder, which the Single call
            // below depends on.
            Directory.CreateDirectory(Path.Combine(fx.Root, "browsed", "child"));

            // The root answer must be a single node named after the machine, with at least one
            // child.
            var root = (await fx.Call(HttpMethod.Get, Config + "root")).Single();
            var children = await fx.Call(HttpMethod.Get, Config + "sub-folders?path=" + Uri.EscapeDataString(Path.Combine(fx.Root, "browsed")));

            Assert.Equal(Environment.MachineName, root["name"].Value<string>());
            Assert.NotEmpty(root["children"]);
            Assert.Equal("child", children.Single()["name"].Value<string>());
        }

        [Fact]
        public async Task FirstRunIsOverOnceFinished()
        {
            // The first run is the one with the default catalog folder that nobody has finished yet.
            var before = fx.Config.EffectiveFts.CatalogFolder;
            // With CatalogFolder set to null, is-first-run must be true. Posting first-run must
            // then end the first run while the folder is still null.
            fx.Config.EffectiveFts.CatalogFolder = null;
            try
            {
                Assert.True((await fx.Call(HttpMethod.Get, Config + "is-first-run")).Value<bool>());

                await fx.Call(HttpMethod.Post, Config + "first-run");

                Assert.False((await fx.Call(HttpMethod.Get, Config + "is-first-run")).Value<bool>());
            }
            finally
            {
                // The folder is restored even when an assertion fails, so later tests see the
                // original value.
                fx.Config.EffectiveFts.CatalogFolder = before;
            }
        }
    }
}
