using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.AuditUtils
{
    public static class FtsErrorCodes
    {
        /// <summary>
        /// Fault ids of the search engine that mean a transient failure (internal error, tripped
        /// breakers), so the same request may succeed when sent again.
        /// </summary>
        public static readonly ISet<string> NeedRetry = new HashSet<string> { "C0008001", "C0008002" };
    }
}
