// Stand-in for the full-text search engine client library (Obnevio.FTSClient): the engine's files under FTS_STANDIN_ROOT (see FtsClient.cs).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obnevio.SearchUtility;

namespace Obnevio.FTSClient
{
    internal sealed class CatalogEntry
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Language { get; set; }
        public bool IsAutoArchiving { get; set; }
        public CatalogStatus Status { get; set; }
        public bool Detached { get; set; }
        public string ShadowOf { get; set; }
        public string SwappedWith { get; set; }
        public int? AgeLimit { get; set; }
        public int? Postponement { get; set; }
        /// <summary>Changes whenever the index files are replaced or dropped, which outdates earlier search results.</summary>
        public int Generation { get; set; }
    }

    internal sealed class StoredDoc
    {
        public long Id { get; set; }
        public string Template { get; set; }
        public string Ts { get; set; }
        public JObject Doc { get; set; }
    }

    internal sealed class StoredResult
    {
        public string Catalog { get; set; }
        public int Generation { get; set; }
        public long[] Ids { get; set; }
    }

    internal static class Store
    {
        private static readonly object Gate = new object();
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        internal static string Root => Environment.GetEnvironmentVariable("FTS_STANDIN_ROOT") is { Length: > 0 } root ? root : Path.Combine(Path.GetTempPath(), "obnevio-fts-standin");
        internal static string CatalogsFile => Path.Combine(Root, "catalogs.json");
        internal static string DataDir(string catalogId) => Path.Combine(Root, "data", catalogId);
        internal static string RecordsFile(string catalogId) => Path.Combine(DataDir(catalogId), "records.jsonl");
        internal static string TemplatesFile(string catalogId) => Path.Combine(DataDir(catalogId), "templates.json");
        internal static string KvFile(string catalogId) => Path.Combine(DataDir(catalogId), "kv.json");
        internal static string NextIdFile(string catalogId) => Path.Combine(DataDir(catalogId), "next-id.json");
        internal static string ResultFile(string resultId) => Path.Combine(Root, "results", resultId + ".json");

        /// <summary>
        /// Runs the action holding the store's lock file, waiting for it at most timeoutMs. A store that cannot be used is an
        /// engine that is not running; a lock not had in time or a failing file is an internal fault.
        /// </summary>
        internal static T Locked<T>(int timeoutMs, Func<T> action)
        {
            lock (Gate)
            {
                var root = Root;
                try { Directory.CreateDirectory(root); }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) { throw FtsClient.Fault(Constants.EngineIsNotRunning, ex.Message); }
                var waited = Stopwatch.StartNew();
                FileStream lockFile = null;
                while (lockFile == null)
                {
                    try { lockFile = new FileStream(Path.Combine(root, ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
                    catch (IOException) when (waited.ElapsedMilliseconds < timeoutMs) { Thread.Sleep(20); }
                    catch (IOException ex) { throw FtsClient.Fault(Constants.InternalException, "The engine store stayed busy: " + ex.Message); }
                }
                using (lockFile)
                {
                    try { return action(); }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is JsonException) { throw FtsClient.Fault(Constants.InternalException, ex.Message); }
                }
            }
        }

        internal static T Read<T>(string file, T fallback) => File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file), Settings) ?? fallback : fallback;

        internal static void Write(string file, object value) => WriteText(file, JsonConvert.SerializeObject(value));

        internal static Dictionary<string, HighlevelIndexingTemplateWrapperForSet> Templates(string catalogId)
            => new Dictionary<string, HighlevelIndexingTemplateWrapperForSet>(Read(TemplatesFile(catalogId), new Dictionary<string, HighlevelIndexingTemplateWrapperForSet>()), StringComparer.OrdinalIgnoreCase);

        internal static List<StoredDoc> ReadDocs(string catalogId)
        {
            var file = RecordsFile(catalogId);
            return File.Exists(file) ? File.ReadLines(file).Where(l => l.Length > 0).Select(l => JsonConvert.DeserializeObject<StoredDoc>(l, Settings)).ToList() : new List<StoredDoc>();
        }

        /// <summary>Appends the documents; with replace, stored documents of the same ids are dropped first.</summary>
        internal static void AddDocs(string catalogId, List<StoredDoc> docs, bool replace)
        {
            var file = RecordsFile(catalogId);
            Directory.CreateDirectory(DataDir(catalogId));
            if (!replace)
            {
                File.AppendAllLines(file, docs.Select(d => JsonConvert.SerializeObject(d)));
                return;
            }
            var ids = docs.Select(d => d.Id).ToHashSet();
            var kept = ReadDocs(catalogId).Where(d => !ids.Contains(d.Id)).Concat(docs).OrderBy(d => d.Id);
            WriteText(file, string.Concat(kept.Select(d => JsonConvert.SerializeObject(d) + "\n")));
        }

        /// <summary>Reads one record: a JSON object in UTF-16 (or the encoding its byte order mark names), dates kept as written.</summary>
        internal static JObject ReadRecord(Stream content)
        {
            if (content.CanSeek) content.Position = 0;
            using var reader = new StreamReader(content, Encoding.Unicode, true, 4096, leaveOpen: true);
            using var json = new JsonTextReader(reader) { DateParseHandling = DateParseHandling.None };
            return JObject.Load(json);
        }

        internal static void DeleteDir(string dir)
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        private static void WriteText(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var temp = file + ".tmp";
            File.WriteAllText(temp, text);
            File.Move(temp, file, true);
        }
    }
}
