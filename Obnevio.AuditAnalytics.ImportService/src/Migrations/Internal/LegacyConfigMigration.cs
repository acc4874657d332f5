/*
 * Moves a legacy configuration into the current stores. Audit-data folders are merged into the
 * saved Configuration, each legacy repository becomes a data-source profile with a retention limit
 * and default reports, and user permissions are written as trustees onto the matching profiles.
 * Migrate is the entry point and runs these stages in a fixed order, because the permission stage
 * looks up profiles by name and server after the repository stage has added them. The result lists
 * the names of repositories whose profile was added.
 */
using Obnevio.AuditAnalytics.ImportService.Migrations.Internal;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Properties = Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ImportService.Migrations.Internal
{
    public class LegacyConfigMigration
    {
        /// <summary>
        /// Thirty days in seconds (30 × 86,400 = 2,592,000), the unit in which retention limits are
        /// written below.
        /// </summary>
        private static readonly int OneMonthInSec = (int)new TimeSpan(30, 0, 0, 0).TotalSeconds;
        public LegacyConfig LegacyConfig { get; }
        private ProfileManagement ProfileManagement { get; }
        private IProfileManager ProfileManager { get; }
        public Configuration Configuration { get; }
        public IReportTemplateManagement ReportTemplateManagement { get; }

        public LegacyConfigMigration(
            LegacyConfig legacyConfig,
            Configuration configuration,
            ProfileManagement profileManagement,
            IProfileManager profileManager,
            IReportTemplateManagement reportTemplateManagement)
        {
            this.LegacyConfig = legacyConfig;
            this.ProfileManagement = profileManagement;
            this.ProfileManager = profileManager;
            this.Configuration = configuration;
            this.ReportTemplateManagement = reportTemplateManagement;
        }

        /// <summary>
        /// Checks the full-text search status first and throws before any stage runs unless it
        /// reports "Running", so a failed check leaves the configuration and profiles untouched.
        /// ConvertFolders saves the configuration on its own. A failing repository is only logged,
        /// but an exception from a permission update propagates out of this method.
        /// </summary>
        internal async Task<string[]> Migrate(CancellationToken cancellationToken = default)
        {
            var helper = new Utilities.CatalogHelper(new FtsDetails {
                Host = Configuration.EffectiveFts.IndexServer.Host,
            }, Configuration, "commonSchema", null);
            var status = await helper.GetFtsStatus().ConfigureAwait(false);
            if (status != "Running")
            {
                LogHelper.Log(Properties.ResourceWrapper.WarnLfftsNotRunning);
                throw LogHelper.LogWhenThrow(
                    AuditResourceHelper.CreateException(Properties.ResourceWrapper.WarnMigrationRepositoryFailed),
                    null);
            }
            ConvertFolders();
            var succeededRepos = await ConvertRepositories(cancellationToken).ConfigureAwait(false);
            await ConvertPermissions(cancellationToken).ConfigureAwait(false);
            return succeededRepos;
        }

        /// <summary>
        /// Does nothing when there are no legacy locations, so Configuration.Save is only called
        /// when folders were migrated.
        /// </summary>
        private void ConvertFolders()
        {
            if (LegacyConfig.AuditDataLocations != null && LegacyConfig.AuditDataLocations.Length > 0)
            {
                LogHelper.Log(Properties.ResourceWrapper.InfoMigrationStage, string.Join(";", LegacyConfig.AuditDataLocations.Select(it => it.Path)));
                var migratedFolders = LegacyConfig.AuditDataLocations.Select(l => new AuditLogFolderDetails(AuditLogFolder.Parse(l.Path))).ToArray();
                // With no existing audit config, a new file-sourced one holding just the migrated
                // folders is created.
                if (Configuration.AuditConfig is null)
                {
                    Configuration.AuditConfig = new AuditConfig()
                    {
                        SourceFolders = migratedFolders,
                        SourceType = SourceType.File,
                    };
                }
                else
                {
                    var config = Configuration.AuditConfig;
                    var presentFolders = config.SourceFolders ?? Array.Empty<AuditLogFolder>();
                    // Existing folders and migrated ones are combined and de-duplicated by
                    // FullPath, so running the migration again does not add the same folder twice.
                    var updatedFolders = LinqHelper.DistinctBy(presentFolders.Concat(migratedFolders.Select(f => new AuditLogFolder(f))), f => f.FullPath)
                        .ToArray();
                    // The config is rebuilt rather than edited. SourceType is forced to File, and
                    // AWSS3Profile is the only other setting carried over from the previous
                    // config.
                    Configuration.AuditConfig = new AuditConfig
                    {
                        SourceFolders = updatedFolders,
                        SourceType = SourceType.File,
                        AWSS3Profile = config.AWSS3Profile,
                    };
                }
                Configuration.Save();
            }
        }

        private async Task<string[]> ConvertRepositories(CancellationToken cancellationToken = default)
        {
            // Null and empty repository lists both yield an empty result.
            if (LegacyConfig.RepositoryList is null || LegacyConfig.RepositoryList.Length == 0) { return Array.Empty<string>(); }
            var repos = new List<string>();
            foreach (var repo in LegacyConfig.RepositoryList)
            {
                LogHelper.Log(Properties.ResourceWrapper.InfoMigrationStage, repo.Name + ":" + repo.Server);
                string password = string.Empty;
                // The machine-protected password takes precedence over the plain one. LocalMachine
                // scope lets any account on the same machine unprotect it. If Base64 decoding or
                // unprotecting fails, the exception is swallowed and the password stays empty, so
                // the profile is still created.
                if (!string.IsNullOrEmpty(repo.Credentials.EncryptedPasswordM))
                {
                    try
                    {
                        var data = System.Convert.FromBase64String(repo.Credentials.EncryptedPasswordM);
                        var decodedData = ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
                        password = Encoding.UTF8.GetString(decodedData);
                    }
                    catch { }
                }
                else if (!string.IsNullOrEmpty(repo.Credentials.UnencryptedPassword))
                {
                    password = repo.Credentials.UnencryptedPassword;
                }
                var profile = new DataSourceProfile
                {
                    DataSource = new RepositorySource
                    {
                        RepositoryName = repo.Name,
                        ServerName = repo.Server,
                        UseSsl = repo.UseSsl,
                        SetOnlyPassword = password,
                        UserName = repo.Credentials.UserName,
                        Guid = repo.Guid,
                        CustomerId = "123456789",
                    },
                    IsDefault = repo.Default,
                    SchemaId = "commonSchema",
                };
                try
                {
                    // Retention is the largest relative start offset, rounded up to whole 30-day
                    // months. For example, "-45d" trims to "45", 45 / 30 = 1.5 rounds up to 2, and
                    // 2 × 2,592,000 = 5,184,000 seconds.
                    int maxMonth = 0;
                    foreach (var range in repo.DateRanges)
                    {
                        if (range.StartDate.Type == "Relative")
                        {
                            // Relative values must look like "-Nd". Anything else throws, and the
                            // catch below skips only the retention setting for this repository.
                            if (!range.StartDate.Value.StartsWith("-") || !range.StartDate.Value.EndsWith("d"))
                            {
                                throw new ArgumentException($"Invalid relative date value {range.StartDate.Value}");
                            }
                            int thisMonthCount = (int)Math.Ceiling(double.Parse(range.StartDate.Value.Trim('-', 'd')) / 30d);
                            maxMonth = Math.Max(maxMonth, thisMonthCount);
                        }
                    }
                    // Only results from 1 to 600 months are used. A repository with date ranges
                    // but no usable relative start (0 months, or more than 600) gets 12 months.
                    // One with an empty range list gets a default RetentionOptions.
                    if (maxMonth > 0 && maxMonth <= 600)
                    {
                        profile.Retention = new RetentionOptions { Limitation = maxMonth * OneMonthInSec };
                    }
                    else if (repo.DateRanges.Length != 0)
                    {
                        profile.Retention = new RetentionOptions { Limitation = 12 * OneMonthInSec };
                    }
                    else
                    {
                        profile.Retention = new RetentionOptions();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log(Properties.ResourceWrapper.InfoMigrationSkipFailed, repo.Name + ".DateRanges");
                    LogHelper.WarnLevelLog(ex, null);
                }
                try
                {
                    await ProfileManagement.AddProfile(profile, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // A profile that cannot be added is logged and left out of the returned names,
                    // and the remaining repositories still run.
                    LogHelper.Log(AuditResourceHelper.CreateException(Properties.ResourceWrapper.WarnMigrationOneRepositoryFailed, ex, profile.Id), null);
                    continue;
                }
                LogHelper.Log(Properties.ResourceWrapper.InfoMigrationSucceedFor, profile.Id);
                try
                {
                    // A failure to create default reports is only logged. The repository still
                    // counts as migrated.
                    await ReportTemplateManagement.InitDefaultReports(profile.Id, profile.SchemaId).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(AuditResourceHelper.CreateException(Properties.ResourceWrapper.WarnReportingSiteFailedInitRepo, ex, repo.Name), null);
                }
                repos.Add(repo.Name);
            }
            return repos.ToArray();
        }

        private async Task ConvertPermissions(CancellationToken cancellationToken = default)
        {
            // Reads all profiles once up front. Each legacy permission is matched to a profile
            // whose repository name and server equal its own, ignoring case.
            if (LegacyConfig.UserPermissions is null || LegacyConfig.UserPermissions.Length == 0) { return; }
            var profiles = await ProfileManager.GetProfiles().ConfigureAwait(false);
            foreach (var permission in LegacyConfig.UserPermissions)
            {
                var profile = profiles.FirstOrDefault(it => it.DataSource is RepositorySource source &&
                    string.Equals(((ADataSource)source).Name, permission.Name, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(source.ServerName, permission.Server, StringComparison.InvariantCultureIgnoreCase));
                // Permissions without a matching profile are skipped with no log entry.
                if (profile is { })
                {
                    // Starts from a fresh Permissions object. Legacy trustees whose SID already
                    // appears in its Allowed or Denied list are filtered out before conversion. A
                    // null Allowed or Denied list contributes nothing.
                    var permissions = new Permissions();
                    var convertedAllowed = permission.Allowed?
                        .Where(legacyTrustee => !permissions.Allowed.Any(trustee => MatchTrustee(legacyTrustee, trustee)))
                        .Select(Convert)
                        .ToArray();
                    var convertedDenied = permission.Denied?
                        .Where(legacyTrustee => !permissions.Denied.Any(trustee => MatchTrustee(legacyTrustee, trustee)))
                        .Select(Convert)
                        .ToArray();
                    permissions.Allowed = permissions.Allowed.Concat(convertedAllowed ?? Array.Empty<TrusteeInfo>()).ToArray();
                    permissions.Denied = permissions.Denied.Concat(convertedDenied ?? Array.Empty<TrusteeInfo>()).ToArray();
                    LogHelper.Log(
                        Properties.ResourceWrapper.InfoMigrationStage,
                        permission.Name + ":" + permission.Server + ":" + string.Join(";", permission.Allowed?.Select(it => it.DisplayName) ?? Enumerable.Empty<string>()) + ":" + string.Join(";", permission.Denied?.Select(it => it.DisplayName) ?? Enumerable.Empty<string>()));
                    // Each matched permission is written in its own UpdateTrustee call, using the
                    // profile Id found above.
                    await ProfileManager.UpdateTrustee(profile.Id, permissions, cancellationToken).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Copies only the display name, SID and user flag from the legacy trustee node.
        /// </summary>
        internal static TrusteeInfo Convert(UserPermission.TrusteeNode trustee)
        {
            return new TrusteeInfo
            {
                DisplayName = trustee.DisplayNameAttr,
                Sid = trustee.TrusteeSid,
                IsUser = trustee.IsUser,
            };
        }

        /// <summary>
        /// Trustees are equal when their SIDs compare equal with case-sensitive string equality.
        /// Display names are not compared.
        /// </summary>
        internal static bool MatchTrustee(UserPermission.TrusteeNode legacyTrustee, TrusteeInfo trustee)
        {
            return legacyTrustee.TrusteeSid == trustee.Sid;
        }
    }
}
