/*
 * Exercises the local profile manager against files in a private temp folder, and the remote
 * client against an in-memory HTTP handler. xUnit builds a new class instance for each test, so
 * every test gets its own folder from the field initializer and loses it in Dispose. The static
 * constructor sets AUDITANALYTICS_REGISTRY_DIR to a fresh temp path once, before the first test,
 * and that setting holds for the whole process. Several tests dispose one manager and open a
 * second over the same Config, so what they assert is what reached disk rather than what sat in
 * memory.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Migrations;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Xunit;

namespace ProfileManager.Tests
{
    public class ProfileManagerTests : IDisposable
    {
        /// <summary>
        /// Runs once per test instance, so each test starts with an empty folder of its own.
        /// </summary>
        private readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pm-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Runs once for the type, before any instance exists, so the registry location is already
        /// fixed when the backup test's manager starts.
        /// </summary>
        static ProfileManagerTests()
        {
            Environment.SetEnvironmentVariable("AUDITANALYTICS_REGISTRY_DIR", Path.Combine(Path.GetTempPath(), "pm-registry-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// The recursive delete also removes the Status folder and any backup files a test
        /// produced.
        /// </summary>
        public void Dispose() => Directory.Delete(Dir, true);

        /// <summary>
        /// Builds a fresh object on every read, so a change made to one copy never reaches the next
        /// read; that is why the watcher test keeps a local copy.
        /// </summary>
        private LocalProfileConfig Config => new LocalProfileConfig { ProfileFile = Path.Combine(Dir, "profiles.json"), StatusFolder = Path.Combine(Dir, "Status") };

        /// <summary>
        /// Tests look these profiles up as name plus server in parentheses, e.g. Repo("A") is found
        /// as "A(SRV)".
        /// </summary>
        private static DataSourceProfile Repo(string name) => new DataSourceProfile(new RepositorySource("123456789", name) { ServerName = "SRV" });

        [Fact]
        public async Task Profiles_AddReadUpdateDefaultRetentionDelete()
        {
            // The block disposes this manager before the reload below, so the reload can only see
            // state that was written out.
            using (var manager = new LocalProfileManager(Config))
            {
                await manager.AddProfile(Repo("A"));
                await manager.AddProfile(Repo("B"));
                var b = await manager.GetProfile("B(SRV)");
                b.ImporterStatus = new ImporterStatus { LastEventId = 42 };
                // Saving with updateImportStatus is what the reload's LastEventId check of 42
                // depends on.
                await manager.SaveProfile(b, updateImportStatus: true);
                await manager.UpdateProfile("B(SRV)", new RepositorySource("123456789", "B") { ServerName = "SRV", UserName = "admin" });
                await manager.UpdateDefault("B(SRV)", true);
                await manager.UpdateDataRetention("B(SRV)", new RetentionOptions { Limitation = 86400 });
            }

            // A second manager over the same paths, reading back everything the first one wrote.
            using var reloaded = new LocalProfileManager(Config);
            var profile = await reloaded.GetProfile("B(SRV)", requestImportStatus: true);
            Assert.Equal("admin", ((RepositorySource)profile.DataSource).UserName);
            Assert.Equal(86400, profile.Retention.Limitation);
            Assert.Equal(42, profile.ImporterStatus.LastEventId);
            Assert.Equal("B(SRV)", await reloaded.GetDefault());

            await reloaded.DeleteProfile("B(SRV)");
            Assert.Null(await reloaded.GetProfile("B(SRV)"));
            // With B deleted, the default is expected to fall back to A, the only profile left.
            Assert.Equal("A(SRV)", await reloaded.GetDefault());
            // The status file of a profile is expected to be named after its Id inside
            // StatusFolder.
            Assert.False(File.Exists(Path.Combine(Config.StatusFolder, "B(SRV).json")));
        }

        [Fact]
        public async Task Profiles_AMalformedFileRenamedIntoPlaceKeepsTheLoadedOnes()
        {
            var config = Config;
            // The watcher is what makes the manager react to the file being replaced below.
            config.FileSystemWatcher = true;
            using var manager = new LocalProfileManager(config);
            await manager.AddProfile(Repo("A"));
            // Writing a side file and moving it over the original replaces the profile file in a
            // single step, the way an editor saves.
            File.WriteAllText(config.ProfileFile + ".edit", "[{ broken");
            File.Move(config.ProfileFile + ".edit", config.ProfileFile, true);
            // Gives the watcher time to notice the change and try to parse the broken JSON.
            await Task.Delay(1000);

            // The profile loaded before the bad replacement must still be served.
            Assert.Equal("A(SRV)", (await manager.GetProfile("A(SRV)")).Id);
        }

        [Fact]
        public async Task RepositoryPassword_IsStoredEncryptedAndReadBack()
        {
            var profile = Repo("A");
            ((RepositorySource)profile.DataSource).Password = "s3cret!";
            using (var manager = new LocalProfileManager(Config))
            {
                await manager.AddProfile(profile);
            }

            // The raw JSON must not hold the password in plain text, yet the reload below must
            // return it unchanged.
            Assert.DoesNotContain("s3cret!", File.ReadAllText(Config.ProfileFile));
            using var reloaded = new LocalProfileManager(Config);
            Assert.Equal("s3cret!", ((RepositorySource)(await reloaded.GetProfile("A(SRV)")).DataSource).Password);
        }

        [Fact]
        public async Task SchemaManager_LoadsSchemaAndMergesAppSpec()
        {
            var schemaFile = Path.Combine(Dir, "commonSchema.json");
            File.WriteAllText(schemaFile, @"{""id"":""commonSchema"",""properties"":[{""id"":""event_id"",""type"":""string""},{""id"":""event_time"",""type"":""datetime""},
                {""id"":""event_type"",""type"":""string""},{""id"":""eventSource"",""type"":""string""}],""eventTypes"":[{""eventName"":""Login"",""eventNameDisplayName"":""Log in""}]}");
            var appSpec = Directory.CreateDirectory(Path.Combine(Dir, "App-spec")).FullName;
            // The app spec repeats event_id, which the base schema already defines, and adds a new
            // field, an event type and an event source.
            File.WriteAllText(Path.Combine(appSpec, "app.json"), @"{""id"":""commonSchema"",""properties"":[{""id"":""app_field"",""type"":""string""},{""id"":""event_id"",""type"":""string""}],
                ""eventTypes"":[{""eventName"":""Export"",""eventNameDisplayName"":""Export""}],""eventSource"":{""acronyms"":""APP"",""name"":""My App""}}");

            // Init is static, so this schema set stays in place for any later code in the process
            // that uses AuditSchemaManager.Default.
            AuditSchemaManager.Init(new[] { schemaFile }, appSpec);
            using var manager = new LocalProfileManager(Config);
            // A null id is expected to return the default schema, here the merged commonSchema.
            var schema = await manager.GetAuditSchemaById(null);

            Assert.NotNull(schema.GetPropertyById("app_field"));
            // Values are keyed by eventName; Export comes only from the app spec.
            Assert.Equal("Export", schema.GetPropertyById("event_type").Values["Export"]);
            // The event source's acronyms become the key and its name the displayed value.
            Assert.Equal("My App", schema.GetPropertyById("eventSource").Values["APP"]);
            // the repeated event_id of the app spec is rejected with a warning
            Assert.Single(AuditSchemaManager.Default.SchemaValidation.Warnings);
        }

        [Fact]
        public void ProfileBackup_IsRecordedInRegistry()
        {
            // An empty profile list together with an OldVersion registry value is what this test
            // expects to trigger the migration backup.
            File.WriteAllText(Config.ProfileFile, "[]");
            RegistryHelper.SetValueToHKLM(@"SOFTWARE\Obnevio\Audit Trail", "OldVersion", "10.2");
            // Construction alone is expected to run the migration; the manager is disposed
            // straight away.
            new LocalProfileManager(Config).Dispose();

            var backup = MigrateFromPreview.GetBackedUpProfile();
            // The backup is expected to sit beside the profile file, with a name that starts with
            // profiles-migration_backup_.
            Assert.StartsWith(Path.Combine(Dir, "profiles-migration_backup_"), backup);
            Assert.True(File.Exists(backup));
            Assert.False(File.Exists(Config.ProfileFile));
        }

        [Fact]
        public async Task RemoteClient_ReadsProfilesAndRaisesServiceFaults()
        {
            // Routes on the request path: A gets a serialized profile, B gets 204 No Content, and
            // any other path gets 500 with a serialized resource as the body.
            var client = new RemoteClient(new Factory(request => request.RequestUri.AbsolutePath switch
            {
                "/api/v1/profile/A(SRV)" => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(Repo("A").ToJson()) },
                "/api/v1/profile/B(SRV)" => new HttpResponseMessage(HttpStatusCode.NoContent),
                _ => new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent(JsonConvert.SerializeObject(ResourceWrapper.ErrorSchemaNotAvailable.SetParameters("x"))) },
            }));

            Assert.Equal("A(SRV)", (await client.GetProfile("A(SRV)")).Id);
            Assert.Null(await client.GetProfile("B(SRV)"));
            // The 500 body is expected to come back as the fault's Detail, carrying the same
            // EventID.
            var fault = await Assert.ThrowsAsync<FaultException<AuditResource>>(() => client.GetAuditSchemaById("x"));
            Assert.Equal(ResourceWrapper.ErrorSchemaNotAvailable.EventID, fault.Detail.EventID);
        }

        /// <summary>
        /// One object serves as both the message handler and the client factory, so every client it
        /// creates answers through respond.
        /// </summary>
        private sealed class Factory(Func<HttpRequestMessage, HttpResponseMessage> respond) : HttpMessageHandler, IHttpClientFactory
        {
            /// <summary>
            /// Passing false keeps the shared handler alive when a client is disposed; because the
            /// base ends in a slash, relative paths resolve beneath /api/v1/.
            /// </summary>
            public HttpClient CreateClient(string name) => new HttpClient(this, false) { BaseAddress = new Uri("http://service/api/v1/") };

            /// <summary>
            /// Answers synchronously with no network I/O, so the request path alone decides the
            /// response.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) => Task.FromResult(respond(request));
        }
    }
}
