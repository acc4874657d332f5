/*
 * Carries a numeric status and output text, serialized by Json.NET as status and output.
 */
using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.Utility
{
    public class HealthCheckResult
    {
        [JsonProperty(PropertyName = "status")]
        public int Status { get; set; }
        [JsonProperty(PropertyName = "output")]
        public string Output { get; set; }
    }
}
