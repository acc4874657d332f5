using Obnevio.AuditAnalytics.ApiClient;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the connection details specifically for the Full-Text Search (FTS) API.
    /// </summary>
    public class FtsNodeDetails : FtsDetails
    {
        /// <summary>
        /// Gets or sets the host address for the FTS API.
        /// </summary>
        public override string Host
        {
            // Plain pass-through to the base backing field. The host is used exactly as set.
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Gets or sets the port number for the FTS API.
        /// Defaults to <c>5053</c>. Omitted in serialization if it matches the default.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5053)]
        public override int Port { get => port; set => port = value; }

        /// <summary>
        /// Gets or sets the API version for the FTS connector.
        /// Defaults to <c>9</c>.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(9)]
        public override int ApiVersion
        {
            // With IgnoreAndPopulate, a missing value reads back as 9, and 9 is never written.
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
        /// Initializes a new instance of the <see cref="FtsNodeDetails"/> class with default values.
        /// </summary>
        public FtsNodeDetails()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtsNodeDetails"/> class by copying connection details
        /// from a generic <see cref="FtsDetails"/> object.
        /// </summary>
        /// <param name="ftsInfo">The source FTS details to copy from.</param>
        public FtsNodeDetails(FtsDetails ftsInfo)
        {
            // Copies all four connection values. The source's values win over the attribute
            // defaults, including 0 or null.
            Host = ftsInfo.Host;
            Port = ftsInfo.Port;
            ApiVersion = ftsInfo.ApiVersion;
            UseSsl = ftsInfo.UseSsl;
        }
    }
}
