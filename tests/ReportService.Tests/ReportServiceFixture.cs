using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.Hosting;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportService.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ReportService.Tests
{
    /// <summary>
    /// One report service per test run (its schema manager starts once per process), started as the
    /// README starts it: from its output folder, with the shipped ReportService.json in a config
    /// folder whose profiles.json and FTS stand-in catalog the import service wrote.
    /// </summary>
    public sealed class ReportServiceFixture : IDisposable
    {
        /// <summary>
        /// Default data source of Params, in the name(server) form of profile ids.
        /// </summary>
        public const string DataSource = "Repo1(localhost)";
        public const string CustomerId = "123456789";

        /// <summary>
        /// Read once when the class is first used, so seeding and the tests date events from the
        /// same instant.
        /// </summary>
        public static readonly DateTime Now = DateTime.UtcNow;

        /// <summary>id, type, user, entry, days back; one has neither user nor entry, the last one is older than the profile's retention.</summary>
        public static readonly (int Id, string Type, string User, string Entry, int Days)[] Events =
        {
            (1, "AUDITEVT_LOGON", "alice", "/docs/a", 6),
            (2, "AUDITEVT_DELETE_ENTRY", "bob", "/docs/b", 5),
            (3, "AUDITEVT_LOGON", "carol", "/docs/report", 4),
            (4, "AUDITEVT_CREATE_DOCUMENT", "alice", "/img/x", 3),
            (10, "AUDITEVT_DELETE_ENTRY", "dave", "/docs/report2", 2),
            (5, "AUDITEVT_LOGON", null, null, 1),
            (6, "AUDITEVT_DELETE_ENTRY", "frank", "/docs/report-old", 500),
        };

        /// <summary>
        /// GUID-named, so each fixture gets its own folder.
        /// </summary>
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "rs-tests-" + Guid.NewGuid().ToString("N"));

        public IHost Host { get; }

        public Uri Endpoint { get; }

        public ReportServiceFixture()
        {
            // CreateDirectory returns the folder's info, so config holds its full path.
            var config = Directory.CreateDirectory(Path.Combine(Root, "config")).FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "config", "ReportService.json"), Path.Combine(config, "ReportService.json"));
            Environment.SetEnvironmentVariable("FTS_STANDIN_ROOT", Path.Combine(Root, "fts"));
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            // Seeding finishes before the host is built, so the service starts with the profile
            // and catalog already present.
            CatalogSeed.ImportEvents(Root, config, Events, Now);

            Host = Program.CreateHostBuilder(new[] { "--ConfigFolder", config, "--urls", "http://127.0.0.1:0" }).Build();
            Host.Start();
            // With port 0, the real address is only known from the server's addresses feature
            // after Start. The first address is used.
            var address = ((IServer)Host.Services.GetService(typeof(IServer))).Features.Get<IServerAddressesFeature>().Addresses.First();
            Endpoint = new Uri(address);
        }

        public static RemotableOverallReportParams Params(string[] conditions = null, object[] values = null, string[] events = null,
            string sort = "event_id", string dir = "ASC", string sort2 = null, string dir2 = null, string dataSource = DataSource)
        {
            // Values become param0, param1 and so on by position. For example, values {"bob", 3}
            // give param0 = "bob" and param1 = 3.
            var parameters = (values ?? Array.Empty<object>()).Select((v, i) => (v, i)).ToDictionary(p => "param" + p.i, p => p.v);
            // Every request selects event_id, user and entry. A null events list is passed through
            // as null, and each call gets a new GUID string.
            return new RemotableOverallReportParams(CustomerId, (conditions ?? Array.Empty<string>()).ToList(), parameters, null, null,
                new RemotableWholeEventSelection(events?.ToList(), new List<string> { "event_id", "user", "entry" }),
                sort, dir, sort2, dir2, dataSource, Guid.NewGuid().ToString(), false);
        }

        /// <summary>
        /// A new client is built on each read, without dependency injection, pointed at the bound
        /// endpoint with a one-minute timeout.
        /// </summary>
        public IReportService ReportClient => Obnevio.AuditAnalytics.ReportService.RemoteClient.CreateNoDiInstance(Endpoint, "api/v1/report-service/", TimeSpan.FromMinutes(1));

        public void Dispose()
        {
            // Stops the host synchronously, since Dispose cannot be awaited.
            Host.StopAsync().GetAwaiter().GetResult();
            Host.Dispose();
            // IO errors while deleting are swallowed, so a file still in use does not fail the
            // run.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition(Name)]
    public sealed class ReportServiceCollection : ICollectionFixture<ReportServiceFixture>
    {
        /// <summary>
        /// Kept as a constant so test classes can join with
        /// [Collection(ReportServiceCollection.Name)].
        /// </summary>
        public const string Name = "report service";
    }
}
