// Stand-in for the full-text search engine client library (Obnevio.FTSClient): FtsClient, whose engine is a store of files on this machine.
// Setting: environment variable FTS_STANDIN_ROOT names the store folder (default: <temp dir>/obnevio-fts-standin). It holds the catalog
// list (catalogs.json), each catalog's indexed records, templates and key-values (data/<catalog id>/) and search results (results/).
// Every process on the machine using this library (import service, report service) shares it under a lock file; the host and port a
// client is started with select nothing on the network. A catalog's own path is only created, checked and matched on attach.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Newtonsoft.Json.Linq;
using Obnevio.SearchUtility;
using Obnevio.SearchUtility.Pooling;

namespace Obnevio.FTSClient
{
    public sealed class FtsClient
    {
        private const string NotFound = "C0008084", NotRunning = "C00080A9", NoTemplate = "C000846C", CatalogExists = "C000807D",
            PathNotCreated = "C000834F", PathInUse = "C0008350", PathNotExist = "C0008043", NoCatalogAtPath = "800084C3",
            PathFormatInvalid = "C00082AA", Duplicated = "C000833B", NoPermission = "C0008339", RecordNotParsed = "C0008F01",
            ResultNotFound = "C0008F03", ResultOutdated = "C0008F04";

        private const int ActiveArchiveId = 16776961;
        private static readonly int[] ApiVersions = { 9, 10 };
        private const string BinaryVersion = "11.0.0.0";

        private readonly FtsClientStartInfo startInfo;

        internal FtsClient(FtsClientStartInfo startInfo)
        {
            this.startInfo = startInfo;
        }

        /// <summary>There is no wire, so the headers go nowhere; the scope is a real one without a channel.</summary>
        public OperationContextScope GetOperationContextScope(IDictionary<string, string> headers) => new OperationContextScope((OperationContext)null);

        public FtsVersion GetDetailedVersion() => Run(_ => new FtsVersion { ApiVersion = ApiVersions, BinaryVersion = BinaryVersion });

        public EngineStatus GetEngineStatus() => Run(_ => EngineStatus.Running);

        public CatalogInfo[] ListCatalogs(string catalogId = null)
            => Run(list => list.Where(c => !c.Detached && (catalogId == null || Same(c.ID, catalogId))).Select(Info).ToArray());

        public CatalogInfo GetCatalogInfo(string catalog) => Run(list => Info(Find(list, catalog, true)));

        public CatalogInfo GetCatalogDetailInfo(string catalog) => GetCatalogInfo(catalog);

        public CatalogConfig GetCatalogConfig(string catalog) => Run(list =>
        {
            var c = Find(list, catalog);
            return new CatalogConfig { ID = Guid.TryParse(c.ID, out var id) ? id : null, Name = c.Name, Path = c.Path, Language = c.Language, IsAutoArchiving = c.IsAutoArchiving };
        });

        public void SetCatalogConfig(string catalog, CatalogConfig config) => Change(list =>
        {
            var c = Find(list, catalog);
            if (list.Any(o => o != c && !o.Detached && Same(o.Name, config.Name))) throw Fault(CatalogExists, $"A catalog named '{config.Name}' exists.");
            c.Name = config.Name ?? c.Name;
            c.Language = config.Language;
            c.IsAutoArchiving = config.IsAutoArchiving;
        });

        public string CreateCatalog(CatalogConfig config) => Run(list =>
        {
            var id = (config.ID ?? Guid.NewGuid()).ToString("D");
            if (list.Any(c => !c.Detached && (Same(c.ID, id) || Same(c.Name, config.Name)))) throw Fault(CatalogExists, $"Catalog '{config.Name}' ({id}) exists.");
            var detached = list.FirstOrDefault(c => Same(c.ID, id));
            AddCatalog(list, new CatalogEntry { ID = id, Name = config.Name, Path = config.Path, Language = config.Language, IsAutoArchiving = config.IsAutoArchiving });
            if (detached != null)
            {
                // The detached catalog of this id keeps its data under an id of its own, to be attached again from its path.
                detached.ID = Guid.NewGuid().ToString("D");
                Directory.Move(Store.DataDir(id), Store.DataDir(detached.ID));
                Directory.CreateDirectory(Store.DataDir(id));
            }
            return id;
        }, true);

