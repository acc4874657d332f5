/*
 * An NLog target, registered as AuditAnalyticsEtw, that turns each log event into an audit
 * resource written to ETW. Exceptions become report resources, an AuditResource passed as the
 * first parameter is written as is, and any other message is wrapped in the general message for
 * its level. Write never lets an exception escape to NLog.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using NLog;
using NLog.Common;
using NLog.Targets;
using System;
using System.Linq;
using System.Diagnostics.Tracing;

namespace Obnevio.AuditAnalytics.Utility
{
    [Target("AuditAnalyticsEtw")]
    public sealed class NLogEtwTarget : TargetWithLayout
    {
        static void WriteExceptionToEtw(Exception exception, AuditResource resource)
        {
            var report = AuditResourceHelper.CreateReportResourceFromException(resource, exception, resource.LoggingLevel != AuditResource.AuditLoggingLevel.Debug);
            report.WriteToEtw();
        }

        protected override void Write(LogEventInfo logEvent)
        {
            try
            {
                if (logEvent.Exception != null)
                {
                    // Only Debug events use the debug report resource; every other level with an
                    // exception uses the error one.
                    var resource = logEvent.Level == LogLevel.Debug ? I18n.Properties.ResourceWrapper.DebugGeneralReportException : I18n.Properties.ResourceWrapper.ErrorGeneralReportException;
                    WriteExceptionToEtw(logEvent.Exception, resource);
                }
                else
                {
                    if (logEvent.Parameters?.Length > 0)
                    {
                        if (logEvent.Parameters[0] is AuditResource resource)
                        {
                            resource.WriteToEtw();
                            return;
                        }
                    }

                    InternalLogger.Warn("Should NOT use NLog to directly do the logging");
                    // Parameters are joined with newlines after the message, so "x" with [1, 2]
                    // becomes "x\n1\n2", and null parameters leave "x" plus a newline.
                    var paraStr = logEvent.Parameters == null ? string.Empty : string.Join("\n", logEvent.Parameters);
                    var message = logEvent.Message + '\n' + paraStr;
                    LogHelper.GetGeneralMessage(logEvent.Level).SetParameters(message).WriteToEtw();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    WriteExceptionToEtw(ex, I18n.Properties.ResourceWrapper.ErrorGeneralException);
                    return;
                }
                catch
                { }
                // If reporting the failure to ETW also fails, the internal logger and the console
                // are the last resort.
                try
                {
                    InternalLogger.Error(ex.ToString());
                    Console.WriteLine(ex.ToString());
                }
                catch { }
            }
        }
    }
}
