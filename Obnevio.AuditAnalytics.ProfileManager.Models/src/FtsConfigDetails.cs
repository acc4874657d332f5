using Obnevio.AuditAnalytics.ApiClient;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the connection details specifically for the FTS Configuration service (fts-cfg).
    /// </summary>
    public class FtsConfigDetails : FtsDetails
    {
        /// <summary>
        /// Gets or sets the host address for the FTS Configuration service.
        /// </summary>
        public override string Host
        {
            // Plain pass-through to the base backing field. No prefix is added to the host.
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Gets or sets the port number for the FTS Configuration service.
        /// Defaults to <c>5053</c>. Omitted in serialization if it matches the default.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5053)]
        public override int Port { get => port; set => port = value; }

        /// <summary>
        /// Gets or sets the API version for the FTS Configuration service.
        /// Defaults to <c>9</c>.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)] 
        [DefaultValue(9)]
        public override int ApiVersion 
        {
            // With IgnoreAndPopulate, a missing value is filled with 9 when loaded, and 9 is
            // omitted when saved.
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
        /// Initializes a new instance of the <see cref="FtsConfigDetails"/> class with default values.
        /// </summary>
        public FtsConfigDetails()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtsConfigDetails"/> class by copying connection details
        /// from a generic <see cref="FtsDetails"/> object.
        /// </summary>
        /// <param name="ftsInfo">The source FTS details to copy from.</param>
        public FtsConfigDetails(FtsDetails ftsInfo) : base(ftsInfo)
        {
            // Copies every connection value from the source. Whatever the source holds, even 0 or
            // null, replaces the attribute defaults.
            Host = ftsInfo.Host;
            Port = ftsInfo.Port;
            ApiVersion = ftsInfo.ApiVersion;
            UseSsl = ftsInfo.UseSsl;
        }
    }
}
