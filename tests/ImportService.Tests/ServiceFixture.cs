/*
 * Runs the import service for the test collection through the program's own Program.Build, on a
 * loopback port the OS picks, with everything it writes under a temporary root that DisposeAsync
 * deletes. Tests talk to it through Call, which asserts success and parses JSON, and GetProfile,
 * which turns the answer into a DataSourceProfile. Since rounds run in the background, WaitFor
 * polls a condition and requests an early round between tries; AddInitializedProfile builds on it.
 * WriteLog produces the log files those rounds import.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obnevio.AuditAnalytics.ImportService;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    /// <summary>
    /// One import service per test run, started as the program starts it, on a loopback port, with
    /// its configuration, engine store and registry under a temporary folder.
    /// </summary>
    public sealed class ServiceFixture : IAsyncLifetime
    {
        /// <summary>
        /// GUID-named, so separate runs do not share files.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "import-service-tests", Guid.NewGuid().ToString("N"));

        public string ConfigFolder => Path.Combine(Root, "config");

        public WebApplication App { get; private set; }

        public HttpClient Client { get; private set; }

        public Configuration Config => App.Services.GetRequiredService<Configuration>();

        public async Task InitializeAsync()
        {
            Environment.SetEnvironmentVariable("FTS_STANDIN_ROOT", Path.Combine(Root, "fts"));
            Environment.SetEnvironmentVariable("AUDITANALYTICS_REGISTRY_DIR", Path.Combine(Root, "registry"));
            // Makes relative paths, such as the config source copied next, resolve against the
            // test output folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Directory.CreateDirectory(ConfigFolder);
            // Copying without overwrite would throw if the target existed, but Root is new for
            // each run.
            File.Copy(Path.Combine("config", "ImportService.json"), Path.Combine(ConfigFolder, "ImportService.json"));
            // Port 0 lets the OS choose a free port. App.Urls gives the bound address only after
            // StartAsync, which is why the client is created afterwards.
            App = Program.Build(new[] { "--ConfigFolder", ConfigFolder, "--urls", "http://127.0.0.1:0" });
            await App.StartAsync();
            // Set on the live configuration after start, so catalogs the tests create land under
            // Root.
            Config.EffectiveFts.CatalogFolder = Path.Combine(Root, "catalogs");
            // A two-minute timeout replaces HttpClient's 100-second default.
            Client = new HttpClient { BaseAddress = new Uri(App.Urls.First()), Timeout = TimeSpan.FromMinutes(2) };
        }

        public async Task DisposeAsync()
        {
            await App.StopAsync();
            await App.DisposeAsync();
            // Deletes logs, catalogs, registry and config together, after the app has been stopped
            // and disposed.
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// Unlike Call, returns the response whatever its status, for callers such as WaitFor's
        /// round request that must not fail on an error answer.
        /// </summary>
        public async Task<HttpResponseMessage> Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
            {
                // Serialized with Newtonsoft defaults, so anonymous members keep their PascalCase
                // names, e.g. DataSource.
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            return await Client.SendAsync(request);
        }

        /// <summary>Sends a request that must succeed and returns its JSON answer, if any.</summary>
        public async Task<JToken> Call(HttpMethod method, string url, object body = null)
        {
            var response = await Send(method, url, body);
            var text = await response.Content.ReadAsStringAsync();
            // The failure message carries method, URL, status code and body, showing what the
            // service answered.
            Assert.True(response.IsSuccessStatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
            // An empty body gives null instead of a parse error. GetProfile and the status readers
            // in the tests depend on this.
            return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
        }

        public async Task<DataSourceProfile> GetProfile(string id)
        {
            var json = await Call(HttpMethod.Get, $"api/v1/profile/{id}");
            // An empty body or any non-object JSON, such as null, yields null. Objects are read
            // with the profile model's CoreReaderSettings.
            return json?.Type == JTokenType.Object ? JsonConvert.DeserializeObject<DataSourceProfile>(json.ToString(), DataSourceProfile.CoreReaderSettings) : null;
        }

        public static object Repository(string name, string server = "localhost") => new { Type = "Repo", RepositoryName = name, ServerName = server };

        /// <summary>Adds a repository profile and returns its id.</summary>
        public async Task<string> AddProfile(string name)
        {
            await Call(HttpMethod.Post, "api/v1/profile", new { DataSource = Repository(name), SchemaId = "commonSchema" });
            // The id is rebuilt from the name and the fixed server "localhost" in name(server)
            // form, not read from the response.
            return $"{name}(localhost)";
        }

        /// <summary>Asks for rounds until the condition holds.</summary>
        public async Task WaitFor(Func<Task<bool>> condition)
        {
            // At most 60 tries with 500 ms pauses, about 30 s plus the time taken by each check
            // and request, before the test fails.
            for (var i = 0; i < 60; i++)
            {
                if (await condition())
                {
                    return;
                }
                // Uses Send, not Call, so a refused round request does not end the wait early.
                await Send(HttpMethod.Post, "api/v1/import-service/schedule/start-asap");
                await Task.Delay(500);
            }
            Assert.Fail("The import service did not get there in time.");
        }

        /// <summary>
        /// Adds a profile and waits for the round that sets up its catalog, so that round saves no
        /// older copy over a change a test makes next.
        /// </summary>
        public async Task<string> AddInitializedProfile(string name)
        {
            var id = await AddProfile(name);
            await WaitFor(async () => (await GetProfile(id)).SearchCatalog.Initialized);
            return id;
        }

        public async Task<long> CountEvents(string id)
        {
            var catalog = (await GetProfile(id)).SearchCatalog;
            // Counts events straight from the catalog store rather than through the service's HTTP
            // API.
            return await new CatalogHelper(catalog.Normalize(Config), Config).GetAuditEventsCount(catalog.Catalog);
        }

        /// <summary>Writes an audit log of the plain format for a repository: header, then one JSON event per line.</summary>
        public static void WriteLog(string folder, string fileName, string repository, params long[] eventIds)
        {
            Directory.CreateDirectory(folder);
            // Each event's time is today's UTC midnight plus as many minutes as its id. For
            // example, id 3 gives 00:03, so ids and times share one order within a day.
            var lines = eventIds.Select(id => JsonConvert.SerializeObject(new { event_id = id, event_time = DateTime.UtcNow.Date.AddMinutes(id), event_type = "Read", user = "ann" }));
            // The header comes first, then one line per event. Any existing file of that name is
            // overwritten.
            File.WriteAllLines(Path.Combine(folder, fileName), new[] { $"#repository={repository};server=localhost;guid={Guid.NewGuid()}" }.Concat(lines));
        }
    }

    /// <summary>
    /// Binds the "service" collection name to ServiceFixture, so xUnit creates one fixture for all
    /// classes marked with it and disposes it after the last one.
    /// </summary>
    [CollectionDefinition("service")]
    public sealed class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
