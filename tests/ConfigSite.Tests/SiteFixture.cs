/*
 * Builds a throwaway test environment under Root. It seeds a config folder, a legacy installation
 * and a registry file, starts the import service with dotnet, copies the site and points its
 * web.config at that service, then starts the site under mono. Both run on free loopback ports and
 * are polled until they answer. Tests talk to the site through Send and Call, or straight to the
 * service through Service. Dispose kills both processes before deleting Root.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ConfigSite.Tests
{
    /// <summary>
    /// The import service and the config site in the stand-in web host, started as the README starts
    /// them, on loopback ports, with their state under a temporary folder. The service's registry
    /// holds a 10.4 installation with one repository and one saved report, to be migrated.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        /// <summary>
        /// Used as a property name of registry.json both when seeding and in ResetMigration, so the
        /// two stay on the same entry.
        /// </summary>
        private const string MigrationKey = @"LocalMachine\SOFTWARE\Obnevio\Audit Trail";

        private readonly List<Process> processes = new List<Process>();

        /// <summary>
        /// A new GUID per fixture keeps runs from sharing a folder.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "config-site-tests", Guid.NewGuid().ToString("N"));

        public HttpClient Client { get; }

        public HttpClient Service { get; }

        public SiteFixture()
        {
            var repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder to the one that holds AuditAnalytics.slnx, the
            // repository root.
            while (!File.Exists(Path.Combine(repo, "AuditAnalytics.slnx")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            // The parent of the output folder names the build configuration: bin/Debug/net10.0
            // gives "Debug". This ensures the service and web host from the same build are used.
            var buildConfiguration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            var serviceDir = Path.Combine(repo, "Obnevio.AuditAnalytics.ImportService", "bin", buildConfiguration, "net10.0");

            var config = Directory.CreateDirectory(Path.Combine(Root, "config")).FullName;
            // The service gets its own copy of its config in Root, passed to it with
            // --ConfigFolder below.
            File.Copy(Path.Combine(repo, "Obnevio.AuditAnalytics.ImportService", "config", "ImportService.json"), Path.Combine(config, "ImportService.json"));
            // These files sit under Root/legacy, the folder given as OldInstallPath in the
            // registry below.
            var reports = Directory.CreateDirectory(Path.Combine(Root, "legacy", "WebAuditReporter", "App_Data", "report_templates", "public")).FullName;
            File.WriteAllText(Path.Combine(reports, "Old report.xml"), "<WebAuditReport><Version>2</Version></WebAuditReport>");
            File.WriteAllText(Path.Combine(Root, "legacy", "Config.xml"), @"<AuditDBServiceConfiguration>
  <RepositoryList><Repository Name=""Legacy"" Server=""localhost""><Credentials UserName=""admin"" Password=""admin"" /></Repository></RepositoryList>
  <UserPermissions /><AuditDataLocations />
</AuditDBServiceConfiguration>");
            Directory.CreateDirectory(Path.Combine(Root, "registry"));
            // The registry file maps the key to its values. Migrated is "Need", so migration
            // starts out pending.
            File.WriteAllText(Path.Combine(Root, "registry", "registry.json"), JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                [MigrationKey] = new { OldVersion = "10.4", Migrated = "Need", OldInstallPath = Path.Combine(Root, "legacy"), ProfileBackedUp = "NoOldProfiles" },
            }));
            var servicePort = FreePort();
            // DOTNET_HOST_PATH, when set, names the dotnet host running the tests; otherwise
            // "dotnet" is taken from PATH. Paths are quoted in the arguments so that spaces in
            // them survive.
            Start(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", $"\"{Path.Combine(serviceDir, "Obnevio.AuditAnalytics.ImportService.dll")}\" --ConfigFolder \"{config}\" --urls http://127.0.0.1:{servicePort}", serviceDir,
                ("FTS_STANDIN_ROOT", Path.Combine(Root, "fts")), ("AUDITANALYTICS_REGISTRY_DIR", Path.Combine(Root, "registry")));

            var site = Path.Combine(Root, "site");
            Copy(Path.Combine(repo, "Obnevio.AuditAnalytics.WebAuditConfig", "src"), site);
            var webConfig = Path.Combine(site, "web.config");
            // Rewrites only the value of the ImportServiceEndpoint setting. Group 1 keeps the key
            // and opening quote, and the value up to the next quote becomes the service's address.
            File.WriteAllText(webConfig, Regex.Replace(File.ReadAllText(webConfig), "(key=\"ImportServiceEndpoint\" value=\")[^\"]*", $"${{1}}http://127.0.0.1:{servicePort}/"));
            var sitePort = FreePort();
            Start("mono", $"\"{Path.Combine(repo, "stubs", "WebHost", "bin", buildConfiguration, "net48", "WebHost.exe")}\" \"{site}\" {sitePort}", repo,
                ("OBNEVIO_REPOSITORIES", Path.Combine(repo, "Obnevio.AuditAnalytics.ImportService", "config", "repositories.json")));

            Service = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{servicePort}/api/v1/import-service/"), Timeout = TimeSpan.FromMinutes(2) };
            Client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{sitePort}/"), Timeout = TimeSpan.FromMinutes(2) };
            // The service is awaited first; both polls give up after two minutes.
            WaitFor(Service, "config/is-first-run");
            WaitFor(Client, "Resources/Index");
        }

        public void Dispose()
        {
            foreach (var process in processes)
            {
                // WaitForExit after Kill makes sure the process has ended, and released its files,
                // before Root is deleted.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
            Directory.Delete(Root, true);
        }

        /// <summary>Puts the service's migration back to "Need", as an upgrade leaves it.</summary>
        public void ResetMigration()
        {
            var file = Path.Combine(Root, "registry", "registry.json");
            var registry = JObject.Parse(File.ReadAllText(file));
            // Only Migrated changes; the other seeded values stay.
            registry[MigrationKey]["Migrated"] = "Need";
            File.WriteAllText(file, registry.ToString());
        }

        public async Task<HttpResponseMessage> Send(HttpMethod method, string url, object body = null)
        {
            // Browsers send a length with every PUT and POST, so an empty body is sent as "".
            var request = new HttpRequestMessage(method, url)
            {
                Content = body == null && method == HttpMethod.Get ? null : new StringContent(body == null ? string.Empty : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"),
            };
            return await Client.SendAsync(request);
        }

        /// <summary>Sends a request to the site that must succeed and returns its JSON answer, if any.</summary>
        public async Task<JToken> Call(HttpMethod method, string url, object body = null)
        {
            var response = await Send(method, url, body);
            var text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
            // An empty answer gives null instead of a parse error.
            return string.IsNullOrEmpty(text) ? null : JToken.Parse(text);
        }

        /// <summary>Adds a repository profile through the site and returns its id.</summary>
        public async Task<string> AddRepository(string name)
        {
            await Call(HttpMethod.Post, "api/Repository", new { RepositoryName = name, ServerName = "localhost" });
            // Builds the id as the name plus "(localhost)", the same form GetProfile compares
            // against.
            return $"{name}(localhost)";
        }

        public async Task<JObject> GetProfile(string id)
        {
            var profiles = await Call(HttpMethod.Get, "api/Config/Repositories");
            // Returns null when no profile's repository name matches.
            return (JObject)profiles.FirstOrDefault(p => (string)p["dataSource"]["repositoryName"] + "(localhost)" == id);
        }

        private void Start(string file, string arguments, string workingDirectory, params (string name, string value)[] environment)
        {
            // UseShellExecute must be false for both the redirection and the environment variables
            // to apply.
            var info = new ProcessStartInfo(file, arguments) { WorkingDirectory = workingDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var (name, value) in environment)
            {
                info.EnvironmentVariables[name] = value;
            }
            var process = Process.Start(info);
            // The empty handlers and the Begin...ReadLine calls keep reading both pipes, so a
            // child that writes a lot does not block on a full pipe.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            processes.Add(process);
        }

        private static void WaitFor(HttpClient client, string url)
        {
            var deadline = DateTime.UtcNow.AddMinutes(2);
            while (true)
            {
                // While the server is not listening yet, the request throws HttpRequestException.
                // That exception is swallowed until the deadline and rethrown after it.
                try
                {
                    // A non-success status also retries, until the Assert below fails past the
                    // deadline.
                    if (client.GetAsync(url).GetAwaiter().GetResult().IsSuccessStatusCode)
                    {
                        return;
                    }
                }
                catch (HttpRequestException) when (DateTime.UtcNow < deadline)
                {
                }
                Assert.True(DateTime.UtcNow < deadline, $"{client.BaseAddress}{url} did not start");
                Thread.Sleep(500);
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, which is read back and then
            // released for the child process to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            // Every subfolder is made first, then the top folder itself, which GetDirectories does
            // not return, and then each file is copied to the same relative place.
            foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(dir.Replace(from, to));
            }
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                File.Copy(file, file.Replace(from, to));
            }
        }
    }
}
