/*
 * Exercises the report template store, each test on its own temporary folder. One test covers the
 * name rules a user meets when saving or renaming through ReportTemplateAccessor; the other covers
 * the default reports a new profile gets. Both work under the single data source key "repo1".
 */
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.ReportTemplateService.Impl;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Xunit;

namespace SharedLibraries.Tests
{
    public class ReportTemplateTests
    {
        private const string Ds = "repo1";

        /// <summary>
        /// A new GUID-named folder per call, so tests do not see each other's templates.
        /// </summary>
        private static ReportTemplateManager NewStore() => new ReportTemplateManager(Path.Combine(Path.GetTempPath(), "rt-" + Guid.NewGuid()));

        private static ReportTemplate Template(string name, string id = null) => new ReportTemplate
        {
            Metadata = new ReportMetadata { Id = id, Name = name },
            Content = new SavedReport { Version = 3, SchemaId = "commonSchema", PrimarySortCol = "event_time" },
        };

        [Fact]
        public async Task NameClashesAreRefusedUnlessForced()
        {
            var alice = new ReportTemplateAccessor(NewStore(), "alice");
            var first = await alice.SaveReport(Ds, Template("Audit"));

            // Names clash regardless of case: "audit" is refused against the saved "Audit",
            // reported through the fault's resource event name.
            var exists = await Assert.ThrowsAsync<FaultException<AuditResource>>(() => alice.SaveReport(Ds, Template("audit")));
            Assert.Equal("STR_WARN_VALIDATION_REPORT_NAME_EXIST", exists.Detail.EventName);
            // "Deletions", a default report name, is refused as reserved even though this store
            // holds no default reports.
            var reserved = await Assert.ThrowsAsync<FaultException<AuditResource>>(() => alice.RenameReport(Ds, first.Id, "Deletions"));
            Assert.Equal("STR_WARN_VALIDATION_REPORT_NAME_RESERVED", reserved.Detail.EventName);

            // With force the clash is overwritten, and alice then sees a single report, the new
            // one.
            var second = await alice.SaveReport(Ds, Template("Audit"), force: true);
            Assert.Equal(second.Id, Assert.Single(await alice.GetReports(Ds)).Id);
        }

        [Fact]
        public async Task DefaultReportsAreCreatedOnceForANewProfile()
        {
            var store = NewStore();
            // The first call returns true. The second call's result is not checked, but the list
            // below shows it added no duplicates.
            Assert.True(await store.InitDefaultReports(Ds, "commonSchema"));
            await store.InitDefaultReports(Ds, "commonSchema");

            var anyone = new ReportTemplateAccessor(store, "carol");
            var reports = (await anyone.GetReports(Ds)).Select(r => r.Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "Deletions", "Failed Logons", "Page Creation" }, reports);
            // The defaults can be read by any user, carol included, but are writable by none.
            Assert.Empty(await anyone.GetReports(Ds, writable: true));

            var deletions = Assert.Single(await anyone.GetReportsByName(Ds, "Deletions"));
            var content = (await anyone.LoadReport(Ds, deletions.Id)).Content;
            // The Deletions report filters on the delete event type through its first criterion's
            // first operand.
            Assert.Equal("AUDITEVT_DELETE_ENTRY", content.WholeCriteria.CriterionSet[0].Criterions[0].Operands[0].Value);
        }
    }
}
