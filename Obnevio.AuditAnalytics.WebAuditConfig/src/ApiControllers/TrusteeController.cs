/*
 * Serves trustee lookups and edits to a data source profile's access lists. Search and domain
 * listing go straight to ManualInjection.DirectoryService. The add, remove, allow and deny actions
 * all follow the same order: validate the profile id, load the DataSourceProfile through
 * ManualInjection.ProfileManager, rewrite its Permissions Allowed and Denied arrays, then save
 * them with UpdateTrustee. Trustees are matched only by Sid. Bad input is reported as an
 * ApiException carrying 400, and every completed edit returns true.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.WebAuditConfig.Properties;
using ManualInjection = Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
  /// <summary>
  /// Controller methods for trusted directory services
  /// </summary>
  [RoutePrefix("api/Repository/Trustee")]
  public class TrusteeController : ApiController
  {
    /// <summary>
    /// Run a search for the provided string in the selected Trustee directory
    /// </summary>
    [HttpGet, Route("~/api/Trustee/Search"), CacheFilter]
    public async Task<TrusteeInfo[]> RunTrusteeSearch(string searchString, string domainString, bool searchUsers, bool searchGroups)
    {
      // When neither users nor groups are requested, an empty array is returned and the directory
      // service is never called.
      if (!searchUsers && !searchGroups)
        return new TrusteeInfo[0];

      return await ManualInjection.DirectoryService.SearchByString(domainString, searchUsers, searchGroups, searchString).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns a list of trusted domains to search for users/groups
    /// </summary>
    [HttpGet, Route("~/api/Trustee/Domains"), CacheFilter]
    public async Task<string[]> GetDomainList()
    {
      return await ManualInjection.DirectoryService.GetScopeList().ConfigureAwait(false);
    }

    [HttpPost, Route("")]
    public async Task<bool> AddTrustee(string profileId, [FromBody] TrusteeInfo[] trusteeInfos, CancellationToken cancellationToken)
    {
      // A profileId that is empty or only whitespace is rejected with 400. The trimmed value is
      // used only for this test, and GetProfile receives the string as sent.
      if (string.IsNullOrEmpty(profileId.Trim()))
        throw new ApiException(Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
      DataSourceProfile profile = await ManualInjection.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
      // A profile without Permissions gets a new object with empty lists, so the added trustees
      // are saved into it.
      Permissions permissions = profile.Permissions ?? new Permissions() { Allowed = new TrusteeInfo[0], Denied = new TrusteeInfo[0] };
      // Keeps only incoming trustees whose Sid is in neither list, so a denied Sid stays denied
      // rather than moving. For example, incoming {A,B,C} with Allowed {A} and Denied {B} applies
      // only C.
      TrusteeInfo[] toApply = trusteeInfos
        .Where(t => permissions.Denied?.Any(d => d.Sid == t.Sid) != true && permissions.Allowed?.Any(a => a.Sid == t.Sid) != true)
        .ToArray();
      // A null Allowed is treated as empty before appending.
      permissions.Allowed = (permissions.Allowed ?? new TrusteeInfo[0]).Concat(toApply).ToArray();
      // Saves under the loaded profile's Id rather than the request string.
      await ManualInjection.ProfileManager.UpdateTrustee(profile.Id, permissions, cancellationToken).ConfigureAwait(false);
      return true;
    }

    [HttpDelete, Route("")]
    public async Task<bool> RemoveTrustee(string profileId, [FromBody] string[] sids, CancellationToken cancellationToken = default)
    {
      if (string.IsNullOrEmpty(profileId.Trim()))
        throw new ApiException(Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
      DataSourceProfile profile = await ManualInjection.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
      // Unlike the other edits, a profile without Permissions is an error here, answered with 400
      // and ERROR_APPLYING_CHANGES.
      if (profile.Permissions == null)
        throw new ApiException(Resource.ERROR_APPLYING_CHANGES, HttpStatusCode.BadRequest);
      Permissions permissions = profile.Permissions;
      // Drops every entry whose Sid is in sids from both lists, leaving a null list null and
      // ignoring unknown sids. For example, Denied {X,Y} with sids {Y,Z} becomes {X}.
      permissions.Denied = permissions.Denied?.Where(t => !sids.Contains(t.Sid)).ToArray();
      permissions.Allowed = permissions.Allowed?.Where(t => !sids.Contains(t.Sid)).ToArray();
      await ManualInjection.ProfileManager.UpdateTrustee(profile.Id, permissions, cancellationToken).ConfigureAwait(false);
      return true;
    }

    [HttpPut, Route("Allow")]
    public async Task<bool> AllowTrustee(string profileId, TrusteeInfo trusteeInfo, CancellationToken cancellationToken = default)
    {
      // Checks the profile id first, then requires both DisplayName and Sid on the trustee; either
      // failure gives 400.
      if (string.IsNullOrEmpty(profileId.Trim()))
        throw new ApiException(Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
      else if (string.IsNullOrEmpty(trusteeInfo.DisplayName) || string.IsNullOrEmpty(trusteeInfo.Sid))
        throw new ApiException(Resource.ERROR_APPLYING_CHANGES, HttpStatusCode.BadRequest);
      DataSourceProfile profile = await ManualInjection.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
      Permissions permissions = profile.Permissions ?? new Permissions() { Allowed = new TrusteeInfo[0], Denied = new TrusteeInfo[0] };
      // The Sid is removed from Denied before it is added to Allowed, so it never ends up in both
      // lists.
      if (permissions.Denied?.Any(t => t.Sid == trusteeInfo.Sid) == true)
        permissions.Denied = permissions.Denied.Where(t => t.Sid != trusteeInfo.Sid).ToArray();
      // A null Allowed becomes a single-entry array. A Sid that is already allowed is left as is,
      // so repeating the call changes nothing.
      if (permissions.Allowed == null)
        permissions.Allowed = new TrusteeInfo[] { trusteeInfo };
      else if (!permissions.Allowed.Any(t => t.Sid == trusteeInfo.Sid))
        permissions.Allowed = permissions.Allowed.Concat(new TrusteeInfo[] { trusteeInfo }).ToArray();
      // The profile is saved even when neither list changed.
      await ManualInjection.ProfileManager.UpdateTrustee(profile.Id, permissions, cancellationToken).ConfigureAwait(false);

      return true;
    }

    [HttpPut, Route("Deny")]
    public async Task<bool> DenyTrustee(string profileId, TrusteeInfo trusteeInfo, CancellationToken cancellationToken = default)
    {
      if (string.IsNullOrEmpty(profileId.Trim()))
        throw new ApiException(Resource.ERROR_REPOSITORY_NAME_EMPTY, HttpStatusCode.BadRequest);
      else if (string.IsNullOrEmpty(trusteeInfo.DisplayName) || string.IsNullOrEmpty(trusteeInfo.Sid))
        throw new ApiException(Resource.ERROR_APPLYING_CHANGES, HttpStatusCode.BadRequest);

      DataSourceProfile profile = await ManualInjection.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
      Permissions permissions = profile.Permissions ?? new Permissions() { Allowed = new TrusteeInfo[0], Denied = new TrusteeInfo[0] };
      // Mirrors AllowTrustee with the roles swapped: the Sid leaves Allowed first, then joins
      // Denied unless it is already there.
      if (permissions.Allowed?.Any(t => t.Sid == trusteeInfo.Sid) == true)
        permissions.Allowed = permissions.Allowed.Where(t => t.Sid != trusteeInfo.Sid).ToArray();
      if (permissions.Denied == null)
        permissions.Denied = new TrusteeInfo[] { trusteeInfo };
      else if (!permissions.Denied.Any(t => t.Sid == trusteeInfo.Sid))
        permissions.Denied = permissions.Denied.Concat(new TrusteeInfo[] { trusteeInfo }).ToArray();
      await ManualInjection.ProfileManager.UpdateTrustee(profile.Id, permissions, cancellationToken).ConfigureAwait(false);

      return true;
    }
  }
}
