// Stand-in for ASP.NET's own synchronization context, which Mono lacks: the callbacks of a request's
// async work run with the request's HttpContext.Current, as under IIS.
using System.Threading;
using System.Web;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Utilities
{
    public sealed class RequestSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext context;

        public RequestSynchronizationContext(HttpContext context)
        {
            this.context = context;
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            var previous = HttpContext.Current;
            var previousContext = Current;
            HttpContext.Current = context;
            SetSynchronizationContext(this);
            try
            {
                d(state);
            }
            finally
            {
                HttpContext.Current = previous;
                SetSynchronizationContext(previousContext);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            ThreadPool.QueueUserWorkItem(_ => Send(d, state));
        }

        public override SynchronizationContext CreateCopy() => new RequestSynchronizationContext(context);
    }
}
