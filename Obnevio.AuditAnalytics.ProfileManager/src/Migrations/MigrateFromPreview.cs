/*
 * Moves an existing profiles file aside at most once, when the registry records a previous install
 * with major version below 11 and no backup has yet been recorded. The check runs twice, before
 * and after taking a file lock, so concurrent starts do not both move the file. The backup path,
 * or a marker when there was no file, is stored in HKLM, and GetBackedUpProfile reads it back.
 */
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;

using System;
using System.IO;

namespace Obnevio.AuditAnalytics.ProfileManager.Migrations
{
    /// <summary>
    /// migrate from AuditAnalytic from 10.x or 11.0.0, need to switch to ObnevioAuditAnalytics namespace and data structure
    /// </summary>
    public static class MigrateFromPreview
    {
        private const string RegistryBase = @"SOFTWARE\Obnevio\Audit Trail";
        private const string OldInstalledVersionKey = "OldVersion";
        private const string BackedUpKey = "ProfileBackedUp";
        /// <summary>
        /// Registry marker that means "checked, nothing to back up", so later starts skip the move.
        /// </summary>
        private const string NoProfileString = "NoOldProfiles";

        internal static void TryBackupExistProfiles(string profilesJsonPath)
        {
            if (!NeedBackup())
            {
                return;
            }

            var fileInfo = new FileInfo(profilesJsonPath);
            // The lock file sits beside the profiles file, named after it with ".fss" appended.
            using (var fileLocker = new FileLocker(fileInfo.FullName + ".fss"))
            {
                // check again after acquiring the lock
                if (!NeedBackup())
                {
                    return;
                }
                if (!fileInfo.Exists)
                {
                    SetBackedUp(NoProfileString);
                    return;
                }

                // Profile.json becomes Profile-migration_backup_ followed by a yyyyMMddHHmmss
                // timestamp and .json, in the same folder.
                string newPath = Path.Combine(fileInfo.DirectoryName, fileInfo.NameWithoutExtension() + "-migration_backup_" + DateTime.Now.ToString("yyyyMMddHHmmss") + fileInfo.Extension);
                fileInfo.MoveTo(newPath);
                SetBackedUp(newPath);
            }
        }

        private static bool NeedBackup()
        {
            // Any recorded backup value, including the no-profile marker, stops the migration for
            // good.
            if (!string.IsNullOrEmpty(RegistryHelper.GetValueFromHKLM(RegistryBase, BackedUpKey)))
            {
                return false;
            }

            string oldVersion = RegistryHelper.GetValueFromHKLM(RegistryBase, OldInstalledVersionKey);
            if (string.IsNullOrEmpty(oldVersion))
            {
                return false;
            }

            // "10.5.2" gives Major 10 and a backup, "11.0.0" gives none; a value without a minor
            // part, such as "10", makes the Version constructor throw.
            var version = new Version(oldVersion);
            return version.Major < 11;
        }

        private static void SetBackedUp(string backFilePath)
        {
            RegistryHelper.SetValueToHKLM(RegistryBase, BackedUpKey, backFilePath);
        }

        /// <summary>
        /// gets backed up profile path
        /// </summary>
        public static string GetBackedUpProfile()
        {
            string backupPath = RegistryHelper.GetValueFromHKLM(RegistryBase, BackedUpKey);
            // The marker maps to an empty string; a real path is returned unchanged.
            if (NoProfileString.Equals(backupPath))
            {
                return string.Empty;
            }

            return backupPath;
        }
    }
}
