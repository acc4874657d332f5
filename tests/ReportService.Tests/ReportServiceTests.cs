/*
 * Drives the report service over HTTP through the same clients the report site uses: searches with
 * conditions, sorting and paging, event-type filters, raw exports tracked by id until they end,
 * data-source idle status, profiles, fault transport, report templates and trustees. Every test
 * shares one fixture through the xUnit collection, which gives the endpoint, the working folder,
 * the customer and data source names, the event time base and the Params helper that builds the
 * search parameters. Expected event ids in the assertions come from the data set the fixture
 * serves.
 */
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.TrusteeService;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;
using static ReportService.Tests.ReportServiceFixture;

namespace ReportService.Tests
{
    /// <summary>
    /// The report service's jobs, called over HTTP through the clients the report site uses.
    /// </summary>
    [Collection(ReportServiceCollection.Name)]
    public sealed class ReportServiceTests
    {
        private readonly ReportServiceFixture fixture;

        public ReportServiceTests(ReportServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Polls the export's status every 100 ms, waiting before each read, until the state is
        /// neither in progress nor landed, and returns the last status read; it sets no time limit
        /// of its own.
        /// </summary>
        private static async Task<ExportStatus> WaitForEnd(IExportService client, Guid trackId)
        {
            ExportStatus status;
            do
            {
                await Task.Delay(100);
                status = await client.Status(trackId);
            }
            while (status.State == ExportState.ExportInProgress || status.State == ExportState.Landed);
            return status;
        }

        /// <summary>
        /// Keeps the row order the service returned, so comparing these arrays checks the sort as
        /// well as the match.
        /// </summary>
        private static long[] Ids(SearchResult result) => result.Items.Select(row => Convert.ToInt64(row["event_id"])).ToArray();

        [Fact]
        public async Task SearchFiltersSortsAndPagesIndexedEvents()
        {
            // Drops bob's events but keeps events with no user, and needs "docs" in the entry;
            // rows are sorted by user descending, then by event id ascending.
            var param = Params(new[] { "(NOT (user = ?) OR user IS NULL)", "entry LIKE '%' + ? + '%'" }, new object[] { "bob", "docs" },
                sort: "user", dir: "DESC", sort2: "event_id", dir2: "ASC");

            // Both paging arguments are 2, so three matches fill a first page of two and leave one
            // row, event 1 by alice, on the second.
            var result = await fixture.ReportClient.Search(param, 2, 2);

            Assert.Equal(3, result.Total);
            Assert.Equal(new long[] { 1 }, Ids(result));
            Assert.Equal("alice", result.Items[0]["user"]);
        }

        /// <summary>
        /// Each case gives a condition, its values in placeholder order, and the matching ids in
        /// the order the service returns them.
        /// </summary>
        public static TheoryData<string, object[], long[]> Conditions => new()
        {
            { "user = ?", new object[] { "alice" }, new long[] { 1, 4 } },
            { "user IN (?, ?)", new object[] { "bob", "dave" }, new long[] { 2, 10 } },
            { "user NOT IN (?, ?)", new object[] { "bob", "dave" }, new long[] { 1, 3, 4, 5 } },
            { "entry LIKE '%' + ? + '%'", new object[] { "report" }, new long[] { 3, 10 } },
            { "NOT (entry LIKE '%' + ? + '%')", new object[] { "report" }, new long[] { 1, 2, 4, 5 } },
            { "user CONTAINS '%' + ? + '%'", new object[] { "alice" }, new long[] { 1, 4 } },
            { "entry BEGINWITH ?", new object[] { "/docs/r" }, new long[] { 3, 10 } },
            { "event_id > ?", new object[] { "3" }, new long[] { 4, 5, 10 } },
            { "event_time >= ? AND event_time <= ? ", new object[] { Now.AddDays(-5.5).ToString("o"), Now.AddDays(-2.5).ToString("o") }, new long[] { 2, 3, 4 } },
        };

        [Theory]
        [MemberData(nameof(Conditions))]
        public async Task ConditionsSelectTheMatchingEvents(string condition, object[] values, long[] expected)
        {
            var result = await fixture.ReportClient.Search(Params(new[] { condition }, values), 1, 10);

            Assert.Equal(expected, Ids(result));
            Assert.Equal(expected.Length, result.Total);
        }

        [Fact]
        public async Task SelectedEventTypesFilterTheSearch()
        {
            // Only events whose type is in the list are returned, with no condition given.
            var result = await fixture.ReportClient.Search(Params(events: new[] { "AUDITEVT_DELETE_ENTRY", "AUDITEVT_CREATE_DOCUMENT" }), 1, 10);

            Assert.Equal(new long[] { 2, 4, 10 }, Ids(result));
        }

        [Fact]
        public async Task ConditionsOnOneFieldAreAllApplied()
        {
            // Both conditions must hold: event 3 contains "report" but does not begin with
            // "/docs/report2", so only event 10 is left.
            var result = await fixture.ReportClient.Search(Params(new[] { "entry LIKE '%' + ? + '%'", "entry BEGINWITH ?" }, new object[] { "report", "/docs/report2" }), 1, 10);

            Assert.Equal(new long[] { 10 }, Ids(result));
        }

        [Fact]
        public async Task RawExportWritesTheTabSeparatedFileAndReportsItsEnd()
        {
            var client = Obnevio.AuditAnalytics.ReportService.RemoteExportClient.CreateNoDiInstance(fixture.Endpoint, "api/v1/report-service/", TimeSpan.FromMinutes(1));
            var file = Path.Combine(fixture.Root, "export.tsv");

            // Raw returns a track id at once; the file is written in the background, so the test
            // waits for the end before reading it.
            var trackId = await client.Raw(Params(new[] { "user = ?" }, new object[] { "alice" }), new[] { DataSource }, new[] { "Id", "User", "Entry" }, file);
            var status = await WaitForEnd(client, trackId);

            Assert.Equal(ExportState.ExportFinished, status.State);
            // The first line holds the requested column names and each following line one matching
            // event, with tabs between fields.
            Assert.Equal(new[] { "Id\tUser\tEntry", "1\talice\t/docs/a", "4\talice\t/img/x" }, File.ReadAllLines(file));
            // Cancelling a finished export removes its track, so its status then reads as null.
            await client.Cancel(trackId);
            Assert.Null(await client.Status(trackId));
        }

        [Fact]
        public async Task RawExportOfNoRowsOrIntoAMissingFolderFails()
        {
            var client = Obnevio.AuditAnalytics.ReportService.RemoteExportClient.CreateNoDiInstance(fixture.Endpoint, "api/v1/report-service/", TimeSpan.FromMinutes(1));

            // A condition that matches nothing makes the export fail rather than write an empty
            // file.
            var trackId = await client.Raw(Params(new[] { "user = ?" }, new object[] { "nobody" }), new[] { DataSource }, new[] { "Id" }, Path.Combine(fixture.Root, "empty.tsv"));
            var status = await WaitForEnd(client, trackId);

            Assert.Equal(ExportState.ExportFailed, status.State);
            // Writing into a folder that does not exist fails too.
            trackId = await client.Raw(Params(), new[] { DataSource }, new[] { "Id" }, Path.Combine(fixture.Root, "missing", "x.tsv"));
            Assert.Equal(ExportState.ExportFailed, (await WaitForEnd(client, trackId)).State);
        }

        [Fact]
        public async Task DataSourceIsBusyAfterASearchAndIdleOtherwise()
        {
            using var http = new HttpClient { BaseAddress = fixture.Endpoint };
            await fixture.ReportClient.Search(Params(), 1, 1);

            // The status service answers with a bare "true" or "false" body, compared here as
            // text.
            Assert.Equal("false", await http.GetStringAsync($"api/v1/status-service/{CustomerId}/{DataSource}/is-idle"));
            // A data source name with no search behind it reads as idle.
            Assert.Equal("true", await http.GetStringAsync($"api/v1/status-service/{CustomerId}/Other/is-idle"));
        }

        [Fact]
        public async Task ProfilesAreReadOnly()
        {
            using var http = new HttpClient { BaseAddress = fixture.Endpoint };

            var list = await http.GetStringAsync("api/v1/Profile/list");
            // Saving a profile is answered with 400 Bad Request while listing works.
            var save = await http.PostAsync($"api/v1/Profile/{Uri.EscapeDataString(DataSource)}", new StringContent("{}", System.Text.Encoding.UTF8, "application/json"));

            Assert.Contains("Repo1", list);
            Assert.Equal(HttpStatusCode.BadRequest, save.StatusCode);
        }

        [Fact]
        public async Task ACheckedFaultReachesTheClientWithItsMessage()
        {
            var client = Obnevio.AuditAnalytics.ProfileManager.RemoteClient.CreateNoDiInstance(fixture.Endpoint, "api/v1/");

            // A schema id that does not exist comes back as a typed fault, carrying its detail and
            // its message through HTTP.
            var fault = await Assert.ThrowsAsync<FaultException<AuditResource>>(() => client.GetAuditSchemaById("nosuch"));

            Assert.Equal("STR_ERROR_SCHEMA_NOT_AVAILABLE", fault.Detail.EventName);
            Assert.StartsWith("Schema not available: nosuch", fault.Message);
        }

        [Fact]
        public async Task ReportTemplatesAreSavedAndListed()
        {
            var client = Obnevio.AuditAnalytics.ReportTemplateService.RemoteClient.CreateNoDiInstance(fixture.Endpoint, "api/v1/report-template/");
            // Adds the user id header to every request this client sends.
            client.PreRequest += (_, e) => e.Request.Headers.Add("x-lfat-userId", "admin");

            var saved = await client.SaveReport(DataSource, new ReportTemplate { Metadata = new ReportMetadata { Name = "Deletions by bob" }, Content = new SavedReport { PrimarySortCol = "user" } });
            var reports = await client.GetReports(DataSource);
            // Loads by the id the save returned, so the saved content round-trips.
            var loaded = await client.LoadReport(DataSource, saved.Id);

            Assert.Contains(reports, r => r.Id == saved.Id && r.Name == "Deletions by bob");
            Assert.Equal("user", loaded.Content.PrimarySortCol);
        }

        [Fact]
        public async Task TrusteesComeFromTheDirectory()
        {
            var client = TrusteeServiceClient.CreateNoDiInstance(fixture.Endpoint, "api/v1/trustee/");

            var user = await client.GetUser(CustomerId, "admin");
            var suggestions = await client.AutoComplete(CustomerId, new TrusteeAutoCompleteInput("audit", false));

            Assert.Equal("Administrator", user.DisplayName);
            // The sort makes the check independent of the order the directory answers in; names
            // come back with their domain.
            Assert.Equal(new[] { @"LOCAL\auditor", @"LOCAL\auditors" }, suggestions.Select(s => s.Name).OrderBy(n => n));
        }
    }
}