        /// <summary>The shadow is an empty catalog named and placed after the original with ".migration", to be swapped with it.</summary>
        public string CreateShadowCatalog(string originalCatalogId) => Run(list =>
        {
            var o = Find(list, originalCatalogId);
            var shadow = new CatalogEntry
            {
                ID = Guid.NewGuid().ToString("D"), Name = o.Name + ".migration", Path = o.Path + ".migration", Language = o.Language,
                IsAutoArchiving = o.IsAutoArchiving, AgeLimit = o.AgeLimit, Postponement = o.Postponement, ShadowOf = o.ID,
            };
            if (list.Any(c => !c.Detached && Same(c.Name, shadow.Name))) throw Fault(CatalogExists, $"Catalog '{shadow.Name}' exists.");
            AddCatalog(list, shadow);
            return shadow.ID;
        }, true);

        public void StartCatalog(string catalog) => Change(list => Find(list, catalog).Status = CatalogStatus.Running);

        public void StopCatalog(string catalog) => Change(list => Find(list, catalog).Status = CatalogStatus.Stopped);

        /// <summary>Drops what is indexed: records, templates and key-values; the catalog and its settings stay.</summary>
        public void DeleteIndexFiles(string catalog) => Change(list =>
        {
            var c = Find(list, catalog);
            Store.DeleteDir(Store.DataDir(c.ID));
            Directory.CreateDirectory(Store.DataDir(c.ID));
            c.Generation++;
        });

        public void DeleteCatalog(string catalog) => Change(list =>
        {
            var c = Find(list, catalog);
            list.Remove(c);
            Store.DeleteDir(Store.DataDir(c.ID));
            if (Directory.Exists(c.Path) && !Directory.EnumerateFileSystemEntries(c.Path).Any()) Directory.Delete(c.Path);
        });

        /// <summary>A detached catalog keeps its data but is unknown to every call until attached again from its path.</summary>
        public void DetachCatalog(string catalog) => Change(list =>
        {
            var c = Find(list, catalog);
            c.Detached = true;
            c.Status = CatalogStatus.Stopped;
        });

        /// <summary>Attaches the detached catalog whose path is catalogPath, under catalogId and catalogName when given; with validateOnly it only checks.</summary>
        public void AttachCatalog(string catalogId, string catalogPath, string catalogName, string language = null, bool validateOnly = false) => Run(list =>
        {
            string path;
            try { path = FullPath(catalogPath); }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException) { throw Fault(PathFormatInvalid, ex.Message); }
            if (!Directory.Exists(path)) throw Fault(PathNotExist, $"'{catalogPath}' does not exist.");
            var c = list.FirstOrDefault(e => SamePath(e.Path, path)) ?? throw Fault(NoCatalogAtPath, $"No catalog is at '{catalogPath}'.");
            bool otherId = !string.IsNullOrEmpty(catalogId) && !Same(catalogId, c.ID);
            if (!c.Detached || (otherId && list.Any(e => Same(e.ID, catalogId))) || list.Any(e => e != c && !e.Detached && Same(e.Name, catalogName)))
                throw Fault(Duplicated, $"The catalog at '{catalogPath}' is attached already.");
            if (validateOnly) return false;
            if (otherId)
            {
                Directory.Move(Store.DataDir(c.ID), Store.DataDir(catalogId));
                c.ID = catalogId;
            }
            c.Detached = false;
            c.Status = CatalogStatus.Stopped;
            c.Name = string.IsNullOrEmpty(catalogName) ? c.Name : catalogName;
            c.Language = language ?? c.Language;
            return true;
        }, !validateOnly);

