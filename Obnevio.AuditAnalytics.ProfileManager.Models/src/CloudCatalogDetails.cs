using Obnevio.AuditAnalytics.ApiClient;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the FTS catalog metadata for servers running in the cloud (non-standalone mode).
    /// </summary>
    /// <remarks>
    /// This class handles the specific logic where the catalog name (customer id) must be prefixed 
    /// to the FTS host address.
    /// </remarks>
    public class CloudCatalogDetails : CatalogDetails
    {
        /// <summary>
        /// Gets or sets the host address, ensuring it includes the <see cref="CatalogDetails.Catalog"/> prefix.
        /// </summary>
        public override string Host
        {
            // The prefix check is a plain StartsWith with no separator. A host that merely begins
            // with the same text as Catalog is returned unchanged. Example: Catalog "ab", host
            // "abc.example" stays "abc.example", while host "fts.example" becomes
            // "ab.fts.example".
            get
            {
                // If a catalog name is set and the host doesn't already start with it, 
                // prepend the catalog name + "." to form the correct cloud subdomain.
                if(Catalog != null && !base.Host.StartsWith(Catalog))
                {
                    return $"{Catalog}.{base.Host}";
                }
                else
                {
                    return base.Host;
                }
            }
            // The stored value stays unprefixed, and the prefix is added only on read. Reading
            // Host and writing it back is therefore stable, because the second read sees the
            // prefix and does not add it again.
            set
            {
                base.Host = value;
            }
        }
        /// <summary>
        /// Initializes a new instance from generic FTS connection details.
        /// </summary>
        public CloudCatalogDetails(FtsDetails ftsInfo) : base(ftsInfo) { }

        /// <summary>
        /// Initializes a new instance based on an existing catalog instance.
        /// </summary>
        public CloudCatalogDetails(CatalogDetails catalogInfo) : base(catalogInfo) { }
    }
}
