/*
 * Checks the profile endpoints of the import service that the "service" collection shares, so each
 * test here uses its own repository name to keep its profile and catalog apart from the others.
 * Tests add profiles through the fixture, change them over HTTP, read them back with GetProfile,
 * and inspect the search catalog directly through CatalogHelper. Every test that updates a profile
 * with PUT first waits for its catalog to be initialized, so the service's own round cannot save
 * an older copy over the change.
 */
using Newtonsoft.Json.Linq;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    /// <summary>
    /// Joins the "service" collection, so xUnit gives every class marked with it the same
    /// ServiceFixture and does not run them in parallel with each other.
    /// </summary>
    [Collection("service")]
    public class ProfileTests
    {
        private readonly ServiceFixture fx;

        public ProfileTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Asks the catalog store directly, not the HTTP API. The catalog details are normalized
        /// against the running service's configuration, whose catalog folder the fixture moved
        /// under its temporary root.
        /// </summary>
        private async Task<bool> CatalogExists(CatalogDetails catalog)
        {
            return await new CatalogHelper(catalog.Normalize(fx.Config), fx.Config).IsCatalogExist(catalog.Catalog, CancellationToken.None);
        }

        [Fact]
        public async Task AddedProfileIsListedWithItsNewCatalog()
        {
            // AddProfile returns the id "Added(localhost)".
            var id = await fx.AddProfile("Added");

            var listed = await fx.Call(HttpMethod.Get, "api/v1/profile/list");
            // The list holds every profile of the shared service, so the test looks for one
            // matching repository name instead of counting entries.
            Assert.Contains(listed, p => p["dataSource"]["repositoryName"].Value<string>() == "Added");
            var profile = await fx.GetProfile(id);
            Assert.Equal("commonSchema", profile.SchemaId);
            // The catalog is expected to exist as soon as the POST returns, with no round waited
            // for.
            Assert.True(await CatalogExists(profile.SearchCatalog));
        }

        [Fact]
        public async Task SavedProfileIsStored()
        {
            // Posts to the id route with a StartFrom and no SchemaId, yet the checks below expect
            // "commonSchema" to be stored.
            await fx.Call(HttpMethod.Post, "api/v1/profile/Saved(localhost)", new { DataSource = ServiceFixture.Repository("Saved"), StartFrom = "2026-01-01T00:00:00Z" });

            var profile = await fx.GetProfile("Saved(localhost)");
            Assert.Equal("2026-01-01T00:00:00Z", profile.StartFrom);
            Assert.Equal("commonSchema", profile.SchemaId);
        }

        [Fact]
        public async Task UpdatedServerGivesTheProfileItsNewId()
        {
            // Once set up, so that no round saves the profile under its old id afterwards.
            var id = await fx.AddInitializedProfile("Moved");

            // The PUT body is a bare repository on another server. Because the id is built as
            // name(server), the profile moves from Moved(localhost) to Moved(otherhost).
            await fx.Call(HttpMethod.Put, $"api/v1/profile/{id}", ServiceFixture.Repository("Moved", "otherhost"));

            Assert.NotNull(await fx.GetProfile("Moved(otherhost)"));
            // GetProfile yields null when the answer is not a JSON object, which is how the old
            // id's absence shows.
            Assert.Null(await fx.GetProfile(id));
        }

        [Fact]
        public async Task DefaultProfileCanBeChosen()
        {
            var id = await fx.AddInitializedProfile("Chosen");

            await fx.Call(HttpMethod.Put, $"api/v1/profile/{id}/default?isDefault=true");

            // The default route answers with the id as plain text, hence GetStringAsync rather
            // than Call, which would try to parse it as JSON.
            Assert.Equal(id, await fx.Client.GetStringAsync("api/v1/profile/default"));
        }

        [Fact]
        public async Task TrusteesAreSet()
        {
            var id = await fx.AddInitializedProfile("Trusted");

            // Denied is sent as an empty array rather than left out.
            await fx.Call(HttpMethod.Put, $"api/v1/profile/{id}/trustee", new { Allowed = new[] { new { DisplayName = "ann", Sid = "S-1-5-21-9", IsUser = true } }, Denied = new object[0] });

            Assert.Equal("S-1-5-21-9", (await fx.GetProfile(id)).Permissions.Allowed.Single().Sid);
        }

        [Fact]
        public async Task DataRetentionReachesTheCatalog()
        {
            var id = await fx.AddInitializedProfile("Retained");

            // The limitation sent is 2 × 2592000 = 5184000. The same product is asserted on the
            // profile and then polled on the catalog.
            await fx.Call(HttpMethod.Put, $"api/v1/profile/{id}/data-retention", new { limitation = 2 * 2592000 });

            // An indexed catalog is indexed again, and takes the retention when it is set up anew.
            Assert.Equal(2 * 2592000, (await fx.GetProfile(id)).Retention.Limitation);
            await fx.WaitFor(async () =>
            {
                // The profile is read again on each try, so every check uses the catalog details
                // current at that moment.
                var catalog = (await fx.GetProfile(id)).SearchCatalog;
                var retention = await new CatalogHelper(catalog.Normalize(fx.Config), fx.Config).GetDataRentention(catalog.Catalog);
                return retention.Limitation == 2 * 2592000;
            });
        }

        [Fact]
        public async Task StatusAndSchemaOfAProfileAreServed()
        {
            var id = await fx.AddInitializedProfile("Described");

            var status = await fx.Call(HttpMethod.Get, $"api/v1/profile/{id}/status");
            var schema = await fx.Call(HttpMethod.Get, $"api/v1/profile/{id}/schema");

            // Status is only checked for an "IP" member. The schema must be "commonSchema", the
            // one AddProfile sets.
            Assert.NotNull(status["IP"]);
            Assert.Equal("commonSchema", schema["id"].Value<string>());
        }

        [Fact]
        public async Task DeletedProfileTakesItsCatalogAlong()
        {
            var id = await fx.AddProfile("Deleted");
            // The catalog details are read before the delete, because afterwards GetProfile gives
            // null and nothing would name the catalog to look for.
            var catalog = (await fx.GetProfile(id)).SearchCatalog;

            await fx.Call(HttpMethod.Delete, $"api/v1/profile/{id}");

            Assert.Null(await fx.GetProfile(id));
            Assert.False(await CatalogExists(catalog));
        }
    }
}
