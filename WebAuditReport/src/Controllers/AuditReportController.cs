/*
 * Serves an exported report file to the signed-in user by its token. The stored status goes to
 * Downloading before the file is returned and to Finished on every exit path. HTML is returned
 * inline and other types as named attachments.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using WebAuditReport.ExportReport;
using WebAuditReport.Filters;
using System.IdentityModel.Services;
using System.Web;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport.Controllers
{
    [AuditAuthentication]
    [AuditAuthorize]
    public class AuditReportController : Controller
    {
        #region Export
        [HttpGet]
        public ActionResult Export(string token, bool nw = false)
        {
            // The token is looked up only under the current user's storage id, and when no entry
            // is found the action returns null.
            var entry = ExportEntryExtension.GetExportEntry(Token.Parse(token));

            if (entry == null)
            {
                return null;
            }

            entry.MarkDownloadStart();
            string localFile = entry.GetLocalFile();
            // Buffering is off, so output goes to the client as it is written rather than being
            // held in memory.
            Response.Buffer = false;
            Response.BufferOutput = false;

            var logAttrs = HttpExtensions.GetLogAttributes().Append("export_token", token);
            try
            {
                if (entry.Extension == ExportEntry.Extensions.Html)
                {
                    // Without a download name no attachment disposition is sent, so the browser
                    // can render the page itself.
                    return File(localFile, MimeMapping.GetMimeMapping(entry.NameWithExtention));
                }

                return File(localFile, MimeMapping.GetMimeMapping(entry.NameWithExtention), entry.NameWithExtention);
            }
            catch (System.IO.IOException e)
            {
                var re = LogHelper.Log(ResourceWrapper.WarnDownloadReportData, logAttrs, e.Message);
                // Only I/O errors show the logged message to the user; any other exception shows
                // the generic unknown-error text.
                return Content(Resources.LocalizeStrings.ERROR + " " + re.LocalizedFullMessage);
            }
            catch (System.Exception e)
            {
                LogHelper.Log(ResourceWrapper.WarnDownloadReportData, logAttrs, e.Message);
                return Content(Resources.LocalizeStrings.ERROR + " " + Resources.LocalizeStrings.UNKNOWN_ERROR);
            }
            finally
            {
                entry.MarkDownloadEnd();
            }
        }
        #endregion
    }
}
