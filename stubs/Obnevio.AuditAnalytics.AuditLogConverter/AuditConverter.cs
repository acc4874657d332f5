// Stand-in for the audit-log converter: turns a downloaded log of the plain format into events,
// raising Converted for each, and keeps the parsed events when asked to.
using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;

namespace Obnevio.AuditAnalytics.AuditLogConverter
{
    public sealed class AuditConvertedEventArgs : EventArgs
    {
        public AuditEvent Event { get; set; }
    }

    public sealed class AuditConverter
    {
        private readonly string outputFolder;
        private readonly CancellationToken token;
        private readonly bool autoCorrect;

        public AuditConverter(string outputFolder, CancellationToken token, bool autoCorrect)
        {
            this.outputFolder = outputFolder;
            this.token = token;
            this.autoCorrect = autoCorrect;
        }

        public event EventHandler<AuditConvertedEventArgs> Converted;

        /// <summary>
        /// An event without a time takes the time of the event before it when auto correction is
        /// on, and is dropped otherwise. With keepFile the events are written one file each to a
        /// folder, or to a zip file when compress is set.
        /// </summary>
        public void Convert(AuditLogFile log, bool keepFile, bool compress)
        {
            var parsedPath = Path.Combine(outputFolder, "parsed", Path.GetFileNameWithoutExtension(log.LocalPath));
            ZipArchive zip = null;
            if (keepFile)
            {
                if (compress)
                {
                    parsedPath += ".zip";
                    Directory.CreateDirectory(Path.GetDirectoryName(parsedPath));
                    File.Delete(parsedPath);
                    zip = ZipFile.Open(parsedPath, ZipArchiveMode.Create);
                }
                else
                {
                    Directory.CreateDirectory(parsedPath);
                }
            }
            try
            {
                int count = 0;
                DateTime lastTime = DateTime.MinValue;
                foreach (var line in AuditLogReader.ReadLines(log.LocalPath))
                {
                    token.ThrowIfCancellationRequested();
                    if (line.StartsWith("#") || string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    var evt = JsonConvert.DeserializeObject<AuditEvent>(line, AuditEvent.DeserializerSettings);
                    if (evt.EventTime == default)
                    {
                        if (!autoCorrect)
                        {
                            continue;
                        }
                        evt.EventTime = lastTime;
                    }
                    lastTime = evt.EventTime;
                    count++;
                    if (keepFile)
                    {
                        var name = $"{count:D8}.json";
                        if (zip != null)
                        {
                            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                            {
                                writer.Write(evt.ToJson());
                            }
                        }
                        else
                        {
                            File.WriteAllText(Path.Combine(parsedPath, name), evt.ToJson());
                        }
                    }
                    Converted?.Invoke(this, new AuditConvertedEventArgs { Event = evt });
                }
                log.EventCount = count;
            }
            finally
            {
                zip?.Dispose();
            }
            if (keepFile)
            {
                log.ParsedPath = parsedPath;
                log.IsParsedLogCompressed = compress;
                log.IsParsed = true;
            }
        }
    }
}
