/*
 * Drives the config site over HTTP through the shared SiteFixture and checks each of its jobs end
 * to end: the landing page's embedded context, repository profiles, trustees, log folders,
 * catalogs, first run and migration. Most tests work on a repository they add with
 * site.AddRepository under their own name, and they read the stored profile back with
 * site.GetProfile. site.Call is used where a JSON answer is read, and site.Send where only the
 * status code matters, as for rejected inputs. Both migration tests call site.ResetMigration
 * first, because a Skip or Start leaves no pending migration.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace ConfigSite.Tests
{
    /// <summary>
    /// The config site's jobs, asked of the running site beside the import service.
    /// </summary>
    public sealed class ConfigSiteTests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// xUnit builds one fixture for the whole class through IClassFixture, so whatever one test
        /// adds, such as repositories, can still be there when the next test runs.
        /// </summary>
        private readonly SiteFixture site;

        public ConfigSiteTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public async Task LandingPage_CarriesTheUserAndServiceContext()
        {
            var page = await site.Client.GetStringAsync("");
            // The regex captures the object literal assigned to window.LfAtContext. The greedy .*
            // runs to the last '});' on that same line, and JObject.Parse throws if nothing was
            // captured.
            var context = JObject.Parse(Regex.Match(page, @"window\.LfAtContext = (\{.*\});").Groups[1].Value);
            Assert.Equal("Anonymous", (string)context["Username"]);
            Assert.Equal("S-1-5-7", (string)context["Sid"]);
            Assert.Equal("/api", (string)context["SubPath"]);
            // Only the presence of IsDiskFull is asserted, not its value.
            Assert.NotNull(context["IsDiskFull"]);
        }

        [Fact]
        public async Task Repositories_AreAddedEditedAndRemoved()
        {
            // Repo1 must already be listed before the test adds anything.
            Assert.Contains(await site.Call(HttpMethod.Get, "api/Repository/All"), r => (string)r["repositoryName"] == "Repo1");
            // The returned id is the profileId for every later call, so the default, catalog and
            // retention updates all change this one profile.
            var id = await site.AddRepository("EditedRepo");
            await site.Call(HttpMethod.Put, $"api/Repository/Default?repoName={id}");
            await site.Call(HttpMethod.Put, $"api/Repository/catalog?profileId={id}&catalogName=renamed&ftsHost=localhost&ftsPort=5053");
            // The retention PUT answers with the whole updated profile. That is why the catalog
            // name set above and isDefault can be asserted from the same answer.
            var profile = await site.Call(HttpMethod.Put, $"api/Repository/retention?profileId={id}", new { dataRetention = 30 });
            Assert.Equal(30, (int)profile["retention"]["limitation"]);
            Assert.Equal("renamed", (string)profile["searchCatalog"]["catalogName"]);
            Assert.True((bool)profile["isDefault"]);
            // A dataRetention of 0 must be rejected with 400, while 30 was accepted. Send is used
            // so the failing status can be read.
            Assert.Equal(HttpStatusCode.BadRequest, (await site.Send(HttpMethod.Put, $"api/Repository/retention?profileId={id}", new { dataRetention = 0 })).StatusCode);
            // The data source is replaced with UseSsl set to true, and re-reading the profile
            // confirms that the change was stored.
            await site.Call(HttpMethod.Put, $"api/Repository?profileId={id}", new { RepositoryName = "EditedRepo", ServerName = "localhost", CustomerId = "123456789", UseSsl = true });
            Assert.True((bool)(await site.GetProfile(id))["dataSource"]["useSsl"]);
            // Delete answers with the remaining profiles, so the check runs against the list this
            // same call returns.
            var left = await site.Call(HttpMethod.Delete, $"api/Repository?profileId={id}");
            Assert.DoesNotContain(left, p => (string)p["dataSource"]["repositoryName"] == "EditedRepo");
        }

        [Fact]
        public async Task Repositories_AreVerifiedAndAddedByTheWizard()
        {
            // Verification sends only the name and server, without credentials, and needs isExist
            // to be true.
            var result = await site.Call(HttpMethod.Post, "api/Repository/verify", new { RepositoryName = "Repo1", ServerName = "localhost" });
            Assert.True((bool)result["isExist"]);
            var trustee = new { DisplayName = "Administrator", Domain = "LOCAL", Sid = "S-1-5-21-1000-1001", IsUser = true };
            // A repository name made of a single space must count as missing, so the wizard call
            // is rejected with 400 even though a trustee is given.
            var noName = await site.Send(HttpMethod.Post, "api/Config/AddRepositoryWizardData", new { Source = new { RepositoryName = " " }, Permissions = new { Allowed = new[] { trustee } } });
            Assert.Equal(HttpStatusCode.BadRequest, noName.StatusCode);
            await site.Call(HttpMethod.Post, "api/Config/AddRepositoryWizardData", new { Source = new { RepositoryName = "WizardRepo", ServerName = "localhost" }, Permissions = new { Allowed = new[] { trustee } }, FtsInfo = new { Host = "localhost", Port = 5053 } });
            // The wizard's profile is looked up as 'RepositoryName(ServerName)', here
            // 'WizardRepo(localhost)', the same form the migration test uses for
            // 'Legacy(localhost)'.
            var profile = await site.GetProfile("WizardRepo(localhost)");
            Assert.Equal("S-1-5-21-1000-1001", (string)profile["permissions"]["allowed"][0]["sid"]);
        }

        [Fact]
        public async Task Trustees_AreLookedUpAndGrantedOrDenied()
        {
            // Domains comes back as a plain array of strings, hence Values<string>().
            Assert.Contains("LOCAL", (await site.Call(HttpMethod.Get, "api/Trustee/Domains")).Values<string>());
            // Single throws unless the search returns exactly one entry for each of the two SIDs
            // picked out below.
            var found = await site.Call(HttpMethod.Get, "api/Trustee/Search?searchString=audit&domainString=LOCAL&searchUsers=true&searchGroups=true");
            var reader = found.Single(t => (string)t["sid"] == "S-1-5-21-1000-1002");
            var group = found.Single(t => (string)t["sid"] == "S-1-5-21-1000-2001");
            var id = await site.AddRepository("TrusteeRepo");
            // The group is allowed, then the user is denied, then the group's grant is removed by
            // SID. Afterwards denied must hold only the user, and allowed must lack the group.
            await site.Call(HttpMethod.Post, $"api/Repository/Trustee?profileId={id}", new[] { group });
            await site.Call(HttpMethod.Put, $"api/Repository/Trustee/Deny?profileId={id}", reader);
            await site.Call(HttpMethod.Delete, $"api/Repository/Trustee?profileId={id}", new[] { "S-1-5-21-1000-2001" });
            var permissions = (await site.GetProfile(id))["permissions"];
            Assert.Equal(new[] { "S-1-5-21-1000-1002" }, permissions["denied"].Select(t => (string)t["sid"]));
            Assert.DoesNotContain(permissions["allowed"], t => (string)t["sid"] == "S-1-5-21-1000-2001");
            // Allowing the denied user moves it: denied becomes empty and allowed gains that SID.
            await site.Call(HttpMethod.Put, $"api/Repository/Trustee/Allow?profileId={id}", reader);
            permissions = (await site.GetProfile(id))["permissions"];
            Assert.Empty(permissions["denied"]);
            Assert.Contains(permissions["allowed"], t => (string)t["sid"] == "S-1-5-21-1000-1002");
        }

        [Fact]
        public async Task LogFolders_AreAddedEditedBrowsedAndRemoved()
        {
            // The folders are real directories under site.Root. first and second are the only
            // children of parent, and the sub-folder listing is compared against them.
            var parent = Directory.CreateDirectory(Path.Combine(site.Root, "logs")).FullName;
            var first = Directory.CreateDirectory(Path.Combine(parent, "first")).FullName;
            var second = Directory.CreateDirectory(Path.Combine(parent, "second")).FullName;
            // An empty path is rejected with 400 before any folder is added.
            Assert.Equal(HttpStatusCode.BadRequest, (await site.Send(HttpMethod.Post, "api/Folder", new { Path = "" })).StatusCode);
            await site.Call(HttpMethod.Post, "api/Folder", new { Path = first });
            // Paths go into the query string URL-encoded. The PUT replaces first with second and
            // answers with the whole folder list, which must then hold second alone.
            var folders = await site.Call(HttpMethod.Put, $"api/Folder?oldPath={WebUtility.UrlEncode(first)}", new { Path = second });
            Assert.Equal(new[] { second }, folders.Select(f => (string)f["path"]));
            Assert.True((bool)(await site.Call(HttpMethod.Get, $"api/Folder/Details?path={WebUtility.UrlEncode(second)}"))["isAudited"]);
            var subFolders = await site.Call(HttpMethod.Get, $"api/Folder/SubFolders?path={WebUtility.UrlEncode(parent)}");
            // The listing order isn't relied on, so the names are sorted before comparing.
            Assert.Equal(new[] { "first", "second" }, subFolders.Select(f => (string)f["name"]).OrderBy(n => n));
            Assert.Single(await site.Call(HttpMethod.Get, "api/Folder/Root"));
            // Deleting the only folder must leave an empty list, both in the delete answer and in
            // Config/Folders.
            Assert.Empty(await site.Call(HttpMethod.Delete, $"api/Folder?path={WebUtility.UrlEncode(second)}"));
            Assert.Empty(await site.Call(HttpMethod.Get, "api/Config/Folders"));
        }

        [Fact]
        public async Task Catalogs_AreShownStoppedDetachedAndAttached()
        {
            // The general catalog info and status endpoints are only checked for a non-empty
            // catalogFolder and a present status.
            Assert.False(string.IsNullOrEmpty((string)(await site.Call(HttpMethod.Get, "api/Catalog/lffts-info"))["catalogFolder"]));
            Assert.NotNull((await site.Call(HttpMethod.Get, "api/Catalog/lffts-status"))["status"]);
            var id = await site.AddRepository("CatalogRepo");
            // The catalog name is read from the new repository's details and must appear among all
            // catalog statuses.
            var catalog = (string)(await site.Call(HttpMethod.Get, $"api/Catalog/details?dataSource={id}"))["catalog"];
            Assert.Contains(await site.Call(HttpMethod.Get, "api/Catalog/statuses"), c => (string)c["catalog"] == catalog);
            // No status is asserted after stop and start here.
            await site.Call(HttpMethod.Post, $"api/Catalog/stop?dataSource={id}");
            await site.Call(HttpMethod.Post, $"api/Catalog/start?dataSource={id}");
            // Detach answers with the catalogPath it left. Reattaching at that same path must give
            // back the same catalog name and clear isDetached.
            var detached = await site.Call(HttpMethod.Post, $"api/Catalog/detach?dataSource={id}");
            Assert.True((bool)(await site.GetProfile(id))["isDetached"]);
            var attached = await site.Call(HttpMethod.Post, $"api/Catalog/attach?dataSource={id}&catalogPath={WebUtility.UrlEncode((string)detached["catalogPath"])}&createIfNotExist=true");
            Assert.Equal(catalog, (string)attached["catalog"]);
            Assert.False((bool)(await site.GetProfile(id))["isDetached"]);
        }

        [Fact]
        public async Task Catalogs_AreCreatedWhenAttachedAtANewFolder()
        {
            var id = await site.AddRepository("NewCatalogRepo");
            await site.Call(HttpMethod.Post, $"api/Catalog/detach?dataSource={id}");
            var folder = Path.Combine(site.Root, "catalogs", "new");
            // The folder here is one the test never creates. With createIfNotExist=true, the
            // answer must report that path and a Running status.
            var attached = await site.Call(HttpMethod.Post, $"api/Catalog/attach?dataSource={id}&catalogPath={WebUtility.UrlEncode(folder)}&createIfNotExist=true");
            Assert.Equal(folder, (string)attached["catalogPath"]);
            Assert.Equal("Running", (string)attached["catalogStatus"]["status"]);
            Assert.False((bool)(await site.GetProfile(id))["isDetached"]);
        }

        [Fact]
        public async Task FirstRun_IsFinishedAndTheServiceAccountShown()
        {
            // Only a non-empty displayName is required for the service account.
            Assert.False(string.IsNullOrEmpty((string)(await site.Call(HttpMethod.Get, "api/Config/GetServiceAccount"))["displayName"]));
            // After FirstRun is posted with an empty CatalogFolder, the import service, reached
            // directly through site.Service, must answer the raw text 'false' to is-first-run.
            await site.Call(HttpMethod.Post, "api/Config/FirstRun", new { CatalogFolder = "" });
            Assert.Equal("false", await site.Service.GetStringAsync("config/is-first-run"));
        }

        [Fact]
        public async Task Migration_IsShownThenSkipped()
        {
            // With the migration reset, the data must show one report and the state Need.
            site.ResetMigration();
            var data = await site.Call(HttpMethod.Get, "api/Migration/Get");
            Assert.Equal(1, (int)data["totalReports"]);
            Assert.Equal("Need", (string)data["state"]);
            await site.Call(HttpMethod.Post, "api/Migration/Skip");
            // After Skip, the test expects Get to fail with a non-success status.
            Assert.False((await site.Send(HttpMethod.Get, "api/Migration/Get")).IsSuccessStatusCode);
        }

        [Fact]
        public async Task Migration_IsStartedAndTurnsTheLegacyRepositoryIntoAProfile()
        {
            site.ResetMigration();
            await site.Call(HttpMethod.Post, "api/Migration/Start");
            // Start must create the profile 'Legacy(localhost)', and Get then fails just as it
            // does after Skip.
            Assert.NotNull(await site.GetProfile("Legacy(localhost)"));
            Assert.False((await site.Send(HttpMethod.Get, "api/Migration/Get")).IsSuccessStatusCode);
        }
    }
}
