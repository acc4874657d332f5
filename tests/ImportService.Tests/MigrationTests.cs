/*
 * Builds a legacy installation on disk and in HKLM and drives the import service's migration
 * endpoints through ServiceFixture. InstallLegacy writes a Config.xml with one repository, one
 * allowed trustee and one log folder, plus one public saved report. It also records the old
 * version, install path and a Migrated state under Key. Migrating must turn the repository into
 * the profile 'Legacy(localhost)' and the report into an entry in reports_metadata.json. After
 * migrating, and likewise after skipping, need must be false.
 */
using Newtonsoft.Json.Linq;
using Obnevio.AuditAnalytics.Utility.Helper;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace ImportService.Tests
{
    [Collection("service")]
    public class MigrationTests
    {
        private const string Migration = "api/v1/import-service/migration/";
        /// <summary>
        /// InstallLegacy writes its three values under this HKLM path.
        /// </summary>
        private const string Key = "SOFTWARE\\Obnevio\\Audit Trail";
        private readonly ServiceFixture fx;

        public MigrationTests(ServiceFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>A 10.4 installation: one repository with a permission and a log folder, and one shared saved report.</summary>
        private void InstallLegacy(string state)
        {
            var folder = Path.Combine(fx.Root, "legacy");
            var reports = Directory.CreateDirectory(Path.Combine(folder, "WebAuditReporter", "App_Data", "report_templates", "public")).FullName;
            // The log folder path is interpolated into the XML, and each doubled quote in the
            // verbatim string yields one quote in the file.
            File.WriteAllText(Path.Combine(folder, "Config.xml"), $@"<AuditDBServiceConfiguration>
  <RepositoryList>
    <Repository Name=""Legacy"" Server=""localhost"" UseSSL=""false"" Default=""true"">
      <Credentials UserName=""admin"" Password=""admin"" />
      <SearchableData><DateRange Id=""1""><StartDate Type=""Relative"" Value=""-45d"" /><EndDate Type=""Relative"" Value=""Now"" /></DateRange></SearchableData>
    </Repository>
  </RepositoryList>
  <UserPermissions>
    <Repository Name=""Legacy"" Server=""localhost""><Allow><Trustee DisplayName=""ann"" IsUser=""true"" TrusteeSid=""S-1-5-21-42"" /></Allow></Repository>
  </UserPermissions>
  <AuditDataLocations><Drive Path=""{Path.Combine(folder, "logs")}"" /></AuditDataLocations>
</AuditDBServiceConfiguration>");
            File.WriteAllText(Path.Combine(reports, "Old report.xml"), "<WebAuditReport><Version>2</Version></WebAuditReport>");
            RegistryHelper.SetValueToHKLM(Key, "OldVersion", "10.4");
            RegistryHelper.SetValueToHKLM(Key, "OldInstallPath", folder);
            // The state is written as Migrated; both an empty string and 'Need' must leave need
            // true, as the two tests check.
            RegistryHelper.SetValueToHKLM(Key, "Migrated", state);
        }

        [Fact]
        public async Task LegacyInstallationBecomesProfilesAndSavedReports()
        {
            InstallLegacy(string.Empty);
            Assert.True((await fx.Call(HttpMethod.Get, Migration + "need")).Value<bool>());
            var migratable = await fx.Call(HttpMethod.Get, Migration + "migrateable");
            Assert.Equal("Legacy", migratable["repositories"].Single().Value<string>());

            var migrated = await fx.Call(HttpMethod.Post, Migration + "migrate");

            Assert.Equal("Legacy", migrated.Single().Value<string>());
            var profile = await fx.GetProfile("Legacy(localhost)");
            // With a relative start of '-45d', the limitation must be 2 × 2592000 = 5184000, the
            // same figure RetentionOptionsAreSaved posts.
            Assert.Equal(2 * 2592000, profile.Retention.Limitation);
            Assert.Equal("S-1-5-21-42", profile.Permissions.Allowed.Single().Sid);
            // The report is looked for by its file name without extension, in the metadata file
            // under fx.ConfigFolder.
            var metadata = File.ReadAllText(Path.Combine(fx.ConfigFolder, "report_templates", "reports_metadata.json"));
            Assert.Contains("Old report", metadata);
            Assert.False((await fx.Call(HttpMethod.Get, Migration + "need")).Value<bool>());
        }

        [Fact]
        public async Task SkippedMigrationIsNoLongerNeeded()
        {
            InstallLegacy("Need");
            Assert.True((await fx.Call(HttpMethod.Get, Migration + "need")).Value<bool>());

            // Skip alone must turn need off.
            await fx.Call(HttpMethod.Post, Migration + "skip");

            Assert.False((await fx.Call(HttpMethod.Get, Migration + "need")).Value<bool>());
        }
    }
}
