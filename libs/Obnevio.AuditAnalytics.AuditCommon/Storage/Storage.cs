using System;
using System.Collections.Concurrent;
using System.IO;

namespace Obnevio.AuditAnalytics.AuditCommon.Storage
{
    /// <summary>
    /// Names one stored job: a Guid that is also the operation id sent to the report service.
    /// </summary>
    [Serializable]
    public sealed class Token
    {
        private readonly Guid id;

        private Token(Guid id)
        {
            this.id = id;
        }

        /// <summary>Throws FormatException when the text is not a Guid.</summary>
        public static Token Parse(string token) => new Token(Guid.Parse(token));

        /// <summary>Null when the text is not a Guid.</summary>
        public static Token TryParse(string token) => Guid.TryParse(token, out var id) ? new Token(id) : null;

        public Guid GetOperationId() => id;

        public override string ToString() => id.ToString("N");
    }

    /// <summary>
    /// A stored job with a file: its temp file becomes the stored file.
    /// </summary>
    public interface IStoredContent
    {
        Token Token { get; }

        string StorageId { get; }

        string Extension { get; }

        string GetTempExportingFile();
    }

    /// <summary>
    /// Temp files of the site, under one folder of the machine's temp folder.
    /// </summary>
    public static class TempFileManager
    {
        /// <summary>Files older than this are removed by Cleanup.</summary>
        private static readonly TimeSpan MaxAge = TimeSpan.FromDays(1);

        public static string RootPath => Path.Combine(Path.GetTempPath(), "WebAuditReport");

        public static string TempExportingDirectoryPath => Directory.CreateDirectory(Path.Combine(RootPath, "Exporting")).FullName;

        public static void Cleanup()
        {
            if (!Directory.Exists(RootPath))
            {
                return;
            }
            foreach (var file in new DirectoryInfo(RootPath).EnumerateFiles("*", SearchOption.AllDirectories))
            {
                if (DateTime.Now - file.LastWriteTime > MaxAge)
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (IOException)
                    {
                        // In use: the next cleanup tries again.
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entries kept per user storage id and token; each entry's file is kept under the store's
    /// folder. One store per name, shared by every request.
    /// </summary>
    public sealed class ATDataStore<T> where T : class, IStoredContent
    {
        private static readonly ConcurrentDictionary<string, ATDataStore<T>> Stores = new ConcurrentDictionary<string, ATDataStore<T>>();

        private readonly ConcurrentDictionary<string, T> entries = new ConcurrentDictionary<string, T>();
        private readonly string fileFolder;

        private ATDataStore(string fileFolder)
        {
            this.fileFolder = fileFolder;
        }

        public static ATDataStore<T> GetDataStore(string name, string fileFolder) => Stores.GetOrAdd(name, _ => new ATDataStore<T>(fileFolder));

        private static string Key(string storageId, Token token) => storageId + "/" + token;

        public T GetEntry(string storageId, Token token) => entries.TryGetValue(Key(storageId, token), out var entry) ? entry : null;

        public void SetEntry(T entry) => entries[Key(entry.StorageId, entry.Token)] = entry;

        /// <summary>Removes the entry and its stored file.</summary>
        public void DeleteEntry(string storageId, Token token)
        {
            if (entries.TryRemove(Key(storageId, token), out var entry) && File.Exists(GetLocalFile(entry)))
            {
                File.Delete(GetLocalFile(entry));
            }
        }

        public string GetLocalFile(T entry) =>
            Path.Combine(TempFileManager.RootPath, fileFolder, entry.StorageId, entry.Token + "." + entry.Extension);

        /// <summary>Moves the entry's temp file to its stored file; keepOriginal copies it instead.</summary>
        public void SetFileContents(T entry, bool keepOriginal = false)
        {
            var local = GetLocalFile(entry);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.Copy(entry.GetTempExportingFile(), local, true);
            if (!keepOriginal)
            {
                File.Delete(entry.GetTempExportingFile());
            }
        }
    }
}
