using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;

namespace Obnevio.AuditAnalytics.AuditUtils.Models
{
    /// <summary>
    /// Version of the search engine: the highest API version it speaks and its binary version.
    /// </summary>
    public readonly struct FtsVersionInfo
    {
        public static readonly Version MinFtsBinVersion = new Version(1, 0);

        public int ApiVersion { get; }

        public string BinaryVersion { get; }

        public FtsVersionInfo(int apiVersion, string binaryVersion)
        {
            ApiVersion = apiVersion;
            BinaryVersion = binaryVersion;
        }

        /// <summary>
        /// Throws when the binary version is missing, unreadable or older than MinFtsBinVersion.
        /// </summary>
        public void Validate()
        {
            if (!Version.TryParse(BinaryVersion, out var version) || version < MinFtsBinVersion)
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorPubValidationLfftsVersion).LogWhenThrow();
            }
        }
    }
}
