using Obnevio.AuditAnalytics.ProfileManager.Models;

using Microsoft.AspNetCore.Mvc;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ProfileManager.Controllers
{
    /// <summary>
    /// Abstract, so the routes go live only through a concrete subclass that supplies the manager.
    /// </summary>
    [Route("api/v1/[controller]")]
    [ApiController]
    public abstract class ProfileController : ControllerBase
    {
        protected IProfileManager ProfileManager { get; }

        protected ProfileController(IProfileManager profileManager)
        {
            ProfileManager = profileManager;
        }

        #region "Profile"
        /// <summary>
        /// Gets profile by Id
        /// </summary>
        /// <param name="profileId">profile Id</param>
        /// <param name="requestImportStatus">whether to get the importer status or not</param>
        /// <returns>The profile with the matching profile ID and the importer status if found. Otherwise returns null.</returns>
        [HttpGet("{profileId}")]
        public virtual async Task<ActionResult<DataSourceProfile>> GetProfile(string profileId, bool requestImportStatus = false, CancellationToken cancellationToken = default)
        {
            // An unknown Id returns a null value rather than 404.
            return await ProfileManager.GetProfile(profileId, requestImportStatus, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes a profile and it's import status.
        /// </summary>
        /// <param name="profileId">profile id</param>
        /// <returns>200 when done. Otherwise returns 400 if the profile id is empty</returns>
        [HttpDelete("{profileId}")]
        public virtual async Task<IActionResult> DeleteProfile(string profileId, CancellationToken cancellationToken = default)
        {
            // Only an empty Id is rejected; deleting an unknown Id still returns 200.
            if (string.IsNullOrEmpty(profileId))
            {
                return BadRequest();
            }

            await ProfileManager.DeleteProfile(profileId, cancellationToken).ConfigureAwait(false);

            return Ok();
        }

        /// <summary>
        /// Creates or updates a profile
        /// </summary>
        /// <param name="profileId">profileId</param>
        /// <param name="profile">profile</param>
        /// <param name="updateImportStatus">update ImporterStatus when suppied </param>
        /// <returns>200 if profile was successfully saved. Otherwise returns 400 if the model was invalid.</returns>
        [HttpPost("{profileId}")]
        public virtual async Task<IActionResult> SaveProfile(string profileId, [FromBody] DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default)
        {
            // With ApiController, an invalid model is normally rejected before the action runs, so
            // this check only matters if that behaviour is switched off.
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // The profileId from the route is ignored; the Id in the body decides which profile is
            // saved.
            await ProfileManager.SaveProfile(profile, updateImportStatus, cancellationToken).ConfigureAwait(false);

            return Ok();
        }
        #endregion

        #region "Import Status"
        /// <summary>
        /// Get the task manager status based on the profileId
        /// </summary>
        /// <param name="profileId">profile Id token</param>
        /// <returns>The result of event import status</returns>
        [HttpGet("{profileId}/status")]
        public virtual async Task<ActionResult<ImporterStatus>> GetImportStatus(string profileId, CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetImportStatus(profileId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Update the import status based on acuired tsk queue
        /// </summary>
        /// <param name="profileId">profile id</param>
        /// <param name="profile">profile</param>
        /// <returns>200 if updated. Otherwise returns 400 if the importer status is missing</returns>
        [HttpPut("{profileId}/status")]
        public virtual async Task<IActionResult> UpdateImportStatus(string profileId, [FromBody] DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            // Throws if the body is missing, because profile is used without a null check.
            if (profile.ImporterStatus == null)
            {
                return BadRequest();
            }

            // As with saving, the status file is chosen by the Id in the body, not the one in the
            // route.
            await ProfileManager.UpdateImportStatus(profile, cancellationToken).ConfigureAwait(false);

            return Ok();
        }
        #endregion

        #region "Schema"
        /// <summary>
        /// gets audit schema
        /// </summary>
        /// <param name="profileId">profile id</param>
        /// <returns>audit schema</returns>
        [HttpGet("{profileId}/schema")]
        public virtual async Task<ActionResult<AuditSchema>> GetAuditSchema(string profileId, CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetAuditSchema(profileId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Declared before {profileId}/schema would not matter; the literal "schema" segment takes
        /// precedence over the route parameter.
        /// </summary>
        [HttpGet("schema/{schemaId}")]
        public virtual async Task<ActionResult<AuditSchema>> GetAuditSchemaById(string schemaId, CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetAuditSchemaById(schemaId, cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region "Data Source"
        /// <summary>
        /// Get all "General" profiles
        /// </summary>
        /// <returns>The result of profiles filtered by "General" type</returns>
        [HttpGet("general")]
        public virtual async Task<ActionResult<DataSourceProfile[]>> GetGeneralProfiles(CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetGeneralProfiles(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Get all profiles with specific customer Id
        /// </summary>
        /// <param name="customerId">customer id</param>
        /// <returns>The result of all profiles that match the customerId is Found</returns>
        [HttpGet("list/{customerId}")]
        public virtual async Task<ActionResult<DataSourceProfile[]>> GetProfiles(string customerId, CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetProfiles(customerId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Get All the profiles
        /// </summary>
        /// <returns>The result of all profiles</returns>
        [HttpGet("list")]
        public virtual async Task<ActionResult<DataSourceProfile[]>> GetProfiles(CancellationToken cancellationToken = default)
        {
            return await ProfileManager.GetProfiles(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Get the default profile Id
        /// </summary>
        /// <returns>Default Id</returns>
        [HttpGet("default")]
        public async Task<IActionResult> GetDefault(CancellationToken cancellationToken = default)
        {
            // Returns the data source Id of the default profile, or null when there are no
            // profiles.
            var profile = await ProfileManager.GetDefault(cancellationToken).ConfigureAwait(false);
            
            return Ok(profile);
        }
        #endregion
    }
}
