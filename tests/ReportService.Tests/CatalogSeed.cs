/*
 * Starts the built import service as a child process on a free loopback port, gives it a copied
 * settings file that points the catalog folder under root, and drives it over HTTP. The steps run
 * in order: wait until the service answers, create the profile, keep triggering the schedule until
 * the profile's search catalog reports initialized, then post the events to the test log-import
 * route. Each event's time is now minus its Days, so with Days = 3 the event is dated three days
 * before now. The finally block kills the service whether seeding worked or not.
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
using System.Threading;

namespace ReportService.Tests
{
    /// <summary>Shared with the report-site tests' backend, which compiles this file too.</summary>
    public static class CatalogSeed
    {
        /// <summary>
        /// Runs the import service as the README starts it, with the config folder and the FTS
        /// stand-in's store under root, adds the Repo1(localhost) profile of the shipped commonSchema,
        /// indexes the events through its log import and stops it again.
        /// </summary>
        public static void ImportEvents(string root, string config, IEnumerable<(int Id, string Type, string User, string Entry, int Days)> events, DateTime now)
        {
            var bin = new DirectoryInfo(AppContext.BaseDirectory);
            var repo = bin;
            while (!File.Exists(Path.Combine(repo.FullName, "AuditAnalytics.slnx"))) repo = repo.Parent;
            // bin.Parent.Name is the configuration folder above the test output, e.g. Debug for
            // bin/Debug/net10.0, so the service is taken from a build of the same configuration.
            var serviceDir = Path.Combine(repo.FullName, "Obnevio.AuditAnalytics.ImportService", "bin", bin.Parent.Name, "net10.0");
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(repo.FullName, "Obnevio.AuditAnalytics.ImportService", "config", "ImportService.json")));
            settings["Fts"]["CatalogFolder"] = Path.Combine(root, "catalogs");
            // Only Fts:CatalogFolder differs from the shipped settings; the edited copy goes into
            // the config folder that the service is given below.
            File.WriteAllText(Path.Combine(config, "ImportService.json"), settings.ToString());

            // Binding to port 0 lets the OS pick a free port, which is read back and then released
            // for the service to claim.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(serviceDir, "Obnevio.AuditAnalytics.ImportService.dll")}\" --ConfigFolder \"{config}\" --urls http://127.0.0.1:{port}")
            {
                WorkingDirectory = serviceDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Both variables keep the child's stores inside root, away from the test machine's own
            // state.
            info.Environment["FTS_STANDIN_ROOT"] = Path.Combine(root, "fts");
            info.Environment["AUDITANALYTICS_REGISTRY_DIR"] = Path.Combine(root, "registry");
            using var service = Process.Start(info);
            // The handlers discard every line, but the asynchronous reads still empty the
            // redirected pipes so the child never stalls on a full buffer.
            service.OutputDataReceived += (s, e) => { };
            service.ErrorDataReceived += (s, e) => { };
            service.BeginOutputReadLine();
            service.BeginErrorReadLine();
            try
            {
                using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}/api/v1/"), Timeout = TimeSpan.FromMinutes(2) };
                // Returns the response body; a non-success status throws InvalidOperationException
                // with the method, URL, status code and body.
                string Send(HttpMethod method, string url, object body = null)
                {
                    var request = new HttpRequestMessage(method, url) { Content = body == null ? null : new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json") };
                    var response = http.SendAsync(request).GetAwaiter().GetResult();
                    var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) throw new InvalidOperationException($"{method} {url}: {(int)response.StatusCode} {text}");
                    return text;
                }
                // Connection failures and non-success answers both count as not ready yet; any
                // other exception propagates.
                bool Ready(Func<bool> condition)
                {
                    try { return condition(); }
                    catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException) { return false; }
                }
                void WaitFor(Func<bool> condition)
                {
                    // Polls every 500 ms for at most 240 tries, about two minutes, and gives up
                    // early if the service process has exited.
                    for (var i = 0; !Ready(condition); i++)
                    {
                        if (i == 240 || service.HasExited) throw new TimeoutException("The import service did not get there in time.");
                        Thread.Sleep(500);
                    }
                }

                // The profile list answering successfully is the sign that the service is up.
                WaitFor(() => Send(HttpMethod.Get, "profile/list") != null);
                Send(HttpMethod.Post, "profile", new { DataSource = new { Type = "Repo", RepositoryName = "Repo1", ServerName = "localhost", CustomerId = "123456789" }, SchemaId = "commonSchema" });
                WaitFor(() =>
                {
                    // Asks for an immediate schedule run on every poll until the catalog exists; a
                    // missing searchCatalog or initialized property reads as not initialized.
                    Send(HttpMethod.Post, "import-service/schedule/start-asap");
                    return (bool?)JObject.Parse(Send(HttpMethod.Get, "profile/Repo1(localhost)"))["searchCatalog"]?["initialized"] == true;
                });
                Send(HttpMethod.Post, "test/import-service/logimport/Repo1(localhost)", events.Select(e => new Dictionary<string, object>
                {
                    ["event_id"] = e.Id,
                    ["event_time"] = now.AddDays(-e.Days).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                    ["event_type"] = e.Type,
                    ["user"] = e.User,
                    ["entry"] = e.Entry,
                }));
            }
            finally
            {
                // Waiting for exit after the kill makes sure the process has stopped before the
                // caller continues.
                service.Kill();
                service.WaitForExit();
            }
        }
    }
}
