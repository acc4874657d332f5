/*
 * Tests the save-and-swap writer and the locked reader on one JSON file inside a fresh temporary
 * directory, which Dispose deletes recursively. One test checks a completed save; the other starts
 * from only a leftover .old copy and reads while the .fss lock is held.
 */
using System;
using System.IO;
using System.ServiceModel;
using Obnevio.AuditAnalytics.Utility;
using Xunit;

namespace Utility.Tests
{
    public class SafeFileTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own directory.
        /// </summary>
        private readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "safe-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        private string File1 => Path.Combine(Dir, "profiles.json");

        public void Dispose() => Directory.Delete(Dir, true);

        [Fact]
        public void SavedContentIsReadBackUnderTheLock()
        {
            File.WriteAllText(File1, "old");
            using (var saver = new SafeFileSaver(File1))
            {
                File.WriteAllText(saver.FileToWrite, "new");
                saver.FinishWriteToNewFile();
            }

            Assert.Equal("new", new SafeFileReader(File1).ReadFileContent());
            // A finished save leaves no .new or .old side file behind.
            Assert.False(File.Exists(File1 + ".new") || File.Exists(File1 + ".old"));
        }

        [Fact]
        public void ReadFailsWhileLocked_AndInterruptedSwapIsRestored()
        {
            File.WriteAllText(File1 + ".old", "kept");
            using (new SafeFileSaver(File1))
            {
            }
            using (var locker = new FileLocker(File1 + ".fss"))
            {
                locker.Lock();
                // While the .fss file is locked, reading throws this fault.
                Assert.Throws<FaultException<AuditResource>>(() => new SafeFileReader(File1).ReadFileContent());
            }

            // After the lock is released, the read returns the .old content, so the interrupted
            // swap counts as restored.
            Assert.Equal("kept", new SafeFileReader(File1).ReadFileContent());
        }
    }
}
