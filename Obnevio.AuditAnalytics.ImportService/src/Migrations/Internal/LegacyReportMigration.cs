/*
 * Migrates reports from a legacy layout, where each subfolder of the legacy root holds one user's
 * report files, into a flat store of id-named XML files indexed by reports_metadata.json. It then
 * rewrites each migrated report so that it carries date-range criteria taken from the legacy
 * configuration. Execute runs the storage step first because the content step reads back the index
 * and the files that step writes. An exception from the storage step escapes Execute, while the
 * content step's failures are logged, and a failure on a single report only skips that report.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Extensions.Helper;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Obnevio.AuditAnalytics.ImportService.Migrations.Internal
{
    public class LegacyReportMigration
    {
        /// <summary>
        /// The same serializer reads and writes reports, so a rewritten file keeps the
        /// WebAuditReport root element it was loaded with.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SavedReport), new XmlRootAttribute("WebAuditReport"));

        private static readonly XmlWriterSettings XmlSettings = new XmlWriterSettings() { Indent = true };

        private string MetaDataFilePath => Path.Combine(StoreRootPath, "reports_metadata.json");

        /// <summary>
        /// Reports with reserved names are copied from the commonSchema subfolder of this path
        /// instead of from the legacy file.
        /// </summary>
        private string _DefaultReportRoot => ReportTemplateService.ReportTemplateManager.DefaultReportPath;

        private string StoreRootPath;

        private string LegacyStoreRootPath;

        private LegacyConfig LegacyConfig;

        /// <summary>
        /// Every legacy report file is copied once for each profile, so N profiles yield N
        /// independent entries and files per legacy report.
        /// </summary>
        private DataSourceProfile[] Profiles;

        public LegacyReportMigration(string storeRootPath, string legacyStoreRootPath, LegacyConfig legacyConfig, DataSourceProfile[] profiles)
        {
            StoreRootPath = storeRootPath;
            LegacyStoreRootPath = legacyStoreRootPath;
            LegacyConfig = legacyConfig;
            Profiles = profiles;
        }

        public void Execute()
        {
            // This call sits outside the try, so a storage failure ends Execute before any content
            // conversion.
            ConvertReportStorage();
            try
            {
                ConvertReportContent();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
            }
        }

        private void ConvertReportStorage()
        {
            // Groups names case-insensitively and keeps the first name of each group in sorted
            // order. It renames the rest with a " (n)" suffix, skipping any candidate already
            // present in the list. For example, "Daily", "daily" and "DAILY" leave one unchanged
            // and the others become names like "daily (2)" and "DAILY (3)".
            void RenameDuplicateReport(List<ReportTemplateService.Models.ReportMetadata> reportMetadatas)
            {
                var duplicateReports = reportMetadatas.GroupBy(it => it.Name.ToLower()).Where(it => it.Count() > 1).ToArray();
                foreach (var duplicateReport in duplicateReports)
                {
                    var duplicateReportsToRename = duplicateReport.OrderBy(it => it.Name).Skip(1).ToArray();
                    // The counter is shared across one group, so later duplicates continue from
                    // the last suffix used rather than restarting at 2.
                    var count = 2;
                    for (var index = 0; index < duplicateReportsToRename.Length; index++)
                    {
                        var duplicateReportToRename = duplicateReportsToRename[index];
                        var candidateName = $"{duplicateReportToRename.Name} ({count})";
                        while (reportMetadatas.Any(it => string.Equals(it.Name, candidateName, StringComparison.OrdinalIgnoreCase)))
                        {
                            count++;
                            candidateName = $"{duplicateReportToRename.Name} ({count})";
                        }
                        // This advances past the suffix just taken so that the next duplicate in
                        // the group cannot reuse it.
                        count++;
                        duplicateReportToRename.Name = candidateName;
                    }
                }
            }

            if (!Directory.Exists(LegacyStoreRootPath))
            {
                return;
            }

            var dataSourceFullIds = Directory.GetDirectories(LegacyStoreRootPath);
            // The existing index is loaded so that entries belonging to data sources outside
            // Profiles survive the rewrite at the end.
            var reportMetadatas = File.Exists(MetaDataFilePath) ? JsonConvert.DeserializeObject<List<ReportTemplateService.Models.ReportMetadata>>(File.ReadAllText(MetaDataFilePath)) : new List<ReportTemplateService.Models.ReportMetadata>();
            foreach (var dataSource in Profiles)
            {
                // This starts from the entries this data source already has, so a rerun appends
                // new copies beside them and the renaming below can touch old names too.
                var reportMetadatanesToAdd = reportMetadatas.Where(it => it.DataSource == dataSource.Id).ToList();
                foreach (var fullId in dataSourceFullIds)
                {
                    // The folder name becomes the owner, except for the folder named "public",
                    // which is shared to everyone and has no owner.
                    var username = new DirectoryInfo(fullId).Name;
                    foreach (var reportPath in Directory.GetFiles(fullId))
                    {
                        // The file name without its extension becomes the report name, and
                        // reserved names are marked not writable.
                        var name = Path.GetFileNameWithoutExtension(reportPath);
                        var metadata = new ReportTemplateService.Models.ReportMetadata()
                        {
                            Id = Guid.NewGuid().ToString(),
                            LastModifiedTime = File.GetLastWriteTimeUtc(reportPath),
                            DataSource = dataSource.Id,
                            Name = name,
                            Writable = !ReportNameHelper.IsReservedNames(name)
                        };

                        if (username == "public")
                        {
                            metadata.SharedTo = new[] { "everyone" };
                        }
                        else
                        {
                            metadata.Owner = username;
                        }

                        // The store folder is created only once there is at least one report to
                        // copy.
                        if (!Directory.Exists(StoreRootPath))
                        {
                            Directory.CreateDirectory(StoreRootPath);
                        }

                        //Create physical file
                        File.Copy(
                            ReportNameHelper.IsReservedNames(name) ? Path.Combine(_DefaultReportRoot, "commonSchema", $"{name}.xml") : reportPath,
                            Path.Combine(StoreRootPath, $"{metadata.Id}.xml"));

                        // The entry is added only after its file was copied, so a failed copy
                        // leaves no index entry without a file.
                        reportMetadatanesToAdd.Add(metadata);
                    }
                }

                if (reportMetadatanesToAdd.Count > 0)
                {
                    //Avoid report names collision
                    RenameDuplicateReport(reportMetadatanesToAdd);

                    // This data source's old entries are replaced as a whole by the combined and
                    // de-duplicated list.
                    reportMetadatas = reportMetadatas.Where(it => it.DataSource != dataSource.Id).ToList();
                    reportMetadatas.AddRange(reportMetadatanesToAdd);
                }
            }

            // An empty index is not written, so when no file exists the content step's read throws
            // and Execute logs it.
            if (reportMetadatas.Count > 0)
            {
                File.WriteAllText(MetaDataFilePath, JsonConvert.SerializeObject(reportMetadatas));
            }
        }

        private void ConvertReportContent()
        {
            (bool, int, DateTime, DateTime) ParseLegacyDateRange(DateRangeNode legacyDataRange)
            {
                // Returns whether the range is relative, its day count, its start and its end. A
                // relative range must end at "Now" and start like "-30d". In that example the trim
                // leaves "30", which gives (true, 30, thirty days before now in UTC, now).
                if (legacyDataRange.StartDate.Type == "Relative")
                {
                    if (legacyDataRange.EndDate.Type != "Relative" || legacyDataRange.EndDate.Value != "Now" || !Regex.IsMatch(legacyDataRange.StartDate.Value, @"\-[0-9]+d"))
                    {
                        // Any unsupported combination throws, which aborts the conversion of the
                        // whole report that requested it.
                        throw new ArgumentException($"Legacy date range {legacyDataRange.Id} can not be converted. StartDate.Type: {legacyDataRange.StartDate.Type}");
                    }
                    // Is Date Age, Date Age value, start date, end date
                    var dateAge = int.Parse(legacyDataRange.StartDate.Value.Trim(new[] { '-', 'd' }));
                    return (true, dateAge, DateTime.Now.AddDays(-dateAge).ToUniversalTime(), DateTime.Now);
                }
                else if (legacyDataRange.StartDate.Type == "Absolute")
                {
                    if (legacyDataRange.EndDate.Type != "Absolute")
                    {
                        throw new ArgumentException($"Legacy date range {legacyDataRange.Id} can not be converted. EndDate.Type is unknown");
                    }
                    try
                    {
                        // Absolute ranges are widened by two days on each side, and no day count
                        // is given, shown as -1. A parse failure is rethrown with the range id
                        // attached.
                        return (false, -1, DateTime.Parse(legacyDataRange.StartDate.Value).AddDays(-2), DateTime.Parse(legacyDataRange.EndDate.Value).AddDays(2));
                    }
                    catch (Exception ex)
                    {
                        throw new ArgumentException($"Legacy date range {legacyDataRange.Id} can not be converted.", ex);
                    }
                }
                else
                {
                    throw new ArgumentException($"Legacy date range {legacyDataRange.Id} can not be converted. StartDate.Type is unknown");
                }
            }

            // The whole index is read, including entries from earlier runs, so every non-reserved
            // report in it is processed again.
            var reportMetadataList = JsonConvert.DeserializeObject<ReportTemplateService.Models.ReportMetadata[]>(File.ReadAllText(MetaDataFilePath));
            foreach (var metadata in reportMetadataList)
            {
                if (ReportNameHelper.IsReservedNames(metadata.Name))
                {
                    // Skip built-in reports because there is no legacy data range in those reports
                    continue;
                }
                try
                {
                    SavedReport report;
                    using (var fileStream = new FileStream(Path.Combine(StoreRootPath, $"{metadata.Id}.xml"), FileMode.Open))
                    {
                        report = Serializer.Deserialize(fileStream) as SavedReport;
                    }
                    // Reports older than version 2 are converted in memory before the date
                    // criteria are attached.
                    if (report.Version < 2)
                    {
                        ReportTemplateService.LegacyReportConverter.Convert(report, true);
                    }
                    // Find data range from config.json
                    var legacyDataSource = Profiles.First(it => it.DataSource.FullId == metadata.DataSource).DataSource as RepositorySource;
                    // A legacy repository matches by name and server. If the lookup above finds no
                    // profile, it throws and the report is skipped. With no matching node or no
                    // ranges, the report is saved again with only the version conversion applied.
                    var legacyDataSourceNode = Array.Find(LegacyConfig.RepositoryList, it => legacyDataSource.Name == it.Name && legacyDataSource.ServerName == it.Server);
                    if (legacyDataSourceNode?.DateRanges != null && legacyDataSourceNode.DateRanges.Length > 0)
                    {
                        // Select is lazy, so parse errors surface inside the foreach below and
                        // abandon this report.
                        var criterions = legacyDataSourceNode.DateRanges.Select(ParseLegacyDateRange);
                        var eventTimeCriterionSetNode = new CriterionSetNode { DatafieldId = "eventTime" };
                        // This tracks the smallest start over all ranges, and it is only used when
                        // there is more than one range.
                        var earliestBeginTime = DateTime.MaxValue;
                        var dateCriterionNodes = new List<CriterionNode>();
                        foreach (var legacyCriterionInfo in criterions)
                        {
                            // Add data range from config.json
                            var dataRangeCriterionNode = new CriterionNode
                            {
                                CriterionDef = new CriterionDefNode
                                {
                                    Type = CriterionType.IN_DATE_RANGE.ToString(),
                                },
                                Operands = new[] {
                                    new OperandNode
                                    {
                                        // Relative ranges become a date-age operand, and absolute
                                        // ranges become an explicit start-to-end operand.
                                        Value = legacyCriterionInfo.Item1 ? LegacyReportConverter.GetDateAgeOperand("eventTime", legacyCriterionInfo.Item2) : LegacyReportConverter.GetDateRangeOperand("eventTime", legacyCriterionInfo.Item3, legacyCriterionInfo.Item4)
                                    }
                                }
                            };
                            if (legacyCriterionInfo.Item3 < earliestBeginTime)
                            {
                                earliestBeginTime = legacyCriterionInfo.Item3;
                            }
                            dateCriterionNodes.Add(dataRangeCriterionNode);
                        }

                        // With ranges -7d and -30d, the pre-criterion begins at the -30d start,
                        // and the two ranges go into the normal criteria as one eventTime set.
                        if (dateCriterionNodes.Count > 0)
                        {
                            // Add begin date to the whole criteria
                            if (dateCriterionNodes.Count == 1)
                            {
                                // There is 1 data range only
                                eventTimeCriterionSetNode.Criterions = dateCriterionNodes.ToArray();
                                // Any existing pre-criterion set is replaced rather than merged.
                                report.WholeCriteria.PreCriterionSet = new[] { eventTimeCriterionSetNode };
                            }
                            else
                            {
                                // There are more than 1 data range, therefore use the earliest begin date for pre criterion and add others to normal criterion
                                eventTimeCriterionSetNode.Criterions = new[] {
                                    new CriterionNode
                                    {
                                        CriterionDef = new CriterionDefNode
                                        {
                                            Type = CriterionType.IN_DATE_RANGE.ToString(),
                                        },
                                        Operands = new[] {
                                            new OperandNode
                                            {
                                                Value = LegacyReportConverter.GetDateBeginOperand("eventTime", earliestBeginTime)
                                            }
                                        }
                                    }
                                };
                                report.WholeCriteria.PreCriterionSet = new[] { eventTimeCriterionSetNode };

                                // Avoid contradiction regarding to eventTime criterions
                                if (report.WholeCriteria.CriterionSet == null || !report.WholeCriteria.CriterionSet.Any(it => it.DatafieldId == "eventTime"))
                                {
                                    var criterionSetNodeToAdd = new CriterionSetNode { DatafieldId = "eventTime", Criterions = dateCriterionNodes.ToArray() };
                                    // The new set is appended to the existing sets, or it becomes
                                    // the only set when there were none.
                                    report.WholeCriteria.CriterionSet = report.WholeCriteria.CriterionSet == null ? new[] { criterionSetNodeToAdd } : report.WholeCriteria.CriterionSet.Append(criterionSetNodeToAdd).ToArray();
                                }
                            }
                        }
                    }
                    // Save to file
                    using (var writer = XmlWriter.Create(Path.Combine(StoreRootPath, $"{metadata.Id}.xml"), XmlSettings))
                    {
                        // The converted report overwrites the same id-named file it was read from.
                        Serializer.Serialize(writer, report);
                    }
                }
                catch (Exception ex)
                {
                    // The log names the report and its id, and the loop continues with the next
                    // entry.
                    LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.DebugGeneralException, ex, new[] { $"Failed to convert report content. Name: {metadata.Name}. Id: {metadata.Id}." }));
                    // Ignore the convert failure
                    continue;
                }
            }
        }
    }
}
