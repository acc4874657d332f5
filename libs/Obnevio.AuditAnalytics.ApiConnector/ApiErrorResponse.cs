namespace Obnevio.AuditAnalytics.ApiConnector
{
    /// <summary>
    /// Body of a refused API request.
    /// </summary>
    public class ApiErrorResponse
    {
        public string Title { get; set; }
    }
}
