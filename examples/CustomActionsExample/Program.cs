// Does Windows Installer's part for 001: fills a Session with the properties the custom actions read and calls each.
// Usage: CustomActionsExample.exe <install folder> <certificate .pfx file or LocalMachine store thumbprint> [pfx password] [installed version]
using System;
using System.IO;
using AuditAnalytics.CustomActions;
using Microsoft.Deployment.WindowsInstaller;

class Program
{
    static int Main(string[] args)
    {
        string dir = Path.GetFullPath(args[0]);
        var session = new Session();
        session["ReportSiteDir"] = Path.Combine(dir, "ReportSite");
        session["ConfigSiteDir"] = Path.Combine(dir, "ConfigSite");
        session["AuditTrailDataDirectory"] = Path.Combine(dir, "Data");
        session[File.Exists(args[1]) ? "SELECTEDCERTPATH" : "SELECTEDCERTHASH"] = args[1];
        session["SELECTEDCERTPASS"] = args.Length > 2 ? args[2] : "";
        session["INSTALLEDVERSION"] = args.Length > 3 ? args[3] : "";

        ActionResult backup = Migration.BackupConfiguration(session);
        ActionResult hostname = Certificate.UpdateHostname(session);
        Console.WriteLine("BackupConfiguration: " + backup + ", UpdateHostname: " + hostname);
        return backup == ActionResult.Success && hostname == ActionResult.Success ? 0 : 1;
    }
}
