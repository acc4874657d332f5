using Obnevio.AuditAnalytics.ApiClient;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the connection details specifically for the FTS Supervisor service.
    /// </summary>
    public class FtsSupervisorDetails : FtsDetails
    {
        /// <summary>
        /// Gets or sets the host address for the FTS Supervisor service.
        /// </summary>
        public override string Host
        {
            // Reads and writes the base backing field directly. Unlike CloudCatalogDetails, no
            // host rewriting is applied.
            get => host;
            set => host = value;
        }

        /// <summary>
        /// Gets or sets the port number for the FTS Supervisor service.
        /// Defaults to <c>5053</c>. Omitted in serialization if it matches the default.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5053)]
        public override int Port { get => port; set => port = value; }

        /// <summary>
        /// Gets or sets the API version for the FTS Supervisor service.
        /// Defaults to <c>9</c>.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(9)]
        public override int ApiVersion
        {
            // With IgnoreAndPopulate, a missing value is filled with 9 on read, and 9 is left out
            // on write.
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
        /// Initializes a new instance of the <see cref="FtsSupervisorDetails"/> class with default values.
        /// </summary>
        public FtsSupervisorDetails()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtsSupervisorDetails"/> class by copying connection details
        /// from a generic <see cref="FtsDetails"/> object.
        /// </summary>
        /// <param name="ftsInfo">The source FTS details to copy from.</param>
        public FtsSupervisorDetails(FtsDetails ftsInfo)
        {
            // Goes through the overridden setters, so the values land in the same backing fields
            // the getters read. The source's values replace the defaults, including 0 or null.
            Host = ftsInfo.Host;
            Port = ftsInfo.Port;
            ApiVersion = ftsInfo.ApiVersion;
            UseSsl = ftsInfo.UseSsl;
        }
    }
}
