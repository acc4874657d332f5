/*
 * Pairs an error flag with the exception behind it. Default is one lazily built no-error instance
 * shared by every caller, so setting its properties changes what all later readers of Default see.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    public sealed class ServiceStatus
    {
        public static ServiceStatus Default => lazyServiceStatus.Value;

        private static Lazy<ServiceStatus> lazyServiceStatus = new Lazy<ServiceStatus>(() => new ServiceStatus(false, null));

        public bool HasError { get; set; }
        public Exception Exception { get; set; }

        public ServiceStatus(bool hasError, Exception ex)
        {
            this.HasError = hasError;
            this.Exception = ex;
        }
    }
}
