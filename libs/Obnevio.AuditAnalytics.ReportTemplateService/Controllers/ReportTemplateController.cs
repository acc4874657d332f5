/*
 * Exposes the report store over HTTP under api/v1/report-template, with one action per
 * IReportTemplateService method. Each action builds a fresh ReportTemplateAccessor from the shared
 * ReportTemplateManager and the user id in the request header, then forwards its arguments
 * unchanged. The AuditFault filter turns the accessor's FaultException<AuditResource> into a 400
 * reply carrying the resource; other exceptions pass through the filter untouched.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Obnevio.AuditAnalytics.ReportTemplateService.Impl;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Controllers
{
    /// <summary>
    /// Serves the local report store to the report site; the user is the one the x-lfat-userId
    /// header names. A refused request answers 400 with the AuditResource, which the client
    /// throws again as FaultException&lt;AuditResource&gt;.
    /// </summary>
    [ApiController]
    [Route("api/v1/report-template")]
    [AuditFault]
    public class ReportTemplateController : ControllerBase
    {
        private ReportTemplateManager Manager { get; }

        public ReportTemplateController(ReportTemplateManager manager)
        {
            Manager = manager;
        }

        /// <summary>
        /// Built anew on each read, so every action gets an accessor bound to the current request's
        /// user, while the manager underneath is the single one injected into the controller.
        /// </summary>
        private IReportTemplateService Accessor => new ReportTemplateAccessor(Manager, Request.Headers["x-lfat-userId"]);

        [HttpGet("{dataSource}")]
        public Task<IEnumerable<ReportMetadata>> GetReports(string dataSource, bool writable = false, CancellationToken cancellationToken = default)
            => Accessor.GetReports(dataSource, writable, cancellationToken);

        [HttpGet("{dataSource}/by-name")]
        public Task<IEnumerable<ReportMetadata>> GetReportsByName(string dataSource, string name, CancellationToken cancellationToken = default)
            => Accessor.GetReportsByName(dataSource, name, cancellationToken);

        /// <summary>
        /// isDraft comes from the query string, as in GET .../{dataSource}/{reportId}?isDraft=true,
        /// and selects the draft store instead of the saved one.
        /// </summary>
        [HttpGet("{dataSource}/{reportId}")]
        public Task<ReportTemplate> LoadReport(string dataSource, string reportId, bool isDraft = false, CancellationToken cancellationToken = default)
            => Accessor.LoadReport(dataSource, reportId, isDraft, cancellationToken);

        /// <summary>
        /// The template comes from the JSON body; force lets a same-named report the user may write
        /// be replaced.
        /// </summary>
        [HttpPost("{dataSource}")]
        public Task<ReportMetadata> SaveReport(string dataSource, [FromBody] ReportTemplate template, bool force = false, CancellationToken cancellationToken = default)
            => Accessor.SaveReport(dataSource, template, force, cancellationToken);

        /// <summary>
        /// newName and force are query-string values, not body fields.
        /// </summary>
        [HttpPut("{dataSource}/{reportId}/name")]
        public Task<string> RenameReport(string dataSource, string reportId, string newName, bool force = false, CancellationToken cancellationToken = default)
            => Accessor.RenameReport(dataSource, reportId, newName, force, cancellationToken);

        [HttpPut("{dataSource}/{reportId}/share")]
        public Task ShareReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
            => Accessor.ShareReport(dataSource, reportId, cancellationToken);

        [HttpDelete("{dataSource}/{reportId}")]
        public Task<bool> DeleteReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
            => Accessor.DeleteReport(dataSource, reportId, cancellationToken);
    }

    public sealed class AuditFaultAttribute : ExceptionFilterAttribute
    {
        public override void OnException(ExceptionContext context)
        {
            // Leaving context.Result unset for any other exception means this filter does not
            // handle it.
            if (context.Exception is FaultException<AuditResource> fault)
            {
                context.Result = new BadRequestObjectResult(fault.Detail);
            }
        }
    }
}
