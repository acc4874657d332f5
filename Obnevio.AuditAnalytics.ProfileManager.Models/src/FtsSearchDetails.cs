using Obnevio.AuditAnalytics.ApiClient;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the connection details specifically for the FTS Search service (searchd).
    /// </summary>
    public class FtsSearchDetails : FtsDetails
    {
        /// <summary>
        /// Gets or sets the host address for the FTS Search service.
        /// </summary>
        public override string Host
        {
            // Reads and writes the base backing field directly. No host rewriting is applied, so
            // the value is used exactly as configured.
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Gets or sets the port number for the FTS Search service.
        /// Defaults to <c>5053</c>. Omitted in serialization if it matches the default.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5053)]
        public override int Port { get => port; set => port = value; }

        /// <summary>
        /// Gets or sets the API version for the FTS Search service.
        /// Defaults to <c>9</c>.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(9)]
        public override int ApiVersion
        {
            // With IgnoreAndPopulate, a missing value becomes 9 when deserialized, and 9 is not
            // written out.
            get => apiVersion;
            set => apiVersion = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use SSL/TLS for the connection.
        /// </summary>
        public override bool UseSsl
        {
            get => useSsl;
            set => useSsl = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtsSearchDetails"/> class with default values.
        /// </summary>
        public FtsSearchDetails()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtsSearchDetails"/> class by copying connection details
        /// from a generic <see cref="FtsDetails"/> object.
        /// </summary>
        /// <param name="ftsInfo">The source FTS details to copy from.</param>
        public FtsSearchDetails(FtsDetails ftsInfo)
        {
            // Copies all four connection values over the defaults. A 0 port or a null host in the
            // source is copied as it is.
            Host = ftsInfo.Host;
            Port = ftsInfo.Port;
            ApiVersion = ftsInfo.ApiVersion;
            UseSsl = ftsInfo.UseSsl;
        }
    }
}
