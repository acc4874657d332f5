/*
 * Defines the import service's health model: an ordered status enum, constant aliases for its
 * values, an asynchronous check contract, and the result object that carries the status and
 * details under camelCase JSON names.
 */
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Health of the import service; the order Healthy &lt; Warning &lt; Critical is relied on.
    /// </summary>
    public enum HealthStatus
    {
        /// <summary>
        /// The explicit values 0 to 2 fix the severity order, so a numeric comparison ranks
        /// Critical above Warning above Healthy.
        /// </summary>
        Healthy = 0,
        Warning = 1,
        Critical = 2,
    }

    /// <summary>
    /// The names the health check gives to the <see cref="HealthStatus"/> values.
    /// </summary>
    public static class CheckStatus
    {
        /// <summary>
        /// These constants are aliases of the enum members, so Failure and Critical compare equal.
        /// </summary>
        public const HealthStatus Normal = HealthStatus.Healthy;
        public const HealthStatus Warning = HealthStatus.Warning;
        public const HealthStatus Failure = HealthStatus.Critical;
    }

    public interface IHealthCheck
    {
        /// <summary>
        /// The token defaults, so callers may omit it.
        /// </summary>
        Task<HealthCheckResult> GetHealth(CancellationToken cancellationToken = default);
    }

    public class HealthCheckResult
    {
        [JsonProperty(PropertyName = "status")]
        public HealthStatus Status { get; set; }

        [JsonProperty(PropertyName = "output")]
        public string Output { get; set; }

        [JsonProperty(PropertyName = "pendingSize")]
        public int PendingSize { get; set; }

        [JsonProperty(PropertyName = "failedRepositoryRatio")]
        public double FailedRepositoryRatio { get; set; }

        [JsonProperty(PropertyName = "metadataServiceFailure")]
        public int MetadataServiceFailure { get; set; }

        [JsonProperty(PropertyName = "errorCodes")]
        public string[] ErrorCodes { get; set; }

        [JsonProperty(PropertyName = "followUpActions")]
        public string[] FollowUpActions { get; set; }
    }
}
