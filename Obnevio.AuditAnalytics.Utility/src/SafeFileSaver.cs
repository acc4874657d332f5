/*
 * Writes a file by replacement. Callers write to FileToWrite (the original name plus ".new") and
 * then call FinishWriteToNewFile, which, under the ".fss" lock, moves the original to ".old",
 * moves ".new" into place and deletes ".old". Dispose cleans up after either path: it warns when
 * the write was not finished, moves ".old" back if the original is missing, and deletes any
 * leftover ".old" and ".new". The constructor runs the same cleanup with the warning suppressed,
 * so leftovers from an interrupted earlier save are settled before a new write begins.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;
using System;
using System.IO;

namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// Safe file saver
    /// </summary>
    public class SafeFileSaver : IDisposable
    {
        private bool writeFinished;

        private FileInfo OldFile { get; }

        private FileInfo NewFile { get; }

        private FileInfo OriginalFile { get; }

        public string FileToWrite
        {
            get
            {
                return NewFile.FullName;
            }
        }

        public SafeFileSaver(string originalFile) : this(new FileInfo(originalFile))
        {
        }

        public SafeFileSaver(FileInfo originalFile)
        {
            OriginalFile = originalFile;
            NewFile = new FileInfo(originalFile.FullName + ".new");
            OldFile = new FileInfo(originalFile.FullName + ".old");

            if (!originalFile.Directory.Exists)
            {
                originalFile.Directory.Create();
            }

            // Setting writeFinished around this Dispose call suppresses the failed-write warning
            // for the startup cleanup. Setting it back to false afterwards means that disposing
            // without finishing does log the warning.
            writeFinished = true;
            Dispose();
            writeFinished = false;
        }

        public void FinishWriteToNewFile()
        {
            // Only one finish is allowed; a second call throws.
            if (writeFinished)
            {
                throw new System.InvalidOperationException(nameof(writeFinished));
            }

            writeFinished = true;

            // Without a ".new" file the caller produced nothing, so the original is left
            // untouched. This is checked again once the lock is held, since the file may have gone
            // while waiting for the lock.
            if (!FrameworkHelper.IsExist(NewFile))
            {
                return; // Write failed, just leave it.
            }

            using (var fileLocker = new FileLocker(OriginalFile.FullName + ".fss"))
            {
                fileLocker.RetryThenLock(3);

                if (!FrameworkHelper.IsExist(NewFile))
                {
                    return; // Write failed, just leave it.
                }

                if (FrameworkHelper.IsExist(OriginalFile))
                {
                    // The original is moved aside rather than overwritten, so that if the next
                    // move fails, Dispose can move ".old" back.
                    File.Move(OriginalFile.FullName, OldFile.FullName);
                }

                File.Move(NewFile.FullName, OriginalFile.FullName);

                if (FrameworkHelper.IsExist(OldFile))
                {
                    OldFile.Delete();
                }
            }
        }

        public void Dispose()
        {
            try
            {
                if (!writeFinished)
                {
                    LogHelper.Log(ResourceWrapper.WarnUtilityFailedToWriteFile, OriginalFile.FullName);
                }

                // With neither ".old" nor ".new" present there is nothing to recover, so no lock
                // is taken.
                if (!FrameworkHelper.IsExist(OldFile) && !FrameworkHelper.IsExist(NewFile))
                {
                    return;
                }

                using (var fileLocker = new FileLocker(OriginalFile.FullName + ".fss"))
                {
                    fileLocker.RetryThenLock(3);

                    // A ".old" file with no original means a save stopped between its two moves;
                    // moving it back restores the last complete version.
                    if (!FrameworkHelper.IsExist(OriginalFile)
                        && FrameworkHelper.IsExist(OldFile))
                    {
                        File.Move(OldFile.FullName, OriginalFile.FullName);
                    }
                }

                // Leftovers are deleted after the lock is released.
                if (FrameworkHelper.IsExist(OldFile))
                {
                    OldFile.Delete();
                }

                if (FrameworkHelper.IsExist(NewFile))
                {
                    NewFile.Delete();
                }
            }
            catch (Exception e)
            {
                // Cleanup errors are logged at warn level and swallowed, so Dispose does not throw
                // out of a using block.
                e.WarnLevelLog();
            }
        }
    }
}
