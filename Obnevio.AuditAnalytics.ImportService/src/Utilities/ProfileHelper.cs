/*
 * Creates new data source profiles and normalizes existing ones. Repository sources always get
 * CloudMode copied from the configuration and default to the "commonSchema" schema id, while other
 * sources use "unified".
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    public static class ProfileHelper
    {
        public static DataSourceProfile CreateProfile(Configuration config, ADataSource dataSource)
        {
            if (dataSource is RepositorySource ereporitorySource)
            {
                // The data source passed in is modified in place before it is wrapped in the
                // profile.
                ereporitorySource.CloudMode = config.CloudMode;
                return new DataSourceProfile(dataSource) { SchemaId = "commonSchema" };
            }
            else
            {
                return new DataSourceProfile(dataSource) { SchemaId = "unified" };
            }
        }
        /// <summary>
        /// Repository sources keep any existing non-empty schema id. General sources are moved only
        /// off "commonSchema" to "unified", and profiles with any other source type are returned
        /// unchanged.
        /// </summary>
        public static DataSourceProfile UpdateProfile(this DataSourceProfile profile, Configuration config)
        {
            if (profile.DataSource is RepositorySource ereporitorySource)
            {
                ereporitorySource.CloudMode = config.CloudMode;

                if (string.IsNullOrEmpty(profile.SchemaId))
                {
                    profile.SchemaId = "commonSchema";
                }
            }
            else if (profile.DataSource is GeneralSource && profile.SchemaId == "commonSchema")
            {
                profile.SchemaId = "unified";
            }

            return profile;
        }
    }
}
