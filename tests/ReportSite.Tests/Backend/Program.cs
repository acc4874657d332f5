using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.FTSClient;
using Obnevio.SearchUtility.Pooling;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ReportSite.Backend
{
    /// <summary>
    /// Arguments: a new folder and a port. Indexes the events into a catalog of the FTS stand-in
    /// under the folder, as the import service would, adds the profiles of Repo1(localhost) and of the not yet initialized Repo2(localhost), and runs
    /// the report service on 127.0.0.1:port as its README runs it, with the shipped ReportService.json.
    /// </summary>
    public static class Program
    {
        public static readonly (int Id, string Type, string User, string Entry, int Days)[] Events =
        {
            (1, "Login", "alice", "/docs/a", 3),
            (2, "AUDITEVT_DELETE_ENTRY", "bob", "/docs/b", 2),
            (3, "AUDITEVT_DELETE_ENTRY", "carol", "/img/c", 1),
        };

        public static void Main(string[] args)
        {
            var root = Path.GetFullPath(args[0]);
            var config = Directory.CreateDirectory(Path.Combine(root, "config")).FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "config", "ReportService.json"), Path.Combine(config, "ReportService.json"), true);
            Environment.SetEnvironmentVariable("FTS_STANDIN_ROOT", Path.Combine(root, "fts"));
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);

            var catalogId = ReportService.Tests.CatalogSeed.IndexEvents(root, Events, DateTime.UtcNow);
            using (var profiles = new LocalProfileManager(new LocalProfileConfig { ProfileFile = Path.Combine(config, "profiles.json") }))
            {
                profiles.SaveProfile(new DataSourceProfile
                {
                    DataSource = new RepositorySource("123456789", "Repo1") { ServerName = "localhost" },
                    SearchCatalog = new CatalogDetails { Catalog = catalogId, CatalogName = "Repo1", Initialized = true },
                    Retention = new RetentionOptions(),
                    IsDefault = true,
                }).GetAwaiter().GetResult();
                // A source whose catalog the import service has not initialized yet.
                profiles.SaveProfile(new DataSourceProfile
                {
                    DataSource = new RepositorySource("123456789", "Repo2") { ServerName = "localhost" },
                    SearchCatalog = new CatalogDetails { CatalogName = "Repo2" },
                }).GetAwaiter().GetResult();
            }
            // The import service adds the predefined reports of a new profile.
            new ReportTemplateManager(Path.Combine(config, "report_templates")).InitDefaultReports("Repo1(localhost)", "commonSchema").GetAwaiter().GetResult();
            Obnevio.AuditAnalytics.ReportService.Program.Main(new[] { "--ConfigFolder", config, "--urls", "http://127.0.0.1:" + args[1] });
        }
    }
}
