/*
 * Reads a whole text file while holding a lock on the same ".fss" name that SafeFileSaver locks
 * around its rename steps, so reads are serialized against those swaps through that lock. The lock
 * is requested through RetryThenLock(3) before the file is opened for shared reading, and the
 * entire content is returned. Because the file is opened with FileMode.Open, a missing file
 * throws.
 */
using System.IO;

namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// Safe file reader
    /// </summary>
    public class SafeFileReader
    {
        public SafeFileReader(string originalFile) : this(new FileInfo(originalFile))
        {
        }

        public SafeFileReader(FileInfo originalFile)
        {
            OriginalFile = originalFile;
        }

        private FileInfo OriginalFile { get; }

        public string ReadFileContent()
        {
            string content = null;

            using (var fileLocker = new FileLocker(OriginalFile.FullName + ".fss"))
            {
                fileLocker.RetryThenLock(3);
                using (FileStream fileStream = new FileStream(OriginalFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Decodes as UTF-8, with byte-order-mark detection turned off.
                    using (StreamReader streamReader = new StreamReader(fileStream, false))
                    {
                        content = streamReader.ReadToEnd();
                    }
                }
            }

            return content;
        }
    }
}
