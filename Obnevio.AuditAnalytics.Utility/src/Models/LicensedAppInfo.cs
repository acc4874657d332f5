/*
 * Plain data holder pairing a product id and product name with a System.Version.
 */
using System;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    public sealed class LicensedAppInfo
    {
        public int ProductId { get; set; }
        public Version Version { get; set; }
        public string ProductName { get; set; }
    }
}
