using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.TrusteeService
{
    public interface ITrusteeService
    {
        /// <summary>
        /// The user with the given id (its Sid or account name), or null when the directory has none.
        /// </summary>
        Task<TrusteeInfo> GetUser(string customerId, string userId, CancellationToken cancellationToken = default);
    }

    public interface ITrusteeAutoComplete
    {
        /// <summary>
        /// Users and groups whose name or display name starts with the input name.
        /// </summary>
        Task<IEnumerable<TrusteeAutoCompleteSuggestion>> AutoComplete(string customerId, TrusteeAutoCompleteInput input, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Trustee kinds as the analytics engine numbers them.
    /// </summary>
    public static class TrusteeType
    {
        public const int RepositoryUser = 1;
    }
}
