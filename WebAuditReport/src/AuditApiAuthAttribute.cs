/*
 * Web API authentication filter that, when configuration allows anonymous access, puts the shared
 * anonymous principal from AuditAuthenticationAttribute on the request. Otherwise it leaves the
 * principal as it is and adds no challenge.
 */
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Filters;

namespace WebAuditReport
{
    public sealed class AuditApiAuthAttribute : IAuthenticationFilter
    {
        public bool AllowMultiple => false;

        public async Task AuthenticateAsync(HttpAuthenticationContext context, CancellationToken cancellationToken)
        {
            if (Configuration.AllowAnonymous)
            {
                context.Principal = AuditAuthenticationAttribute.AnonymousPrincipal;
            }
            await Task.FromResult(0).ConfigureAwait(false);
        }

        public async Task ChallengeAsync(HttpAuthenticationChallengeContext context, CancellationToken cancellationToken)
        {
            await Task.FromResult(0).ConfigureAwait(false);
        }
    }
}
