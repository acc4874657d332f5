/*
 * Drives the report site end to end over HTTP and checks status codes, JSON bodies, redirects, the
 * site log and exported files against the three events that the backend's Program seeds: alice's
 * logon (id 1), bob's deletion of /docs/b (id 2) and carol's deletion of /img/c (id 3). Query
 * builds the report query body used by search, save, chart and export calls. Send builds and sends
 * a request, Text adds a status assertion, and Json adds parsing; SaveReport and WaitForStatus are
 * built on these. All facts in the collection share one running site, so reports saved by one test
 * stay visible to the others, which is why tests look reports up by their returned id.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ReportSite.Tests
{
    /// <summary>
    /// One test per job of the report site, over HTTP as a browser or a script calls it.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public sealed class ReportSiteTests
    {
        /// <summary>
        /// Query-string fragment naming the fixture's data source, appended to most URLs below.
        /// </summary>
        private const string Ds = "dataSource=" + SiteFixture.DataSource;

        /// <summary>
        /// The collection's shared fixture, which xUnit passes to the constructor; it supplies the
        /// HTTP client, the site log path, the export folder and the last request forwarded to the
        /// engine.
        /// </summary>
        private readonly SiteFixture site;

        public ReportSiteTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Builds a query over event_id, user and event_time, sorted by event_id. For example,
        /// Query("bob") adds one EQUAL_TO_STRING filter on user. A null events argument sends an
        /// empty selection, which the search tests show leaves every event type in. The name
        /// argument is only used by exports.
        /// </summary>
        private static object Query(string filterUser = null, string sortDir = "ASC", string name = null, string[] events = null) => new
        {
            repository = SiteFixture.DataSource,
            schemaId = "commonSchema",
            reportName = name,
            selectedEvents = events ?? new string[0],
            columnDisplayState = new { columnList = new[] { new { colName = "event_id" }, new { colName = "user" }, new { colName = "event_time" } } },
            primarySortCol = "event_id",
            primarySortDir = sortDir,
            filters = filterUser == null ? new object[0] : new object[] { new { colId = "user", predId = "EQUAL_TO_STRING", fieldType = "STRING", value = filterUser } },
        };

        /// <summary>
        /// Sends without checking the status, so callers can inspect redirects, headers and error
        /// codes themselves.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string url, object body = null, string userAgent = null)
        {
            var request = new HttpRequestMessage(method, url);
            // GET requests carry no content at all; every other method gets a JSON body.
            if (method != HttpMethod.Get)
            {
                // A body, if an empty one, so that the request carries its length.
                request.Content = new StringContent(body == null ? string.Empty : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            // TryAddWithoutValidation lets a legacy browser string be sent as it stands.
            if (userAgent != null) request.Headers.TryAddWithoutValidation("User-Agent", userAgent);
            // Blocks on the async call so that each fact stays synchronous.
            return site.Client.SendAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Reads the body before asserting, so a failure message carries the URL, the actual status
        /// and the server's error text.
        /// </summary>
        private string Text(HttpMethod method, string url, object body = null, HttpStatusCode status = HttpStatusCode.OK)
        {
            var response = Send(method, url, body);
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            Assert.True(status == response.StatusCode, $"{url}: {response.StatusCode} {text}");
            return text;
        }

        /// <summary>
        /// Parses the OK body of Text as JSON; any other status fails in Text first.
        /// </summary>
        private JToken Json(HttpMethod method, string url, object body = null) => JToken.Parse(Text(method, url, body));

        /// <summary>
        /// Saves an unshared report of Query(filterUser) and returns the new reportId as a string.
        /// </summary>
        private string SaveReport(string name, string filterUser = null) =>
            (string)Json(HttpMethod.Post, $"api/SavedReport/Post?reportName={name}&shared=false&{Ds}", Query(filterUser))["reportId"];

        /// <summary>Polls an export status until it leaves Landed (0) and ExportInProgress (6); returns the state reached.</summary>
        private int WaitForStatus(string url)
        {
            // Sixty polls 500 ms apart give an export about 30 seconds before TimeoutException.
            // The callers expect 1 for a finished export and 7 for a finished raw export.
            for (var i = 0; i < 60; i++)
            {
                var state = (int)Json(HttpMethod.Get, url)["state"];
                if (state != 0 && state != 6) return state;
                Thread.Sleep(500);
            }
            throw new TimeoutException(url);
        }

        [Fact]
        public void HomePageCarriesItsContextFromTheReportService()
        {
            // The empty path requests the site root.
            var page = Text(HttpMethod.Get, "");
            // Takes the text between the JSON script tag's opening and the next '<' as the page
            // context; this only works while that JSON holds no '<'.
            var context = JObject.Parse(page.Split(new[] { "type=\"application/json\">" }, StringSplitOptions.None)[1].Split('<')[0]);
            Assert.Equal(new[] { SiteFixture.DataSource }, context["allowedRepositories"].ToObject<string[]>());
            Assert.Equal(SiteFixture.DataSource, (string)context["dataSourceRedirect"]);
            Assert.Equal("Anonymous", (string)context["username"]);
        }

        [Fact]
        public void OldBrowsersGetTheUnsupportedPage()
        {
            // An Internet Explorer 10 user agent, which the page is expected to name back to the
            // user.
            var page = Send(HttpMethod.Get, "", userAgent: "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1)").Content.ReadAsStringAsync().Result;
            Assert.Contains("Unsupported browser", page);
            Assert.Contains("MSIE 10", page);
        }

        [Fact]
        public void AThrowingPageShowsTheExceptionPage()
        {
            // Nowhere(localhost) has no profile, so the page throws; the response is a 500 whose
            // HTML error page includes the "no permissions" message.
            var page = Text(HttpMethod.Get, "reports/predefined/deletions?dataSource=Nowhere(localhost)", status: HttpStatusCode.InternalServerError);
            Assert.Contains("<h1>Error</h1>", page);
            Assert.Contains("no permissions", page);
        }

        [Fact]
        public void MetricsAnswerInPrometheusText()
        {
            // Runs one search first, so that a search has taken place in this site before the
            // metrics text is read.
            Json(HttpMethod.Post, "api/Report/Search?page=1&pageSize=1&trackId=m1", Query());
            var response = Send(HttpMethod.Get, "internal/metrics");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("# TYPE audittrail_search", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void TrackingLogsPagesAndEvents()
        {
            // Both endpoints answer 204. The log lines checked below show the body's fields
            // followed by the query-string parameters, written as one JSON object.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Post, "api/Tracking/Page?name=home&category=nav", new { a = "page-7" }).StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Post, "api/Tracking/Track?eventName=clicked", new { a = "track-7" }).StatusCode);
            string log;
            // FileShare.ReadWrite lets the log be read while the running site may still hold it
            // open for writing.
            using (var reader = new StreamReader(new FileStream(site.SiteLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) log = reader.ReadToEnd();
            Assert.Contains(@"{""a"":""page-7"",""name"":""home"",""category"":""nav""}", log);
            Assert.Contains(@"{""a"":""track-7"",""eventName"":""clicked""}", log);
        }

        [Fact]
        public void SignOutWithoutAnIdentityProviderReturnsHome()
        {
            // Without an identity provider, sign-out is a plain 302 to the root.
            var response = Send(HttpMethod.Get, "Auth/SignOut");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.Equal("/", response.Headers.Location.OriginalString);
        }

        [Fact]
        public void SchemaOfAnAllowedSourceOnly()
        {
            // Get answers an empty JSON object, while Fields lists the common schema in this fixed
            // order.
            Assert.Equal("{}", Text(HttpMethod.Get, $"api/Schema/Get?{Ds}"));
            var fields = Json(HttpMethod.Get, $"api/Schema/Fields?{Ds}").Select(f => (string)f["fieldId"]);
            Assert.Equal(new[] { "event_id", "event_time", "event_type", "eventSource", "agent", "user", "entry" }, fields);
            // A source that is not allowed is refused with a 400 whose text says "no permissions".
            Assert.Contains("no permissions", Text(HttpMethod.Get, "api/Schema/Fields?dataSource=Other", status: HttpStatusCode.BadRequest));
        }

        [Fact]
        public void SearchFiltersSortsAndFormatsRows()
        {
            // The user filter leaves only event 2. header[2] is event_time, because it is the
            // third column in Query's list, and its rows come back as JSON dates.
            var bob = Json(HttpMethod.Post, "api/Report/Search?page=1&pageSize=10&trackId=s1", Query("bob"));
            Assert.Equal(1, (int)bob["total"]);
            Assert.Equal("bob", (string)bob["data"][0]["user"]);
            Assert.Equal("DATETIME", (string)bob["header"][2]["fieldType"]);
            Assert.Equal(JTokenType.Date, bob["data"][0]["event_time"].Type);
            // With descending order and a page size of 2, page 1 holds ids 3 and 2, while total
            // still counts all 3 rows.
            var all = Json(HttpMethod.Post, "api/Report/Search?page=1&pageSize=2&trackId=s2", Query(sortDir: "DESC"));
            Assert.Equal(3, (int)all["total"]);
            Assert.Equal(new[] { "3", "2" }, all["data"].Select(r => (string)r["event_id"]));
        }

        [Fact]
        public void SelectedEventTypesFilterTheSearch()
        {
            // Only events 2 and 3 are deletions; alice's logon is dropped, and the default
            // ascending sort gives 2 before 3.
            var deletions = Json(HttpMethod.Post, "api/Report/Search?page=1&pageSize=10&trackId=s3", Query(events: new[] { "AUDITEVT_DELETE_ENTRY" }));
            Assert.Equal(new[] { "2", "3" }, deletions["data"].Select(r => (string)r["event_id"]));
        }

        [Fact]
        public void SourcesNotReadyAreNotOfferedNorOpened()
        {
            // Repo2 has a saved profile but no initialized catalog, so it gets "Audit not ready".
            // Repo3 has no profile at all, so it gets "no permissions".
            Assert.Contains("Audit not ready", Text(HttpMethod.Get, "api/SavedReport/Get?dataSource=Repo2(localhost)", status: HttpStatusCode.BadRequest));
            Assert.Contains("no permissions", Text(HttpMethod.Get, "api/SavedReport/Get?dataSource=Repo3(localhost)", status: HttpStatusCode.BadRequest));
        }

        [Fact]
        public void ChartRequestCarriesTheRetentionFloorToTheEngine()
        {
            // A chart of users filtered to bob; the engine side is checked through the request the
            // fixture captured.
            var body = new
            {
                chart = new
                {
                    dataSource = new { dataSourceName = SiteFixture.DataSource },
                    xAxisFields = new[] { new { dimension = new { field = new { id = "user", type = 1 } } } },
                    filter = new { cqlFilter = new { query = new { left = new { key = "user", value = "bob" } } } },
                },
                query = Query(),
            };
            var response = Send(HttpMethod.Post, "api/Chart?width=400&height=300&trackId=ch1&rtl=false", body);
            Assert.Equal("image/svg+xml", response.Content.Headers.ContentType.MediaType);
            // The captured request shows the user's filter wrapped in a new node. Its left side is
            // an event_time >= condition, and its right side is the original bob condition.
            var (dataSource, sent) = site.EngineRequest;
            Assert.Equal(SiteFixture.DataSource, dataSource);
            Assert.Equal(400, (double)sent["width"]);
            var filter = sent["chart"]["filter"]["cqlFilter"]["query"]["left"];
            Assert.Equal("event_time", (string)filter["left"]["key"]);
            Assert.Equal(">=", (string)filter["left"]["operatorInfo"]["value"]);
            Assert.Equal("bob", (string)filter["right"]["value"]);
        }

        [Fact]
        public void SavedReportsAreListedLoadedRenamedSharedAndDeleted()
        {
            // The saved filter comes back as the report's single criterion set.
            var id = SaveReport("Mine", "bob");
            var loaded = Json(HttpMethod.Get, $"api/SavedReport/Get?reportId={id}&{Ds}");
            Assert.Equal("Mine", (string)loaded["name"]);
            Assert.Equal("bob", (string)loaded["selectedCriterionSets"].Single()["value"]);
            // Deletions is a predefined report's name, so the rename answers RESERVED instead of
            // renaming.
            Assert.Equal("RESERVED", (string)Json(HttpMethod.Post, $"api/SavedReport/Rename?reportId={id}&newName=Deletions&{Ds}"));
            Json(HttpMethod.Post, $"api/SavedReport/Rename?reportId={id}&newName=Ours&{Ds}");
            Text(HttpMethod.Post, $"api/SavedReport/Share?reportId={id}&{Ds}", status: HttpStatusCode.OK);
            var listed = Json(HttpMethod.Get, $"api/SavedReport/List?{Ds}").Single(r => (string)r["id"] == id);
            Assert.Equal("Ours", (string)listed["name"]);
            Assert.True((bool)listed["shared"]);
            // Delete is told shared=true because the report was shared just before; it answers
            // true.
            Assert.True((bool)Json(HttpMethod.Delete, $"api/SavedReport/Delete?reportId={id}&shared=true&{Ds}"));
            Assert.DoesNotContain(Json(HttpMethod.Get, $"api/SavedReport/List?{Ds}"), r => (string)r["id"] == id);
        }

        [Fact]
        public void ABlankReportNameIsRefused()
        {
            // %20 decodes to a single space, so a blank name is refused just like the empty
            // newName below.
            Assert.Contains("Validation report name invalid", Text(HttpMethod.Post, $"api/SavedReport/Post?reportName=%20&shared=false&{Ds}", Query(), HttpStatusCode.BadRequest));
            var id = SaveReport("Named");
            Assert.Contains("Validation report name invalid", Text(HttpMethod.Post, $"api/SavedReport/Rename?reportId={id}&newName=&{Ds}", status: HttpStatusCode.BadRequest));
        }

        [Fact]
        public void PredefinedReportOpensItsSavedReport()
        {
            // The predefined Deletions report is seeded along with the catalog, so it is listed
            // before any test saves one.
            var deletions = Json(HttpMethod.Get, $"api/SavedReport/List?{Ds}").Single(r => (string)r["name"] == "Deletions");
            var response = Send(HttpMethod.Get, $"reports/predefined/deletions?{Ds}");
            // The predefined link redirects to the saved report's own page for the same source.
            Assert.Equal($"/reports/{deletions["id"]}?{Ds}", response.Headers.Location.OriginalString);
            // A server-side export writes the file into the fixture's export folder; the token
            // returned here is polled below.
            var token = (string)Json(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{deletions["id"]}/export?destFile=deletions.csv");
            Assert.Equal(1, WaitForStatus($"api/SavedReport/export/{token}/status"));
            var file = File.ReadAllText(Path.Combine(site.ExportFolder, "deletions.csv"));
            // Carol's /img/c deletion is in the file, while alice's logon is left out by the
            // report's event selection.
            Assert.Contains("/img/c", file);
            Assert.DoesNotContain("alice", file);
        }

        [Fact]
        public void LegacyLinksRedirect()
        {
            Assert.Equal("/", Send(HttpMethod.Get, "default.aspx").Headers.Location.OriginalString);
            Assert.Equal("/audit-report/abc/", Send(HttpMethod.Get, "ReportMain.aspx?searchId=abc").Headers.Location.OriginalString);
            // The legacy repo=Repo1 resolves to the fixture's data source and opens as a new draft
            // with a generated draftId.
            var draft = Send(HttpMethod.Get, "reportlink.aspx?repo=Repo1&cr_entry_id=eq@12&dispCols=1").Headers.Location.OriginalString;
            Assert.StartsWith($"/reports/draft?action=new&{Ds}&draftId=", draft);
            // The old open-by-name route is not redirected; it answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "Report/Open/Deletions").StatusCode);
        }

        [Fact]
        public void ExportsAreBuiltThenDownloaded()
        {
            // CSV is read as UTF-8 and HTML as UTF-16. Excel and zip output are checked only for
            // the "PK" signature that starts a zip archive.
            foreach (var (type, check) in new (string, Func<byte[], bool>)[]
            {
                ("csv", b => Encoding.UTF8.GetString(b).Contains("bob")),
                ("excel", b => b[0] == 'P' && b[1] == 'K'),
                ("html", b => Encoding.Unicode.GetString(b).Contains("bob")),
                ("zip", b => b[0] == 'P' && b[1] == 'K'),
            })
            {
                // Each export is named "Out" and returns a token used for polling and for the
                // download.
                var token = (string)Json(HttpMethod.Post, $"api/Report/Export?type={type}&trackId=e1", Query(name: "Out"));
                Assert.Equal(1, WaitForStatus($"api/Report/Export?{Ds}&token={token}"));
                // The status reports elapsed time as a TimeSpan string.
                Assert.True(TimeSpan.Parse((string)Json(HttpMethod.Get, $"api/Report/Export?{Ds}&token={token}")["elapsed"]) < TimeSpan.FromMinutes(5));
                var file = Send(HttpMethod.Get, $"AuditReport/Export?token={token}").Content.ReadAsByteArrayAsync().Result;
                Assert.True(check(file), type + ": " + Encoding.UTF8.GetString(file.Take(300).ToArray()));
                // After the download the export moves on to state 5.
                Assert.Equal(5, (int)Json(HttpMethod.Get, $"api/Report/Export?{Ds}&token={token}")["state"]);
            }
        }

        [Fact]
        public void ServerSideExportWritesUnderTheExportFolderOnly()
        {
            var id = SaveReport("ToFile");
            // A relative destFile may name a subfolder of the export folder, which the export
            // creates.
            var token = (string)Json(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{id}/export?destFile=sub/out.csv");
            Assert.Equal(1, WaitForStatus($"api/SavedReport/export/{token}/status"));
            Assert.Contains("carol", File.ReadAllText(Path.Combine(site.ExportFolder, "sub", "out.csv")));
            // Cancelling an export that has already finished still answers 204.
            Assert.Equal(HttpStatusCode.NoContent, Send(HttpMethod.Delete, $"api/SavedReport/export/{token}/cancel").StatusCode);
            Assert.Contains("export path", Text(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{id}/export?destFile=../out.csv", status: HttpStatusCode.BadRequest));
            // A sibling folder whose name only begins with the export folder's path is refused,
            // just like a ../ escape.
            Assert.Contains("export path", Text(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{id}/export?destFile={site.ExportFolder}2/out.csv", status: HttpStatusCode.BadRequest));
        }

        [Fact]
        public void RawExportRunsInTheReportService()
        {
            var id = SaveReport("Raw");
            // The raw export returns a track id. The file is written under a subfolder named after
            // the report ("Raw"), and it ends in state 7, not 1.
            var track = (string)Json(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{id}/raw?destFile=raw.csv");
            Assert.Equal(7, WaitForStatus($"api/SavedReport/raw/{track}/status"));
            Assert.Contains("alice", File.ReadAllText(Path.Combine(site.ExportFolder, "Raw", "raw.csv")));
            Assert.Contains("export path", Text(HttpMethod.Post, $"api/SavedReport/{SiteFixture.DataSource}/{id}/raw?destFile={site.ExportFolder}2/raw.csv", status: HttpStatusCode.BadRequest));
            // A track id that is not a GUID is refused before any lookup.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Get, "api/SavedReport/raw/not-a-guid/status").StatusCode);
        }

        [Fact]
        public void TrusteesAutoCompleteByName()
        {
            // Each name is matched by the part after its last backslash, compared without regard
            // to case.
            var names = Json(HttpMethod.Get, $"api/Trustee/{SiteFixture.DataSource}?name=a").Select(t => (string)t["name"]).ToArray();
            Assert.NotEmpty(names);
            Assert.All(names, n => Assert.StartsWith("a", n.Split('\\').Last(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
