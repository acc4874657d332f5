using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System;
using System.IO;

namespace ReportSite.Backend
{
    /// <summary>
    /// Arguments: a new folder and a port. Has the import service index the events into a catalog of
    /// the FTS stand-in under the folder (with Repo1(localhost)'s profile and predefined reports),
    /// adds the profile of the not yet initialized Repo2(localhost), and runs
    /// the report service on 127.0.0.1:port as its README runs it, with the shipped ReportService.json.
    /// </summary>
    public static class Program
    {
        public static readonly (int Id, string Type, string User, string Entry, int Days)[] Events =
        {
            (1, "AUDITEVT_LOGON", "alice", "/docs/a", 3),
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

            ReportService.Tests.CatalogSeed.ImportEvents(root, config, Events, DateTime.UtcNow);
            using (var profiles = new LocalProfileManager(new LocalProfileConfig { ProfileFile = Path.Combine(config, "profiles.json") }))
            {
                // A source whose catalog the import service has not initialized yet.
                profiles.SaveProfile(new DataSourceProfile
                {
                    DataSource = new RepositorySource("123456789", "Repo2") { ServerName = "localhost" },
                    SearchCatalog = new CatalogDetails { CatalogName = "Repo2" },
                }).GetAwaiter().GetResult();
            }
            Obnevio.AuditAnalytics.ReportService.Program.Main(new[] { "--ConfigFolder", config, "--urls", "http://127.0.0.1:" + args[1] });
        }
    }
}