        /// <summary>Checks that files can be written in the folder, or in its nearest existing parent when it does not exist yet.</summary>
        public void CheckFolderPermission(string folderPath)
        {
            try
            {
                var dir = FullPath(folderPath);
                while (!Directory.Exists(dir)) dir = Path.GetDirectoryName(dir) ?? throw new DirectoryNotFoundException(folderPath);
                var probe = Path.Combine(dir, ".fts-permission-" + Guid.NewGuid().ToString("N"));
                File.WriteAllBytes(probe, Array.Empty<byte>());
                File.Delete(probe);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw Fault(NoPermission, $"No write access to '{folderPath}': {ex.Message}");
            }
        }

        public void SwapIndexFiles(string originalCatalogId, string shadowCatalogId) => Change(list => Swap(Find(list, originalCatalogId), Find(list, shadowCatalogId)));

        /// <summary>Swaps with the original's shadow and tags both, so the swap can be rolled back until the tags are cleaned up.</summary>
        public void SwapWithShadowIndexFiles(string originalCatalogId, string shadowCatalogId) => Change(list =>
        {
            var o = Find(list, originalCatalogId);
            var s = Find(list, shadowCatalogId);
            if (!Same(s.ShadowOf, o.ID)) throw Fault(Constants.IllegalCatalogOperation, $"'{shadowCatalogId}' is not a shadow of '{originalCatalogId}'.");
            Swap(o, s);
            o.SwappedWith = s.ID;
            s.SwappedWith = o.ID;
        });

        /// <summary>Undoes a tagged swap; without one there is nothing to undo.</summary>
        public void RollbackShadowIndexFiles(string originalCatalogId, string shadowCatalogId) => Change(list =>
        {
            var o = Find(list, originalCatalogId);
            var s = Find(list, shadowCatalogId);
            if (!Same(o.SwappedWith, s.ID)) return;
            Swap(o, s);
            o.SwappedWith = s.SwappedWith = null;
        });

        public void CleanUpIndexFilesTag(string catalog) => Change(list => Find(list, catalog).SwappedWith = null);

        public long GetIndexFilesSize(string catalog) => Run(list =>
        {
            var dir = new DirectoryInfo(Store.DataDir(Find(list, catalog).ID));
            return dir.Exists ? dir.EnumerateFiles("*", System.IO.SearchOption.AllDirectories).Sum(f => f.Length) : 0L;
        });

        /// <summary>Indexing is done within the call, so nothing is ever pending.</summary>
        public long GetPendingNumber(string catalog) => Run(list =>
        {
            Find(list, catalog, true);
            return 0L;
        });

        /// <summary>The only node is the one this client was started for.</summary>
        public HighAvailabilityCatalogConfig GetHighAvailabilityCatalogConfig(string catalog) => Run(list =>
        {
            Find(list, catalog);
            return new HighAvailabilityCatalogConfig { Nodes = new[] { new CatalogNode { ConnectionInfo = new NodeConnectionInfo { Host = startInfo.Host } } } };
        });

        public void SetAutoArchivingOption(string catalog, AutoArchivingOption option) => Change(list =>
        {
            var c = Find(list, catalog);
            c.AgeLimit = option?.AgeLimit;
            c.Postponement = option?.Postponement;
        });

        public AutoArchivingOption GetAutoArchivingOption(string catalog) => Run(list =>
        {
            var c = Find(list, catalog);
            return new AutoArchivingOption { AgeLimit = c.AgeLimit, Postponement = c.Postponement };
        });

