using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Properties;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
    /// <summary>
    /// Controller that handles audit trail folder requests.
    /// </summary>
    [RoutePrefix("api/Folder")]
    public class FolderController : ApiController
    {
        /// <summary>
        /// Removes a folder from the collection of monitored audit trail folders.
        /// </summary>
        /// <param name="path">The folder path.</param>
        /// <returns>An updated list of the monitored audit trail folders.</returns>
        [HttpDelete]
        [Route("")]
        public async Task<AuditLogFolder[]> RemoveFolder(string path)
        {
            // A null or empty path is rejected with 400 before the service is called.
            if (string.IsNullOrEmpty(path))
            {
                throw new ApiException(Resource.ERROR_FOLDER_PATH_EMPTY, HttpStatusCode.BadRequest);
            }
            try
            {
                // Any service failure is logged and returned as 500 with the original exception
                // message.
                return await Management.DeleteAuditLogFolder(path).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
                throw new ApiException(ex.Message, HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Edits an audit trail folder.
        /// </summary>
        /// <param name="folder">The new audit log folder including path.</param>
        /// <param name="oldPath">The old folder path.</param>
        /// <returns>An updated list of the monitored audit trail folders.</returns>
        [HttpPut]
        [Route("")]
        public async Task<AuditLogFolder[]> EditFolder(AuditLogFolderDetails folder, string oldPath)
        {
            // Both the old and the new path must be non-empty. The folder itself must not be null,
            // or reading Path throws.
            if (string.IsNullOrEmpty(oldPath) || string.IsNullOrEmpty(folder.Path))
            {
                throw new ApiException(Resource.ERROR_FOLDER_PATH_EMPTY, HttpStatusCode.BadRequest);
            }
            try
            {
                return await Management.EditAuditLogFolder(folder, oldPath).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
                throw new ApiException(ex.Message, HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Adds an audit trail folder.
        /// </summary>
        /// <param name="folder">The new audit log folder including path.</param>
        /// <returns>An updated list of the monitored audit trail folders.</returns>
        [HttpPost]
        [Route("")]
        public async Task<AuditLogFolder[]> AddFolder(AuditLogFolderDetails folder)
        {
            if (string.IsNullOrEmpty(folder.Path))
            {
                throw new ApiException(Resource.ERROR_FOLDER_PATH_EMPTY, HttpStatusCode.BadRequest);
            }
            try
            {
                // The single folder goes through the batch add, which returns the full updated
                // list.
                return await Management.AddAuditLogFolders(new AuditLogFolderDetails[] { folder }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
                throw new ApiException(ex.Message, HttpStatusCode.InternalServerError);
            }
        }

        /// <summary>
        /// Gets the service TEMP folder as the root of the folder tree.
        /// </summary>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>TREE ROOT</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        [Route("Root")]
        public async Task<FolderTreeItem[]> GetRoot(
            CancellationToken token = default)
        {
            return await Management.GetRoot(token).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets sub-folders of any given path.
        /// </summary>
        /// <param name="path">The ref path and server path to get from.</param>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The sub-folders.</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        [Route("SubFolders")]
        public async Task<FolderTreeItem[]> GetSubFolders(
            string path,
            CancellationToken token = default)
        {
            return await Management.GetSubFolders(path, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Get folder information detail using the folder path.
        /// </summary>
        /// <param name="path">The folder path.</param>
        /// <param name="token">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The folder information.</returns>
        /// <exception cref="ApiException"> Service internal error with error message or connection error.</exception>
        [HttpGet]
        public async Task<AuditLogFolderDetails> Details(
            string path,
            CancellationToken token = default)
        {
            // The path is parsed into an AuditLogFolder before the lookup, so parse errors come
            // from Parse and not from the service.
            return await Management.GetFolderInfo(AuditLogFolder.Parse(path), token).ConfigureAwait(false);
        }
    }
}
