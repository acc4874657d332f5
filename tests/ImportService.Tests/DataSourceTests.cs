/*
 * Checks the import service's datasource endpoints through the shared ServiceFixture: credential
 * validation against the known repository, reindexing a profile, and pausing and resuming a data
 * source. The reindex, pause and resume routes carry a fixed '123456789' segment before the
 * profile id.
 */
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    [Collection("service")]
    public class DataSourceTests
    {
        private const string DataSource = "api/v1/import-service/datasource/";
        private readonly ServiceFixture fx;

        public DataSourceTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// checkCredential=true is set, and the answers below are read for isExist, isAccessable
        /// and isValid.
        /// </summary>
        private Task<JToken> Validate(string repository, string password)
        {
            // Repo1 on localhost, user admin, password admin, is the repository config/repositories.json makes known.
            return fx.Call(HttpMethod.Post, DataSource + "validate?checkCredential=true",
                new { Type = "Repo", RepositoryName = repository, ServerName = "localhost", UserName = "admin", Password = password });
        }

        [Fact]
        public async Task ValidationAnswersAsTheRepositoryServerDoes()
        {
            var valid = await Validate("Repo1", "admin");
            var wrongPassword = await Validate("Repo1", "wrong");
            var unknown = await Validate("Unknown", "admin");

            // The correct password gives isAccessable. A wrong password still finds the repository
            // but cannot access it. An unknown name doesn't exist, yet the request is still
            // isValid.
            Assert.True(valid["isAccessable"].Value<bool>());
            Assert.True(wrongPassword["isExist"].Value<bool>());
            Assert.False(wrongPassword["isAccessable"].Value<bool>());
            Assert.False(unknown["isExist"].Value<bool>());
            Assert.True(unknown["isValid"].Value<bool>());
        }

        [Fact]
        public async Task ReindexClearsTheCatalogAndTheImportStatus()
        {
            var id = await fx.AddInitializedProfile("Reindexed");
            // One event is pushed through the test logimport route, giving reindex something to
            // clear.
            await fx.Call(HttpMethod.Post, $"api/v1/test/import-service/logimport/{id}", new[] { new { event_id = 1, event_time = "2026-01-01T10:00:00Z" } });
            Assert.Equal(1, await fx.CountEvents(id));

            await fx.Call(HttpMethod.Post, DataSource + $"123456789/{id}/reindex");

            Assert.Equal(0, await fx.CountEvents(id));
            // After reindex, the profile's status route must come back null.
            Assert.Null(await fx.Call(HttpMethod.Get, $"api/v1/profile/{id}/status"));
        }

        [Fact]
        public async Task PausedDataSourceIsReportedUntilResumed()
        {
            var id = await fx.AddInitializedProfile("Paused");

            await fx.Call(HttpMethod.Post, DataSource + $"123456789/{id}/pause");
            // The ispaused route takes only the profile id, without the leading segment used by
            // pause and resume.
            Assert.True((await fx.Call(HttpMethod.Get, DataSource + $"{id}/ispaused"))["isPause"].Value<bool>());

            await fx.Call(HttpMethod.Post, DataSource + $"123456789/{id}/resume");
            Assert.False((await fx.Call(HttpMethod.Get, DataSource + $"{id}/ispaused"))["isPause"].Value<bool>());
        }
    }
}
