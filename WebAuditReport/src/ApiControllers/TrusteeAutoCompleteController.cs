/*
 * Suggests trustees for a typed name. The route's dataSource is resolved to its schema, then the
 * name and the schema's IsLfsSchema flag go to the auto-complete service, scoped to the caller's
 * CustomerId.
 */
using Obnevio.AuditAnalytics.TrusteeService;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using WebAuditReport.Models;
using WebAuditReport.Utilities;
using System.Threading.Tasks;
using System.Web.Http;

namespace WebAuditReport.ApiControllers
{
    [RoutePrefix("api/Trustee")]
    public class TrusteeAutoCompleteController : ReportBaseController
    {
        /// <summary>
        /// Read from ManualInjection on every access instead of being cached.
        /// </summary>
        private ITrusteeAutoComplete AcsTrusteeAutoCompleteService { get => ManualInjection.AcsTrusteeAutoCompleteService; }


        [HttpGet]
        [Route("{dataSource}")]
        public async Task<System.Collections.Generic.IEnumerable<TrusteeAutoCompleteSuggestion>> AutoCompleteByName(string dataSource, string name)
        {
            var schema = GetSchema(ref dataSource);
            return await AcsTrusteeAutoCompleteService.AutoComplete(CustomerId, new TrusteeAutoCompleteInput(name, schema.IsLfsSchema)).ConfigureAwait(false);
        }
    }
}
