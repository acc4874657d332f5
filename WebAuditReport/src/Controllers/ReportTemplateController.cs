using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Mvc;
using WebAuditReport.Utilities;

namespace WebAuditReport.Controllers
{
    /// <summary>  Controller to be able to handle hosted report viewer. </summary>
    public class ReportTemplateController : BaseController
    {
        /// <summary>  Key-Value pair with Key as Web Report Viewer route and Value as the corresponding predefined report name. </summary>
        public static readonly Dictionary<string, string> SuppportedReports = new Dictionary<string, string>()
        {
            { "deletions", "Deletions" },
            { "failed-logons", "Failed Logons" },
            { "page-creation", "Page Creation" },
        };

        /// <summary>  A helper function to validate the repository. </summary>
        /// <remarks>  If the repository is not specified, we will default use the first repository. </remarks>
        private string ValidateRepository(string repository)
        {
            // In the cloud, general repositories are removed before both the empty check and the
            // default pick.
            var repos = DsAccessControl.GetAllSources();
            if (Configuration.IsCloud)
            {
                repos = repos.Where(repo => !HardCoded.IsGeneralRepo(repo)).ToArray();
            }

            if (repos is null || !repos.Any())
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermission), GetLogAttributes(repository));
            }

            if (string.IsNullOrEmpty(repository))
            {
                // A missing argument falls back to the repository named in the request parameters.
                repository = ControllerContext.HttpContext.Request.Params.GetRepositoryName();
            }

            if (string.IsNullOrEmpty(repository))
            {
                // With no repository given anywhere, the first source is used without a CanAccess
                // check.
                repository = repos[0];
            }
            else if (!DsAccessControl.CanAccess(repository))
            {
                // An explicitly named repository must pass CanAccess, otherwise the request
                // throws.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermissionsForRepository, false, repository), GetLogAttributes());
            }


            return repository;
        }

        /// <summary>  Calls when a particular report view is opened. </summary>
        /// <param name="report"> User defined name of the report <example> deletions, failed-logons, page-creation </example>. </param>
        /// <param name="dataSource">   The data source associated with this request. </param>
        /// <param name="view">   The AuditViewType associated with this request. </param>
        /// <returns>  An ActionResult. </returns>
        public async Task<ActionResult> Open(string report, string dataSource = null, string view = null)
        {
            // Sanitize the Repository
            dataSource = this.ValidateRepository(dataSource);

            // The repository is validated first, so access errors come before the check for a
            // blank report name.
            if (string.IsNullOrEmpty(report))
            {
                var error = LogHelper.Log(ResourceWrapper.WarnReportNameIsBlank, GetLogAttributes(dataSource));
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, error.LocalizedFullMessage);
            }

            // The user supplied report is not supported. Since we are not backward compatible across upgrades, if a
            // user chooses to re-use a hardcoded report, they will need to create a new report and save them.
            if (!SuppportedReports.Keys.Contains(report))
            {
                // Route names must match the dictionary keys exactly, since the lookup is
                // case-sensitive.
                var error = LogHelper.Log(ResourceWrapper.WarnReportNameNotSupported, GetLogAttributes(dataSource), new[] { report });
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, error.LocalizedFullMessage);
            }

            var reportName = SuppportedReports[report];
            var ds = ADataSource.BuildDataSource(this.ClaimsReader.CustomerId, dataSource, Configuration.IsCloud);

            // We will try to find a report if it exists
            IReportAccessor reportAccessor = ManualInjection.GetReportTemplateService(this.ClaimsReader);
            // Only the first saved report with the predefined name is opened.
            var reportModel = (await reportAccessor.GetReportsByName(ds.FullId, reportName).ConfigureAwait(false)).FirstOrDefault();

            // We could not find a saved report, but the user is allowed to open this repository. Hence most likely
            // intended for the user to create a new report. We will inform that the report is not found.
            if (string.IsNullOrEmpty(reportModel?.Id))
            {
                // A missing report gives 404, not 400, because the repository itself is
                // accessible.
                var error = LogHelper.Log(ResourceWrapper.WarnReportNameNotFound, GetLogAttributes(dataSource), new[] { reportName, dataSource });
                return HttpNotFound(error.LocalizedFullMessage);
            }

            // The redirect uses ds.Id, not the FullId used for the lookup.
            var newRoute = new StringBuilder($"~/reports/{reportModel.ShortId}?");
            newRoute.Append(QueryStringEx.Build("dataSource", ds.Id));
            if (view != null)
            {
                // view is passed through unchecked. An empty string still adds the parameter.
                newRoute.Append('&').Append(QueryStringEx.Build("view", view));
            }

            return Redirect(newRoute.ToString());
        }
    }
}
