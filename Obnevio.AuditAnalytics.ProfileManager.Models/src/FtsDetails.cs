/*
 * Connection settings for the full text search server, whose Host, Port, ApiVersion and UseSsl
 * getters can be redirected to process-wide static values. The first instance to call
 * InitializeAsGlobalSetting fixes that choice for the whole process. With enforcement on, that
 * instance's values become the globals and every instance then reports them, while the setters
 * still write only the instance fields.
 */
using System.ComponentModel;
using Obnevio.AuditAnalytics.Utility;
using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public class FtsDetails
    {
        protected string host;

        protected int port = 5053;

        protected int apiVersion = 9;

        protected bool useSsl;

        /// <summary>
        /// The private field is what gets serialized, so an unset timeout is stored as 0, not as
        /// the 600000 default that the getter reports.
        /// </summary>
        [JsonProperty("Timeout")]
        private int timeout;

        private static string GlobalHost;
        private static int GlobalPort = 5053;
        private static int GlobalApiVersion = 9;
        private static bool GlobalUseSsl;

        /// <summary>
        /// Read by every getter below; it is set only by the first InitializeAsGlobalSetting call.
        /// </summary>
        private static bool EnforceGlobalSettings = false;

        private static bool GlobalSettingInitialized = false;

        public FtsDetails()
        {
        }

        public FtsDetails(FtsDetails ftsInfo)
        {
            // Copies through the getters, so under enforcement the copy's fields hold the global
            // values rather than the source's own.
            this.Host = ftsInfo.Host;
            this.Port = ftsInfo.Port;
            this.ApiVersion = ftsInfo.ApiVersion;
            this.UseSsl = ftsInfo.UseSsl;
            // The field is copied directly, so an unset timeout stays unset in the copy.
            this.timeout = ftsInfo.timeout;
        }

        public virtual string Host
        {
            get
            {
                return EnforceGlobalSettings ? GlobalHost : this.host;
            }
            set
            {
               this.host = value;
            }
        }

        /// <summary>
        /// IgnoreAndPopulate with DefaultValue omits 5053 on write and fills in 5053 when the value
        /// is missing on read.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(5053)]
        public virtual int Port
        {
            get
            {
                return EnforceGlobalSettings ? GlobalPort : this.port;
            }
            set
            {
                this.port = value;
            }
        }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
        [DefaultValue(9)]
        public virtual int ApiVersion
        {
            get
            {
                return EnforceGlobalSettings ? GlobalApiVersion : this.apiVersion;
            }
            set
            {
                this.apiVersion = value;
            }
        }

        public virtual bool UseSsl
        {
            get
            {
                return EnforceGlobalSettings ? GlobalUseSsl : this.useSsl;
            }
            set
            {
                this.useSsl = value;
            }
        }

        /// <summary>
        /// The time to wait while sending or receiving message, unit is MS
        /// </summary>
        [JsonIgnore]
        public int Timeout
        {
            get
            {
                // Zero or negative means unset and reads as 600000 ms, which is ten minutes.
                return timeout > 0 ? timeout : 600000;
            }
            set { this.timeout = value;  }
        }

        [JsonIgnore]
        public bool IsTimeoutSet => timeout > 0;

        public void InitializeAsGlobalSetting(bool enforceGlobalSetting = true)
        {
            if (GlobalSettingInitialized || this == null)
            {
                // Later calls return at once, even if they pass a different argument.
                return;
            }

            if (enforceGlobalSetting)
            {
                // Reads the fields, not the getters, so this instance's own values become the
                // globals.
                GlobalHost = this.host;
                GlobalPort = this.port;
                GlobalApiVersion = this.apiVersion;
                GlobalUseSsl = this.useSsl;
                EnforceGlobalSettings = true;
            }
            else
            {
                EnforceGlobalSettings = false;
            }

            GlobalSettingInitialized = true;
        }
    }
}
