/*
 * Reuses the profile manager's base controller but turns off four of its actions: deleting a
 * profile, saving a profile, and reading or updating import status. Each override ignores its
 * arguments and answers 400 with a body shaped like { Message = "Unsupported operation" }. Every
 * other base action is inherited unchanged and still reaches the IProfileManager passed to the
 * base constructor.
 */
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Controllers;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Microsoft.AspNetCore.Mvc;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Controllers
{
    public class ProfileController : ProfileManager.Controllers.ProfileController
    {
        public ProfileController(IProfileManager profileManager) : base(profileManager) { }

        /// <inheritdoc/>
        public override async Task<IActionResult> DeleteProfile(string dataSourceId, CancellationToken cancellationToken = default)
        {
            // Task.FromResult only fits the synchronous BadRequest into the async override
            // signature, so nothing is awaited and the cancellation token is not observed.
            return await Task.FromResult(BadRequest(new { Message = "Unsupported operation" })).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public override async Task<ActionResult<ImporterStatus>> GetImportStatus(string dataSourceId, CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(BadRequest(new { Message = "Unsupported operation" })).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public override async Task<IActionResult> SaveProfile(string dataSourceId, [FromBody] DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(BadRequest(new { Message = "Unsupported operation" })).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public override async Task<IActionResult> UpdateImportStatus(string dataSourceId, [FromBody] DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(BadRequest(new { Message = "Unsupported operation" })).ConfigureAwait(false);
        }
    }
}
