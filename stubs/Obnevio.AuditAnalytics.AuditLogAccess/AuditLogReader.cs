// Stand-in for the repository audit-log reader: reads the plain log format described in the
// README (a "#repository=...;guid=..." header line, then one JSON event per line).
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obnevio.AuditAnalytics.AuditLogAccess
{
    public static class AuditLogReader
    {
        /// <summary>
        /// Returns null when the file cannot be read; a file without a header gives a log with no
        /// repository name, which callers treat as invalid.
        /// </summary>
        public static AuditLogFile GetAuditLogInfo(FileInfo file)
        {
            try
            {
                var log = new AuditLogFile
                {
                    Id = file.Name,
                    Name = file.Name,
                    LocalPath = file.FullName,
                    FileSize = file.Length,
                    LastModifiedUtc = file.LastWriteTimeUtc,
                };
                bool first = true;
                foreach (var line in ReadLines(file.FullName))
                {
                    if (line.StartsWith("#"))
                    {
                        var header = ParseHeader(line);
                        header.TryGetValue("repository", out log.RepositoryName);
                        if (header.TryGetValue("guid", out var guid) && Guid.TryParse(guid, out var parsed))
                        {
                            log.Guid = parsed;
                        }
                        continue;
                    }
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    var evt = JObject.Parse(line);
                    var id = evt.Value<long>("event_id");
                    var time = evt.Value<DateTime>("event_time").ToUniversalTime();
                    if (first)
                    {
                        log.FirstEventId = id;
                        log.StartTimestampUtc = time;
                        first = false;
                    }
                    log.LastEventId = id;
                    log.EndTimestampUtc = time;
                }
                // The file-name rules of AuditLogInfo win over the content, as for real logs.
                log.TryParseLogInfoFromName();
                return log;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Reads while the log may still be written to.</summary>
        public static IEnumerable<string> ReadLines(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }

        private static Dictionary<string, string> ParseHeader(string line)
        {
            return line.TrimStart('#').Split(';')
                .Select(part => part.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim().ToLowerInvariant(), pair => pair[1].Trim());
        }
    }
}
