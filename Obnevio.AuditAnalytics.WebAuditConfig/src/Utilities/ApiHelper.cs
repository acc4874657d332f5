namespace Obnevio.AuditAnalytics.WebAuditConfig.Utilities
{
    public static class ApiHelper
    {
        /// <summary>The app-relative path the site's Web API is served under.</summary>
        public const string WebApiExecutionPath = "~/api";
    }
}
