/*
 * Keeps old Report/... URLs working by redirecting them to the current report pages, with the
 * repository passed as the dataSource query value. The Open routes answer only in cloud mode and
 * return 404 otherwise. New first resolves and checks the repository through ValidateRepository,
 * which either picks a default or throws a logged permission exception.
 */
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.I18n.Properties;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace WebAuditReport.Controllers
{
    [RoutePrefix("Report")]
    public sealed class LegacyOpenReportController : BaseController
    {
        /// <summary>
        /// Resolves which repository to use: the argument, then the request parameters, then the
        /// first accessible source. It throws when no source is usable or the named one is not
        /// accessible.
        /// </summary>
        private string ValidateRepository(string repository)
        {
            var repos = DsAccessControl.GetAllSources();
            if (Configuration.IsCloud)
            {
                // In cloud mode general repositories are dropped, so a user who can reach only
                // those is treated as having no permission.
                repos = repos.Where(repo => !HardCoded.IsGeneralRepo(repo)).ToArray();
            }

            if (repos == null || repos.Length == 0)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermission),
                    GetLogAttributes());
            }

            if (string.IsNullOrEmpty(repository))
            {
                repository = ControllerContext.HttpContext.Request.Params.GetRepositoryName();
            }

            if (string.IsNullOrEmpty(repository))
            {
                // With no name given, the first source wins: for sources ["a","b"] the result is
                // "a".
                repository = repos[0];
            } else if (!DsAccessControl.CanAccess(repository))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForRepository, false, repository),
                    GetLogAttributes());
            }

            return repository;
        }
        [Route("Open/Deletions")]
        public ActionResult OpenDeletions(string repo = null)
        {
            if (!Configuration.IsCloud)
            {
                return HttpNotFound();
            }
            // App-relative redirect; the repo argument, which may be null, becomes the dataSource
            // parameter.
            return Redirect($"~/reports/predefined/deletions?{QueryStringEx.Build("dataSource", repo)}");
        }

        [Route("Open/Failed Logons")]
        public ActionResult OpenFailedLogons(string repo = null)
        {
            if (!Configuration.IsCloud)
            {
                return HttpNotFound();
            }

            return Redirect($"~/reports/predefined/failed-logons?{QueryStringEx.Build("dataSource", repo)}");
        }
        
        [Route("Open/Page Creation")]
        public ActionResult OpenPageCreation(string repo = null)
        {
            if (!Configuration.IsCloud)
            {
                return HttpNotFound();
            }

            return Redirect($"~/reports/predefined/page-creation?{QueryStringEx.Build("dataSource", repo)}");
        }
        [Route("New")]
        public ActionResult New(string repo = null)
        {
            // Validation runs before the cloud check, so an on-premises request can still throw a
            // permission error rather than get a 404.
            repo = ValidateRepository(repo);

            if (!Configuration.IsCloud)
            {
                return HttpNotFound();
            }

            // The validated repository is always non-empty here, so the draft page receives a
            // concrete dataSource.
            return Redirect($"~/reports/draft?action=new&{QueryStringEx.Build("dataSource", repo)}");
        }
    }
}
