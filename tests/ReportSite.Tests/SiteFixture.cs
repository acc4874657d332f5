/*
 * Builds the whole report-site setup once and shares it with every test in the "report site"
 * collection. The order of the steps matters: the backend process starts first and is polled until
 * it answers, then the engine listener and its thread start, and then the site folder is copied
 * and its web.config and NLog.config rewritten before the web host serves it. Tests use Client,
 * read EngineRequest once the site has called the engine, and can inspect SiteLog and
 * ExportFolder. Dispose shuts everything down and then tries to delete Root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ReportSite.Tests
{
    /// <summary>
    /// The report site started as its README starts it, in the stand-in web host, from a copy of its
    /// site folder whose web.config points at the report service (run by Backend over three indexed
    /// events) and at an analytics engine that keeps what the site sends it, and whose log goes to
    /// site.log, all on free loopback ports.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        /// <summary>
        /// The profile id that tests pass to the site as the data source.
        /// </summary>
        public const string DataSource = "Repo1(localhost)";

        private readonly Process backend;
        private readonly HttpListener engine;
        private readonly WebHost.Listener site;

        /// <summary>
        /// A fresh folder for each fixture instance; the backend, export, site copy and logs all
        /// live under it.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "site-tests-" + Guid.NewGuid().ToString("N"));

        public string ExportFolder => Path.Combine(Root, "export");

        public HttpClient Client { get; }

        public string SiteLog => Path.Combine(Root, "site.log");

        /// <summary>The X-DataSource header and the body of the last request the site sent the analytics engine.</summary>
        public (string DataSource, JObject Body) EngineRequest { get; private set; }

        public SiteFixture()
        {
            var repo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(repo.FullName, "AuditAnalytics.slnx"))) repo = repo.Parent;
            // All three ports are picked before anything starts, so each URL can be written into
            // the config in advance.
            int servicePort = FreePort(), enginePort = FreePort(), sitePort = FreePort();

            // Takes the most recently written backend build found anywhere under Backend/bin,
            // whatever configuration that build used.
            var runner = Directory.GetFiles(Path.Combine(repo.FullName, "tests", "ReportSite.Tests", "Backend", "bin"), "ReportSite.Backend.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            Directory.CreateDirectory(Root);
            // The backend gets the service folder under Root and the port it should listen on.
            backend = Process.Start(new ProcessStartInfo("dotnet", $"\"{runner}\" \"{Path.Combine(Root, "service")}\" {servicePort}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Output and error events arrive on different threads, so the writer is synchronized;
            // AutoFlush keeps service.log readable while the process runs.
            var log = TextWriter.Synchronized(new StreamWriter(Path.Combine(Root, "service.log")) { AutoFlush = true });
            backend.OutputDataReceived += (s, e) => log.WriteLine(e.Data);
            backend.ErrorDataReceived += (s, e) => log.WriteLine(e.Data);
            backend.BeginOutputReadLine();
            backend.BeginErrorReadLine();
            // The site must not start until the report service answers.
            WaitFor(new Uri($"http://127.0.0.1:{servicePort}/api/v1/profile/list"));

            engine = new HttpListener();
            engine.Prefixes.Add($"http://127.0.0.1:{enginePort}/");
            engine.Start();
            new Thread(() =>
            {
                while (engine.IsListening)
                {
                    try
                    {
                        // Blocks until the site calls; only the last request is kept, since each
                        // call overwrites EngineRequest.
                        var context = engine.GetContext();
                        using (var reader = new StreamReader(context.Request.InputStream))
                            EngineRequest = (context.Request.Headers["X-DataSource"], JObject.Parse(reader.ReadToEnd()));
                        context.Response.ContentType = "image/svg+xml";
                        // Every call gets back an empty SVG image, whatever the request contained.
                        context.Response.Close(Encoding.UTF8.GetBytes("<svg xmlns=\"http://www.w3.org/2000/svg\"/>"), false);
                    }
                    catch (Exception) when (!engine.IsListening)
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();

            var folder = Path.Combine(Root, "site");
            // The site runs from a copy, so the config edits below never touch the repository's
            // files.
            Copy(Path.Combine(repo.FullName, "WebAuditReport", "site"), folder);
            var config = XDocument.Load(Path.Combine(folder, "web.config"));
            // First throws if no add element has the given key, so a key renamed in web.config
            // fails setup at once.
            void Set(string key, string value) => config.Descendants("add").First(a => (string)a.Attribute("key") == key).SetAttributeValue("value", value);
            Set("ReportServiceEndpoint", $"http://127.0.0.1:{servicePort}/");
            Set("AnalyticsEngineUri", $"http://127.0.0.1:{enginePort}/");
            Set("ExportFolder", ExportFolder);
            config.Save(Path.Combine(folder, "web.config"));
            var nlog = Path.Combine(folder, "NLog.config");
            // Swaps the console log target for a file target that writes to SiteLog.
            File.WriteAllText(nlog, File.ReadAllText(nlog).Replace("xsi:type=\"Console\"", $"xsi:type=\"File\" fileName=\"{SiteLog}\""));
            site = WebHost.Program.Serve(folder, sitePort);

            // Redirects are left for the tests to see rather than followed.
            Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri($"http://127.0.0.1:{sitePort}/"), Timeout = TimeSpan.FromMinutes(2) };
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitFor(Uri uri)
        {
            using (var client = new HttpClient())
            {
                // Tries 120 times at 500 ms, about a minute; a non-success status is retried the
                // same way a refused connection is.
                for (var i = 0; i < 120; i++)
                {
                    try
                    {
                        if (client.GetAsync(uri).GetAwaiter().GetResult().IsSuccessStatusCode) return;
                    }
                    catch (HttpRequestException)
                    {
                        // Not listening yet.
                    }
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException(uri.ToString());
        }

        private static void Copy(string from, string to)
        {
            // Recreates the directory tree first so every file copy below has a target folder; the
            // root is created on its own in case it has no subfolders.
            foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }

        /// <summary>
        /// Shuts down in reverse order of startup: client, site, engine (which ends its thread),
        /// then the backend, allowing up to ten seconds for it to exit.
        /// </summary>
        public void Dispose()
        {
            Client.Dispose();
            site.Stop();
            engine.Close();
            backend.Kill();
            backend.WaitForExit(10000);
            // Files still held open can block the delete, so an IOException here is ignored.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Test classes in this collection share one SiteFixture, and xUnit does not run them in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition(Name)]
    public sealed class SiteCollection : ICollectionFixture<SiteFixture>
    {
        public const string Name = "report site";
    }
}
