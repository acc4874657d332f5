/*
 * Wraps one shared data store of export entries, keyed by storage id and token, with helpers that
 * read and change entry state. Status changes reload the newest stored copy, apply the change
 * there and save it back, so the caller's in-memory entry is not touched. A canceled status is
 * final, and cancelling also removes the entry from the store.
 */
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;
using System.Threading.Tasks;
using System.Web;

namespace WebAuditReport.ExportReport
{
    internal static class ExportEntryExtension
    {
        private static ATDataStore<ExportEntry> DataStore { get; } = ATDataStore<ExportEntry>.GetDataStore("Exported", "ExportedDataFile");

        public static ExportEntry GetExportEntry(this Token token)
        {
            // The storage id comes from the current HTTP user, so this overload needs a request
            // context.
            return GetExportEntry(token, Identity.GetUserStorageId(HttpContext.Current.User));
        }

        public static ExportEntry GetExportEntry(Token token, string storageId)
        {
            return DataStore.GetEntry(storageId, token);
        }

        public static string GetLocalFile(this ExportEntry entry)
        {
            return DataStore.GetLocalFile(entry);
        }

        public static void SetFileContents(this ExportEntry entry, bool keepOriginal = false)
        {
            DataStore.SetFileContents(entry, keepOriginal);
        }

        public static void SaveState(this ExportEntry entry)
        {
            DataStore.SetEntry(entry);
        }

        /// <summary>
        /// An entry that has left the store counts as canceled; CancelExport deletes the entry
        /// right after marking it canceled.
        /// </summary>
        public static bool IsCanceled(this ExportEntry entry)
        {
            var status = entry.GetNewestStatus();
            if (status == null)
            {
                return true;
            }
            return status.State == ExportState.CANCELED;
        }

        public static void UpdateState(this ExportEntry entry)
        {
            // Throwing here stops a running export at its next progress save; StartExportFunc
            // catches the exception and returns without saving again when the entry is canceled.
            if (entry.IsCanceled())
            {
                throw new TaskCanceledException();
            }
            DataStore.SetEntry(entry);
        }

        private static bool UpdateStatusState(this ExportEntry entry, ExportState state)
        {
            return UpdateStatusState(entry.Token, entry.StorageId, state);
        }

        private static bool UpdateStatusState(Token token, string storageId, ExportState state)
        {
            var entry = GetExportEntry(token, storageId);
            // A missing or already canceled entry is left alone and reported as false, so a second
            // cancel also returns false.
            if (entry == null || entry.Status.State == ExportState.CANCELED)
            {
                return false;
            }

            entry.Status.State = state;
            entry.Status.LastUpdate = System.DateTime.Now;
            entry.SaveState();

            return true;
        }

        public static ExportStatus GetNewestStatus(this ExportEntry entry)
        {
            // This reads the stored copy rather than this instance, so a change written by another
            // request, such as a cancel, is seen; it is null when the entry is gone.
            return GetExportEntry(entry.Token, entry.StorageId)?.Status;
        }

        public static bool MarkDownloadStart(this ExportEntry entry)
        {
            return entry.UpdateStatusState(ExportState.Downloading);
        }

        public static bool MarkDownloadEnd(this ExportEntry entry)
        {
            return entry.UpdateStatusState(ExportState.Finished);
        }

        public static bool CancelExport(this Token token)
        {
            return CancelExport(token, Identity.GetUserStorageId(HttpContext.Current.User));
        }

        public static bool CancelExport(Token token, string storageId)
        {
            // Deletion happens only after the canceled state was saved, and only when that update
            // succeeded; an entry that is already canceled or missing is not deleted again.
            if (!UpdateStatusState(token, storageId, ExportState.CANCELED))
            {
                return false;
            }

            LogHelper.Log(ResourceWrapper.DebugExportingCanceled);
            DataStore.DeleteEntry(storageId, token);
            return true;
        }
    }
}
