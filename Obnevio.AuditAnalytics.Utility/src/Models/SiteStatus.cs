/*
 * Pairs an error flag with the exception behind it. Default is one lazily built no-error instance
 * shared by every caller, so setting its properties changes what all later readers of Default see.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    public sealed class SiteStatus
    {
        public static SiteStatus Default => lazySiteStatus.Value;

        private static Lazy<SiteStatus> lazySiteStatus = new Lazy<SiteStatus>(() => new SiteStatus(false, null));

        public bool HasError { get; set; }
        public Exception Exception { get; set; }

        public SiteStatus(bool hasError, Exception ex)
        {
            this.HasError = hasError;
            this.Exception = ex;
        }
    }
}
