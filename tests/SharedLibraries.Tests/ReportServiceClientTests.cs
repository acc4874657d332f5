using Newtonsoft.Json;
using Obnevio.AuditAnalytics.AuditUtils.Models;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace SharedLibraries.Tests
{
    public class ReportServiceClientTests
    {
        [Fact]
        public async Task SearchSendsTheParamsWithConditionsAndValuesAndReadsThePage()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var prefix = $"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/";
            socket.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();

            var sent = new RemotableOverallReportParams("c1", new List<string> { "user = ?", "event_id > ?" }, new Dictionary<string, object> { ["param0"] = "alice", ["param1"] = 5 },
                new List<string> { "event_time IN_DATE_RANGE ? ?" }, new Dictionary<string, object> { ["param0"] = "2024-01-01", ["param1"] = "2024-02-01" },
                new RemotableWholeEventSelection(new List<string> { "AUDITEVT_LOGON" }, new List<string> { "user", "event_time" }),
                "event_time", "DESC", "user", "ASC", "repo1", Guid.NewGuid().ToString(), true) { Timeout = 5000 };
            var client = RemoteClient.CreateNoDiInstance(new Uri(prefix), "api/v1/report-service/", TimeSpan.FromSeconds(1));
            var search = client.Search(sent, 2, 50);

            var context = await listener.GetContextAsync();
            Assert.Equal("/api/v1/report-service/report/search?pageNum=2&pageSize=50", context.Request.Url.PathAndQuery);
            var received = JsonConvert.DeserializeObject<RemotableOverallReportParams>(new StreamReader(context.Request.InputStream).ReadToEnd());
            using (var writer = new StreamWriter(context.Response.OutputStream, Encoding.UTF8))
            {
                writer.Write(@"{ ""Total"": 120, ""Items"": [ { ""user"": ""alice"" } ] }");
            }
            context.Response.Close();

            var page = await search;
            Assert.Equal(120, page.Total);
            Assert.Equal("alice", page.Items[0]["user"]);
            Assert.Equal(sent.DefinedConditions, received.DefinedConditions);
            Assert.Equal(new object[] { "alice", 5L }, received.QueryStringParameters.Values);
            Assert.Equal(sent.PreQueryStringParameters, received.PreQueryStringParameters);
            Assert.Equal(sent.Options.SelectedColumns, received.Options.SelectedColumns);
            Assert.Equal(("repo1", sent.OperationId, true, false, 5000), (received.SelAuditRepository, received.OperationId, received.PrimaryIsDesc, received.SecondaryIsDesc, received.Timeout));
        }

        [Fact]
        public void FtsVersionOlderThanTheMinimumIsRefused()
        {
            new FtsVersionInfo(3, "1.2.0.0").Validate();
            Assert.Throws<FaultException<AuditResource>>(() => new FtsVersionInfo(3, "0.9").Validate());
            Assert.Throws<FaultException<AuditResource>>(() => new FtsVersionInfo(3, null).Validate());
        }
    }
}
