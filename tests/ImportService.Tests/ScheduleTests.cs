/*
 * Checks scheduled rounds end to end. Tests write log files into a fresh folder registered with
 * the service, then poll the profile status until its last event id ("LEI") reaches the highest
 * event id written. The running service is shared with the other "service" classes, so the stop
 * test restores the schedule in a finally block and ends with a restart.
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
    public class ScheduleTests
    {
        private readonly ServiceFixture fx;

        public ScheduleTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        private async Task<long> LastEventId(string id)
        {
            var status = await fx.Call(HttpMethod.Get, $"api/v1/profile/{id}/status");
            // A missing status or LEI member counts as 0, the value a profile with nothing
            // imported reads as.
            return status?["LEI"]?.Value<long>() ?? 0;
        }

        private async Task<string> AddLogFolder()
        {
            // A new GUID-named folder per call keeps this test's log files apart from those
            // written by other tests.
            var folder = Path.Combine(fx.Root, "logs", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            await fx.Call(HttpMethod.Post, "api/v1/import-service/config/log-folders", new[] { new { Path = folder } });
            return folder;
        }

        [Fact]
        public async Task ScheduledRoundsImportTheLogFoldersIntoTheCatalog()
        {
            var folder = await AddLogFolder();
            // File names follow <repository>-<yyyyMMdd>-<number>.log using the current UTC day.
            // The header inside each file names the repository its events belong to.
            var day = DateTime.UtcNow.ToString("yyyyMMdd");
            ServiceFixture.WriteLog(folder, $"Rounds-{day}-3600.log", "Rounds", 1);
            ServiceFixture.WriteLog(folder, $"Rounds-{day}-7200.log", "Rounds", 2);
            // The profile is added after both files exist, so its rounds can find both.
            var id = await fx.AddProfile("Rounds");
            await fx.WaitFor(async () => await LastEventId(id) == 2);
            var progress = (await fx.Call(HttpMethod.Get, $"api/v1/import-service/config/profile/{id}/catalog"))["catalogStatus"]["progress"];
            // Compares the catalog's status code, total file count and indexed file count as one
            // tuple, each expected to be 2.
            Assert.Equal((2, 2, 2), (progress["status"].Value<int>(), progress["totalFilesCount"].Value<int>(), progress["indexedFilesCount"].Value<int>()));

            // A third file holding events 3 and 4 must be picked up by a later round. That raises
            // LEI to 4 and leaves 4 events across 3 files.
            ServiceFixture.WriteLog(folder, $"Rounds-{day}-10800.log", "Rounds", 3, 4);
            await fx.WaitFor(async () => await LastEventId(id) == 4);

            var status = await fx.Call(HttpMethod.Get, $"api/v1/profile/{id}/status");
            Assert.Equal(3, status["files"].Count());
            Assert.Equal(4, await fx.CountEvents(id));
        }

        [Fact]
        public async Task StoppedScheduleImportsNothingUntilStarted()
        {
            const string schedule = "api/v1/import-service/schedule/";
            var folder = await AddLogFolder();
            var id = await fx.AddInitializedProfile("Paced");
            await fx.Call(HttpMethod.Post, schedule + "stop");
            try
            {
                ServiceFixture.WriteLog(folder, $"Paced-{DateTime.UtcNow:yyyyMMdd}-3600.log", "Paced", 5);
                await fx.Call(HttpMethod.Post, schedule + "start-asap");
                // A fixed delay, not WaitFor, because WaitFor itself requests rounds. With the
                // schedule stopped, 3 s after start-asap LEI must still be 0.
                await Task.Delay(3000);
                Assert.Equal(0, await LastEventId(id));
            }
            finally
            {
                // Runs even if the assertion fails, so the shared service is not left stopped for
                // later tests.
                await fx.Call(HttpMethod.Post, schedule + "start");
            }
            await fx.WaitFor(async () => await LastEventId(id) == 5);
            await fx.Call(HttpMethod.Post, schedule + "restart");
        }
    }
}
