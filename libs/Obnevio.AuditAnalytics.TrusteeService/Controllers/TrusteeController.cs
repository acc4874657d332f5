/*
 * Exposes the trustee lookups over HTTP under api/v1/trustee. Each action passes its call straight
 * to the injected service and returns the result unchanged. TrusteeServiceClient builds its
 * requests for these same routes.
 */
using Microsoft.AspNetCore.Mvc;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.TrusteeService.Controllers
{
    /// <summary>
    /// Serves ITrusteeService and ITrusteeAutoComplete from the registered directory to the report site.
    /// </summary>
    [ApiController]
    [Route("api/v1/trustee")]
    public class TrusteeController : ControllerBase
    {
        private ITrusteeService TrusteeService { get; }

        private ITrusteeAutoComplete AutoCompleteService { get; }

        public TrusteeController(ITrusteeService trusteeService, ITrusteeAutoComplete autoCompleteService)
        {
            TrusteeService = trusteeService;
            AutoCompleteService = autoCompleteService;
        }

        /// <summary>
        /// customerId and userId bind from the query string, e.g. GET
        /// user?customerId=c&amp;userId=u.
        /// </summary>
        [HttpGet("user")]
        public async Task<TrusteeInfo> GetUser(string customerId, string userId, CancellationToken cancellationToken = default)
        {
            return await TrusteeService.GetUser(customerId, userId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The input is read from the JSON body and customerId from the query, matching how
        /// TrusteeServiceClient posts it.
        /// </summary>
        [HttpPost("auto-complete")]
        public async Task<IEnumerable<TrusteeAutoCompleteSuggestion>> AutoComplete(string customerId, [FromBody] TrusteeAutoCompleteInput input, CancellationToken cancellationToken = default)
        {
            return await AutoCompleteService.AutoComplete(customerId, input, cancellationToken).ConfigureAwait(false);
        }
    }
}
