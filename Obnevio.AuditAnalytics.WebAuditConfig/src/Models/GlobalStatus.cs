namespace Obnevio.AuditAnalytics.WebAuditConfig.Models
{
    /// <summary>
    /// To hold any state that must be kept in memory for the lifetime of the web app.
    /// </summary>
    public static class GlobalStatus
    {
        /// <summary>
        /// If this is the first time the user is loading the web app since it started.
        /// </summary>
        public static bool FirstRun { get; set; } = true;
    }
}
