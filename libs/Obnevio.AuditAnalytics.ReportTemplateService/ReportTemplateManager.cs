/*
 * Keeps saved reports and drafts on local disk: each root has an index file listing the metadata,
 * and each report's content is an XML file named by its id. Every index change goes through
 * Update, which holds the instance lock while it reads the list, runs the caller's change and
 * writes the list back. ReadMetadata takes the same lock, which is reentrant, so calling it inside
 * Update does not block. Content files are touched outside that lock unless the change given to
 * Update handles them, as InitDefaultReports does.
 */
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Obnevio.AuditAnalytics.ReportTemplateService
{
    /// <summary>
    /// The local report store: a folder holding reports_metadata.json (the index) and one
    /// {Id}.xml per report, with drafts likewise under drafts/.
    /// </summary>
    public sealed class ReportTemplateManager : IReportTemplateManagement
    {
        /// <summary>
        /// The predefined reports, one folder per schema id.
        /// </summary>
        public static string DefaultReportPath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultReports");

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SavedReport));

        private static readonly XmlWriterSettings XmlSettings = new XmlWriterSettings { Indent = true };

        private readonly object locker = new object();

        public string DataFolder { get; }

        public ReportTemplateManager(string dataFolder)
        {
            DataFolder = dataFolder;
        }

        private string Root(bool isDraft) => isDraft ? Path.Combine(DataFolder, "drafts") : DataFolder;

        private string ContentFile(bool isDraft, string id) => Path.Combine(Root(isDraft), id + ".xml");

        internal List<ReportMetadata> ReadMetadata(bool isDraft)
        {
            var file = Path.Combine(Root(isDraft), "reports_metadata.json");
            lock (locker)
            {
                // A missing index and one whose JSON is null both give an empty list, so callers
                // get a list they can add to.
                return File.Exists(file) ? JsonConvert.DeserializeObject<List<ReportMetadata>>(File.ReadAllText(file)) ?? new List<ReportMetadata>() : new List<ReportMetadata>();
            }
        }

        /// <summary>
        /// Reads the index, lets change alter it and the content files, and writes it back, all
        /// under one lock. When change throws, nothing is written.
        /// </summary>
        internal T Update<T>(bool isDraft, Func<List<ReportMetadata>, T> change)
        {
            lock (locker)
            {
                var list = ReadMetadata(isDraft);
                var result = change(list);
                // The root is created only after change returns, so a change that writes files
                // into it has to create the folder itself.
                Directory.CreateDirectory(Root(isDraft));
                using (var saver = new SafeFileSaver(Path.Combine(Root(isDraft), "reports_metadata.json")))
                {
                    File.WriteAllText(saver.FileToWrite, JsonConvert.SerializeObject(list));
                    saver.FinishWriteToNewFile();
                }
                return result;
            }
        }

        internal SavedReport ReadContent(bool isDraft, string id)
        {
            // XmlReader.Create throws when no content file exists for the id.
            using var reader = XmlReader.Create(ContentFile(isDraft, id));
            return Serializer.Deserialize(reader) as SavedReport;
        }

        internal void WriteContent(bool isDraft, string id, SavedReport report)
        {
            Directory.CreateDirectory(Root(isDraft));
            // Creating the writer replaces any existing file for the same id.
            using var writer = XmlWriter.Create(ContentFile(isDraft, id), XmlSettings);
            Serializer.Serialize(writer, report);
        }

        internal void DeleteContent(bool isDraft, string id)
        {
            File.Delete(ContentFile(isDraft, id));
        }

        public Task<bool> InitDefaultReports(string profileId, string schemaId, CancellationToken cancellationToken = default)
        {
            var folder = Path.Combine(DefaultReportPath, schemaId ?? string.Empty);
            // A null schema id makes the folder DefaultReportPath itself; a missing folder gives
            // no files, yet Update still writes the index.
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0];
            Update(false, list =>
            {
                foreach (var file in files)
                {
                    var name = Path.GetFileNameWithoutExtension(file);
                    // A predefined report is skipped when the same data source already has an
                    // ownerless entry with that name in any letter case, e.g. Deletions.xml
                    // against an existing "deletions", so running this again adds only files that
                    // are new.
                    if (list.Any(m => m.DataSource == profileId && string.IsNullOrEmpty(m.Owner) && string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }
                    var metadata = new ReportMetadata { Id = Guid.NewGuid().ToString(), Name = name, DataSource = profileId, IsPublic = true, LastModifiedTime = DateTime.UtcNow };
                    // Needed before the copy because Update creates the folder only after this
                    // change returns; the fresh Guid name keeps File.Copy from meeting an existing
                    // file.
                    Directory.CreateDirectory(DataFolder);
                    File.Copy(file, ContentFile(false, metadata.Id));
                    list.Add(metadata);
                }
                return true;
            });
            // The method is not async, so an I/O error from Update is thrown straight to the
            // caller rather than inside the returned task.
            return Task.FromResult(true);
        }

        public Task<bool> MigrateReports(string profileId, string fromVersion, CancellationToken cancellationToken = default)
        {
            foreach (var metadata in ReadMetadata(false).Where(m => m.DataSource == profileId))
            {
                var report = ReadContent(false, metadata.Id);
                // Only reports before version 2 are rewritten, and always with the on-premises
                // conversion, so a version 1 report is saved as version 3 with schema
                // "commonSchema".
                if (report.Version < 2)
                {
                    WriteContent(false, metadata.Id, LegacyReportConverter.Convert(report, true));
                }
            }
            return Task.FromResult(true);
        }

        public Task<int> MoveReports(string profileId, string newProfileId, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Update(false, list =>
            {
                // ToArray fixes the matches before DataSource changes; only the index is edited,
                // since content files are named by id alone. With no match the count is 0 and the
                // index is still rewritten.
                var moving = list.Where(m => m.DataSource == profileId).ToArray();
                foreach (var metadata in moving)
                {
                    metadata.DataSource = newProfileId;
                }
                return moving.Length;
            }));
        }
    }
}
