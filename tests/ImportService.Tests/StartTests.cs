/*
 * Checks parts of the shared import service that need no log folders: both health check routes,
 * schema lookup by id, blocking and unblocking a customer in the persisted configuration, and the
 * test route that imports posted events straight into a profile's catalog.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    [Collection("service")]
    public class StartTests
    {
        private readonly ServiceFixture fx;

        public StartTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public async Task HealthCheckAnswersOnBothRoutes()
        {
            // The general versioned route and the service-specific one must give the same body:
            // status 0 and output "Ok".
            foreach (var url in new[] { "api/v1/healthcheck", "api/v1/import-service/healthcheck" })
            {
                var health = await fx.Call(HttpMethod.Get, url);
                Assert.Equal(0, health["status"].Value<int>());
                Assert.Equal("Ok", health["output"].Value<string>());
            }
        }

        [Fact]
        public async Task SchemaIsLookedUpById()
        {
            var schema = await fx.Call(HttpMethod.Get, "api/v1/test/import-service/schema?id=unified");
            Assert.Equal("unified", schema["id"].Value<string>());
            Assert.Equal("eventTime", schema["keyNames"]["timestamp"].Value<string>());
        }

        [Fact]
        public async Task CustomerBlockIsWrittenBackToTheConfiguration()
        {
            // The customer id is also searched for as text in the saved JSON file. Unblocking must
            // therefore remove every occurrence of "4711" for DoesNotContain to pass.
            const string url = "api/v1/import-service/customer/4711";
            await fx.Call(HttpMethod.Post, url + "/block");
            Assert.True((await fx.Call(HttpMethod.Get, url + "/isblocked"))["isBlocked"].Value<bool>());
            // Blocking is persisted in the ImportService.json copy in the fixture's config folder.
            Assert.Contains("4711", File.ReadAllText(Path.Combine(fx.ConfigFolder, "ImportService.json")));

            await fx.Call(HttpMethod.Post, url + "/unblock");
            Assert.False((await fx.Call(HttpMethod.Get, url + "/isblocked"))["isBlocked"].Value<bool>());
            Assert.DoesNotContain("4711", File.ReadAllText(Path.Combine(fx.ConfigFolder, "ImportService.json")));
        }

        [Fact]
        public async Task LogImportIndexesTheEventsIntoTheCatalog()
        {
            // The catalog is initialized first. The events are then posted as a JSON array to the
            // test import route and counted directly from the catalog.
            var id = await fx.AddInitializedProfile("Seeded");
            var events = new[]
            {
                new { event_id = 1, event_time = "2026-01-01T10:00:00Z", event_type = "Login", user = "bob" },
                new { event_id = 2, event_time = "2026-01-01T10:01:00Z", event_type = "Logout", user = "bob" },
            };

            await fx.Call(HttpMethod.Post, $"api/v1/test/import-service/logimport/{id}", events);

            Assert.Equal(2, await fx.CountEvents(id));
        }
    }
}
