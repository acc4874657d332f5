using Microsoft.Deployment.WindowsInstaller;
using System;
using System.IO;

namespace AuditAnalytics.CustomActions
{
    public static class Migration
    {
        /// <summary>
        /// Backup ImpotService and ReportService config.
        /// </summary>
        /// <param name="session">MSI installer session.</param>
        /// <returns></returns>
        [CustomAction]
        public static ActionResult BackupConfiguration(Session session)
        {
            string installedVersion = session["INSTALLEDVERSION"];

            // Backup runs only when upgrading from a 10.x install. Every other case returns
            // Success without touching files.
            if (installedVersion.StartsWith("10."))
            {
                session.Log(">>Begin Backup Old Configurations");
                // backup for ImportService.
                BackConfForSrv(session, "ImportService");
                // backup for ReportService.
                BackConfForSrv(session, "ReportService");
                session.Log(">>Finished Backup Old Configurations");
            }
            return ActionResult.Success;
        }

        private static void BackConfForSrv(Session session, string srvName)
        {
            string dataFolder = session["AuditTrailDataDirectory"];

            string oldConfig = Path.Combine(dataFolder, srvName + ".json");
            string backupConfig = Path.Combine(dataFolder, srvName + ".bak.json");
            if (File.Exists(oldConfig))
            {
                if (File.Exists(backupConfig))
                {
                    // Rename the previous backup config file with timestamp, because we only do backup when we find
                    // config is from previous version. Meaning if we find a backup file, it is from a older version.
                    // Let' move it instead of simply override it.
                    try
                    {
                        // The timestamp is local time to the second, giving names like
                        // ImportService.bak.yyyyMMddHHmmss.json.
                        File.Move(backupConfig, Path.Combine(dataFolder, srvName + ".bak." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".json"));
                    }
                    catch(Exception)
                    {
                        // If moving the older backup fails, the current config goes to the
                        // timestamped name instead, and the older backup stays in place.
                        backupConfig = Path.Combine(dataFolder, srvName + ".bak." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".json");
                    }
                }
                try
                {
                    // A failed move is only logged. The action still returns Success, and the old
                    // config stays where it was.
                    File.Move(oldConfig, backupConfig);
                }
                catch (Exception e)
                {
                    session.Log("Faled to backup " + oldConfig + ", as " + e.Message);
                }
            }
        }
    }
}
