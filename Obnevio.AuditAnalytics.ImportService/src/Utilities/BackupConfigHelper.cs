using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.IO;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    internal static class BackupConfigHelper
    {
        /// <summary>
        /// Keeps a copy of a configuration file that could not be read, beside it with a time
        /// stamp, so the file can be overwritten without losing what it held.
        /// </summary>
        internal static void BackupInvalidConfig(string filePath)
        {
            try
            {
                var backupPath = $"{filePath}.{DateTime.Now:yyyyMMddHHmmss}.bak";
                File.Copy(filePath, backupPath, true);
                LogHelper.Log(ResourceWrapper.InfoBackupInvalidConfigurationFile, filePath, backupPath);
            }
            catch (Exception e)
            {
                LogHelper.Log(e);
            }
        }
    }
}