        /// <summary>
        /// One archive per calendar month (id yyyyMM, EndDate the next month's start) for records whose timestamp is before the
        /// current month, oldest first; then the active index (ActiveArchiveId) with the rest.
        /// </summary>
        public AutoArchivingIndexState[] ListAutoArchivingCatalogIndexStates(string catalog) => Run(list =>
        {
            var docs = Store.ReadDocs(Find(list, catalog).ID);
            var now = DateTime.UtcNow;
            var current = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            var months = docs.Select(d => Search.ParseDate(d.Ts)?.UtcDateTime)
                .Select(t => t < current ? new DateTime(t.Value.Year, t.Value.Month, 1, 0, 0, 0, DateTimeKind.Utc) : (DateTime?)null)
                .GroupBy(m => m).ToList();
            return months.Where(g => g.Key != null).OrderBy(g => g.Key)
                .Select(g => new AutoArchivingIndexState { ArchiveID = g.Key.Value.Year * 100 + g.Key.Value.Month, EndDate = g.Key.Value.AddMonths(1), DocumentCount = g.LongCount() })
                .Append(new AutoArchivingIndexState { ArchiveID = ActiveArchiveId, DocumentCount = months.Where(g => g.Key == null).Sum(g => g.LongCount()) })
                .ToArray();
        });

        public void KVStore(string catalog, string key, Stream value)
        {
            using var buffer = new MemoryStream();
            if (value.CanSeek) value.Position = 0;
            value.CopyTo(buffer);
            Run(list =>
            {
                var file = Store.KvFile(Find(list, catalog).ID);
                var kv = Store.Read(file, new Dictionary<string, byte[]>());
                kv[key] = buffer.ToArray();
                Store.Write(file, kv);
                return true;
            });
        }

        /// <summary>An unknown key gives an empty stream.</summary>
        public Stream KVRetrieve(string catalog, string key) => Run(list =>
        {
            var kv = Store.Read(Store.KvFile(Find(list, catalog).ID), new Dictionary<string, byte[]>());
            return (Stream)new MemoryStream(kv.TryGetValue(key, out var value) ? value : Array.Empty<byte>());
        });

        public bool IsHighlevelIndexingTemplateExist(string catalog, string templateName)
            => Run(list => Store.Templates(Find(list, catalog).ID).ContainsKey(templateName));

        /// <summary>Not applied when the template has no name or rules, or one of that name exists and overwrite is false.</summary>
        public HighlevelIndexingTemplateResult CreateHighlevelIndexingTemplate(string catalog, HighlevelIndexingTemplateWrapperForSet template, bool overwrite) => Run(list =>
        {
            var id = Find(list, catalog).ID;
            var templates = Store.Templates(id);
            var name = template?.HighlevelIndexingTemplate?.Name;
            bool applied = !string.IsNullOrEmpty(name) && template.HighlevelIndexingTemplate.DocumentRules?.ContentRules != null && (overwrite || !templates.ContainsKey(name));
            if (applied)
            {
                templates[name] = template;
                Store.Write(Store.TemplatesFile(id), templates);
            }
            return new HighlevelIndexingTemplateResult { HighlevelIndexingSetConfigResult = new HighlevelIndexingSetConfigResult { Applied = applied } };
        });

