using Obnevio.AuditAnalytics.Utility.Models;
using System;

namespace Obnevio.AuditAnalytics.Utility
{
    public class GlobalVariables
    {
        #region Singleton
        /// <summary>
        /// Created on first read of Default, and the Lazy default mode lets only one thread run the
        /// factory, so every caller gets the same instance.
        /// </summary>
        private static readonly Lazy<GlobalVariables> LazyDefault = new Lazy<GlobalVariables>(() => new GlobalVariables());

        /// <summary>
        /// Gets the singleton of global variables.
        /// </summary>
        public static GlobalVariables Default => LazyDefault.Value;
        #endregion
        public string LicenseConfigurationPath { get; set; }
        public string EffectiveLicenseConfigurationPath { get; private set; }
        public LicensedAppInfo AppInfo { get; set; }


        public string AppConfigFilePath { get; set; }
        public string AppConfigPath { get; set; }
        public string EffectiveAppConfigPath { get; private set; }
        public string EffectiveAppConfigFilePath { get; private set; }
        public string GlobalConfigFilePath { get; set; }
        public string GlobalConfigPath { get; set; }
        public string EffectiveGlobalConfigPath { get; private set; }
        public string EffectiveGlobalConfigFilePath { get; private set; }
        public bool? InitLfdsAsWebApp { get; set; }
        public bool EffectiveInitLfdsAsWebApp { get; private set; }

#if NETFRAMEWORK
        /// <summary>
        /// Falls back to the AppDomain's own config file when AppConfigFilePath is null or empty,
        /// and always loads it read-only.
        /// </summary>
        public void InitAppConfig()
        {
            this.EffectiveAppConfigFilePath = this.AppConfigFilePath;
            if (string.IsNullOrEmpty(this.EffectiveAppConfigFilePath))
            {
                this.EffectiveAppConfigFilePath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            }

            // Unlike the file path, an empty AppConfigPath is passed on unchanged, with no
            // fallback.
            this.EffectiveAppConfigPath = this.AppConfigPath;
            ConfigurationManager.Default.Load(this.EffectiveAppConfigPath, this.EffectiveAppConfigFilePath, readOnly: true);
        }
#endif

        /// <summary>
        /// Only an admin gets a writable global config; everyone else loads it read-only.
        /// </summary>
        public void InitGlobalConfig(bool isAdmin)
        {
            this.EffectiveGlobalConfigFilePath = this.GlobalConfigFilePath;
            this.EffectiveGlobalConfigPath = this.GlobalConfigPath;
            ConfigurationManager.Default.Load(this.GlobalConfigPath, this.EffectiveGlobalConfigFilePath, readOnly: !isAdmin);
        }
    }
}
