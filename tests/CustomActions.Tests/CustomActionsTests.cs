/*
 * Calls the installer's custom actions directly with in-memory Session objects and checks their
 * effect on files in a temporary folder. UpdateHostname gets a certificate either from a .pfx path
 * and password or from the local machine store by thumbprint. It then writes a Hostname appSetting
 * into the web.config of both sites. BackupConfiguration renames the service configs to backup
 * names for some installed versions. Every test instance has its own Dir, which Dispose deletes
 * recursively.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using AuditAnalytics.CustomActions;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace CustomActions.Tests
{
    // server.pfx: serverAuth usage, DNS names reports.example.test then alt.example.test; client.pfx: clientAuth only. Password "test".
    public class CustomActionsTests : IDisposable
    {
        /// <summary>
        /// The GUID makes Dir unique per instance, and xUnit creates a new instance for every test,
        /// so tests don't share files.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ca-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The .pfx files are expected beside the test assembly.
        /// </summary>
        private static string Pfx(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        public void Dispose() => Directory.Delete(Dir, true);

        private Session SiteSession()
        {
            var session = new Session();
            session["ReportSiteDir"] = Directory.CreateDirectory(Path.Combine(Dir, "report")).FullName;
            session["ConfigSiteDir"] = Directory.CreateDirectory(Path.Combine(Dir, "config")).FullName;
            // The report site starts with Hostname 'old' and the config site starts with no
            // Hostname. After a failed action, report therefore keeps 'old' and config stays null.
            File.WriteAllText(Path.Combine(Dir, "report", "web.config"), "<configuration><appSettings><add key=\"Hostname\" value=\"old\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(Dir, "config", "web.config"), "<configuration><appSettings /></configuration>");
            return session;
        }

        /// <summary>
        /// Returns the value of the add element keyed Hostname, or null when there is none.
        /// SingleOrDefault throws if there are two.
        /// </summary>
        private string Hostname(string site) =>
            XDocument.Load(Path.Combine(Dir, site, "web.config")).Descendants("add").SingleOrDefault(e => (string)e.Attribute("key") == "Hostname")?.Attribute("value").Value;

        [Fact]
        public void UpdateHostname_WritesFirstDnsNameOfPfxIntoBothSites()
        {
            var session = SiteSession();
            session["SELECTEDCERTPATH"] = Pfx("server.pfx");
            session["SELECTEDCERTPASS"] = "test";

            // The first DNS name of server.pfx must land in both sites.
            Assert.Equal(ActionResult.Success, Certificate.UpdateHostname(session));
            Assert.Equal("reports.example.test", Hostname("report"));
            Assert.Equal("reports.example.test", Hostname("config"));
        }

        [Fact]
        public void UpdateHostname_FindsCertificateInMachineStoreByHash()
        {
            // The certificate is added to LocalMachine\My only for the call, and it is removed in
            // finally even if the action throws.
            var cert = new X509Certificate2(Pfx("server.pfx"), "test");
            var session = SiteSession();
            session["SELECTEDCERTHASH"] = cert.Thumbprint;
            using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                try
                {
                    Assert.Equal(ActionResult.Success, Certificate.UpdateHostname(session));
                }
                finally
                {
                    store.Remove(cert);
                }
            }
            Assert.Equal("reports.example.test", Hostname("config"));
        }

        /// <summary>
        /// There are three ways to lack a usable certificate: one with clientAuth only, a wrong
        /// password, and a thumbprint given through SELECTEDCERTHASH.
        /// </summary>
        [Theory]
        [InlineData("SELECTEDCERTPATH", "client.pfx", "test")]
        [InlineData("SELECTEDCERTPATH", "server.pfx", "wrong")]
        [InlineData("SELECTEDCERTHASH", "0000000000000000000000000000000000000000", "")]
        public void UpdateHostname_FailsWithoutUsableCertificate(string property, string value, string password)
        {
            var session = SiteSession();
            // Only a path value is resolved to a file beside the assembly; a hash is passed as
            // given.
            session[property] = property == "SELECTEDCERTPATH" ? Pfx(value) : value;
            session["SELECTEDCERTPASS"] = password;

            Assert.Equal(ActionResult.Failure, Certificate.UpdateHostname(session));
            // On failure nothing is written: report keeps 'old' and config still has no Hostname.
            Assert.Equal("old", Hostname("report"));
            Assert.Null(Hostname("config"));
        }

        private Session DataSession(string installedVersion)
        {
            var session = new Session();
            session["INSTALLEDVERSION"] = installedVersion;
            // Dir serves as the data directory, and CreateDirectory makes it if no site session
            // has run first.
            session["AuditTrailDataDirectory"] = Directory.CreateDirectory(Dir).FullName;
            File.WriteAllText(Path.Combine(Dir, "ImportService.json"), "import");
            File.WriteAllText(Path.Combine(Dir, "ReportService.json"), "report");
            // An existing ImportService.bak.json is present, so the backup has to move it aside
            // rather than lose it.
            File.WriteAllText(Path.Combine(Dir, "ImportService.bak.json"), "older");
            return session;
        }

        [Fact]
        public void BackupConfiguration_MovesConfigsOf10xToBackupNames()
        {
            // '10.2.1' is a 10.x version, for which both configs must move to .bak names.
            Assert.Equal(ActionResult.Success, Migration.BackupConfiguration(DataSession("10.2.1")));

            Assert.Equal("import", File.ReadAllText(Path.Combine(Dir, "ImportService.bak.json")));
            Assert.Equal("report", File.ReadAllText(Path.Combine(Dir, "ReportService.bak.json")));
            // Exactly one file matching ImportService.bak.2*.json must hold the older backup's
            // content.
            Assert.Equal("older", File.ReadAllText(Directory.GetFiles(Dir, "ImportService.bak.2*.json").Single()));
            Assert.False(File.Exists(Path.Combine(Dir, "ImportService.json")));
            Assert.False(File.Exists(Path.Combine(Dir, "ReportService.json")));
        }

        [Fact]
        public void BackupConfiguration_LeavesConfigsOfOtherVersions()
        {
            // For '11.0' nothing is moved: the import config stays where it is and no report
            // backup appears.
            Assert.Equal(ActionResult.Success, Migration.BackupConfiguration(DataSession("11.0")));

            Assert.True(File.Exists(Path.Combine(Dir, "ImportService.json")));
            Assert.False(File.Exists(Path.Combine(Dir, "ReportService.bak.json")));
        }
    }
}