        public HighlevelIndexingFieldMetadata[] ListHighlevelIndexingMetadata(string catalog) => Run(list =>
            Store.Templates(Find(list, catalog).ID).Values
                .SelectMany(t => t.HighlevelIndexingMetadataFields ?? Array.Empty<HighlevelIndexingFieldMetadataUpdate>())
                .Select(m => m?.Field).Where(f => f?.FriendlyName != null)
                .GroupBy(f => f.FriendlyName, StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToArray());

        /// <summary>
        /// Stores the records (JSON objects, UTF-16) read by their templates and returns how many were added. A record with an id
        /// replaces the stored one of that id. With parseErrorAction "Skip" a record that is not a JSON object is left out,
        /// otherwise it fails the call. priority, timeoutSeconds, commit and asynchronous change nothing here: indexing is
        /// always done and committed within the call.
        /// </summary>
        public long IndexStreamedProperties(string catalogId, PropertyRecord[] records, int priority, int timeoutSeconds, bool commit, bool asynchronous, string parseErrorAction) => Run(list =>
        {
            var id = Find(list, catalogId, true).ID;
            var templates = Store.Templates(id);
            var missing = records.FirstOrDefault(r => r.TemplateName == null || !templates.ContainsKey(r.TemplateName));
            if (missing != null) throw Fault(NoTemplate, $"Catalog '{catalogId}' has no indexing template '{missing.TemplateName}'.");
            var nextFile = Store.NextIdFile(id);
            var next = Store.Read(nextFile, 1L);
            var added = new List<StoredDoc>();
            foreach (var record in records)
            {
                JObject doc;
                try { doc = Store.ReadRecord(record.Content); }
                catch (Newtonsoft.Json.JsonException) when (string.Equals(parseErrorAction, "Skip", StringComparison.OrdinalIgnoreCase)) { continue; }
                catch (Newtonsoft.Json.JsonException ex) { throw Fault(RecordNotParsed, ex.Message); }
                var timestampPath = templates[record.TemplateName].HighlevelIndexingTemplate.DocumentRules.TimestampPath;
                added.Add(new StoredDoc { Id = record.Id ?? next, Template = record.TemplateName, Ts = FieldSet.Leaves(doc, timestampPath).FirstOrDefault(), Doc = doc });
                next = Math.Max(next, added[^1].Id) + 1;
            }
            Store.AddDocs(id, added, records.Any(r => r.Id != null));
            Store.Write(nextFile, next);
            return (long)added.Count;
        });

        /// <summary>Runs the query over the catalog's records and keeps the ids of the hits, in order, under the returned result id.</summary>
        public string AdvancedCreateSearchResult(string catalog, FtsQuery query) => Run(list =>
        {
            var c = Find(list, catalog, true);
            var ids = Search.Run(new FieldSet(Store.Templates(c.ID).Values), Store.ReadDocs(c.ID), query);
            var resultId = Guid.NewGuid().ToString("N");
            Store.Write(Store.ResultFile(resultId), new StoredResult { Catalog = c.ID, Generation = c.Generation, Ids = ids });
            return resultId;
        });

        /// <summary>One page of a kept result: the requested fields (all when none) of each hit from StartPos, at most MaxCount hits.</summary>
        public HighlevelSearchResult PostGetHighlevelSearchResult(string resultId, GetSearchResultOptions options) => Run(list =>
        {
            var result = Store.Read<StoredResult>(ResultPath(resultId), null) ?? throw Fault(ResultNotFound, $"Search result '{resultId}' does not exist.");
            var c = list.FirstOrDefault(e => !e.Detached && Same(e.ID, result.Catalog)) ?? throw Fault(NotFound, $"Catalog '{result.Catalog}' does not exist.");
            if (c.Status != CatalogStatus.Running) throw Fault(NotRunning, $"Catalog '{c.Name}' is not running.");
            if (c.Generation != result.Generation) throw Fault(ResultOutdated, $"The index files of '{c.Name}' changed after search result '{resultId}' was made.");
            var fields = new FieldSet(Store.Templates(c.ID).Values);
            var names = options?.DetailedOptions?.ResultPayloadOptions?.Select(p => p?.FriendlyName).Where(n => n != null).ToArray();
            if (names == null || names.Length == 0) names = fields.Names.ToArray();
            var page = result.Ids.Skip(Math.Max(options?.StartPos ?? 0, 0)).Take(Math.Max(options?.MaxCount ?? int.MaxValue, 0)).ToHashSet();
            var docs = Store.ReadDocs(c.ID).Where(d => page.Contains(d.Id)).ToDictionary(d => d.Id);
            return new HighlevelSearchResult
            {
                TotalDocumentNum = result.Ids.Length,
                DocumentsOrDefault = result.Ids.Where(docs.ContainsKey).Where(page.Contains).Select(i => new HighlevelSearchResultOfDocument
                {
                    ContentsOrDefault = names.Select(n => new HighlevelSearchResultOfContent { FriendlyName = n, TextContent = fields.Read(docs[i].Doc, n).Content })
                        .Where(content => content.TextContent != null).ToArray(),
                }).ToArray(),
            };
        });

        public void DeleteSearchResult(string resultId) => Run(_ =>
        {
            var file = ResultPath(resultId);
            if (!File.Exists(file)) throw Fault(ResultNotFound, $"Search result '{resultId}' does not exist.");
            File.Delete(file);
            return true;
        });

        internal static FaultException<FtsFaultContract> Fault(string errorId, string message)
            => new FaultException<FtsFaultContract>(new FtsFaultContract { ErrorId = errorId, Message = message, ErrorSource = nameof(FtsClient) }, new FaultReason(message));

        private T Run<T>(Func<List<CatalogEntry>, T> action, bool save = false) => Store.Locked(startInfo.Timeout > 0 ? startInfo.Timeout : 60000, () =>
        {
            var list = Store.Read(Store.CatalogsFile, new List<CatalogEntry>());
            var result = action(list);
            if (save) Store.Write(Store.CatalogsFile, list);
            return result;
        });

        private void Change(Action<List<CatalogEntry>> action) => Run(list =>
        {
            action(list);
            return true;
        }, true);

        private static CatalogEntry Find(List<CatalogEntry> list, string catalog, bool running = false)
        {
            var c = list.FirstOrDefault(e => !e.Detached && Same(e.ID, catalog)) ?? list.FirstOrDefault(e => !e.Detached && Same(e.Name, catalog))
                ?? throw Fault(NotFound, $"Catalog '{catalog}' does not exist.");
            if (running && c.Status != CatalogStatus.Running) throw Fault(NotRunning, $"Catalog '{c.Name}' is not running.");
            return c;
        }

        private static CatalogInfo Info(CatalogEntry c) => new CatalogInfo { ID = c.ID, Name = c.Name, Status = c.Status };

        /// <summary>Creates the catalog's folder at its path (which no other catalog may use) and its data folder in the store.</summary>
        private static void AddCatalog(List<CatalogEntry> list, CatalogEntry entry)
        {
            try
            {
                entry.Path = FullPath(entry.Path);
                if (list.Any(c => SamePath(c.Path, entry.Path))) throw Fault(PathInUse, $"Another catalog is at '{entry.Path}'.");
                Directory.CreateDirectory(entry.Path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw Fault(PathNotCreated, $"Catalog folder '{entry.Path}' cannot be created: {ex.Message}");
            }
            Directory.CreateDirectory(Store.DataDir(entry.ID));
            list.Add(entry);
        }

        private static void Swap(CatalogEntry a, CatalogEntry b)
        {
            var (dirA, dirB) = (Directory.CreateDirectory(Store.DataDir(a.ID)).FullName, Directory.CreateDirectory(Store.DataDir(b.ID)).FullName);
            Directory.Move(dirA, dirA + ".swap");
            Directory.Move(dirB, dirA);
            Directory.Move(dirA + ".swap", dirB);
            foreach (var c in new[] { a, b })
            {
                c.Status = CatalogStatus.Stopped;
                c.Generation++;
            }
        }

        private static string ResultPath(string resultId)
            => Guid.TryParseExact(resultId, "N", out _) ? Store.ResultFile(resultId) : throw Fault(ResultNotFound, $"Search result '{resultId}' does not exist.");

        private static string FullPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !Path.IsPathRooted(path)) throw new ArgumentException($"'{path}' is not an absolute path.");
            return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        }

        private static bool SamePath(string a, string b) => a != null && b != null && string.Equals(FullPath(a), FullPath(b), StringComparison.Ordinal);

        private static bool Same(string a, string b) => a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }
}
