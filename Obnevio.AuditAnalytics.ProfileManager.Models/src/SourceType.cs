/*
 * Byte-backed source kinds with fixed explicit values 0 through 12, each marked for data contract
 * serialization.
 */
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the supported enumerated values for SourceType
    /// </summary>
    public enum SourceType : byte
    {
        /// <summary>
        /// With no Value given, data contract serializers write the member name, so renaming a
        /// member alters serialized data; NotSet, 0, is the default.
        /// </summary>
        [EnumMember]
        NotSet = 0,

        [EnumMember]
        LFS = 1,

        [EnumMember]
        LocalSource = 2,

        [EnumMember]
        S3 = 3,

        [EnumMember]
        Mixed = 4,

        [EnumMember]
        Files = 5,

        [EnumMember]
        File = 6,

        [EnumMember]
        NotConfigured = 7,

        [EnumMember]
        RDBMSOnly = 8,

        [EnumMember]
        RDBMSandS3 = 9,

        [EnumMember]
        DSAudit = 10,

        [EnumMember]
        DatasourceOnly = 11,

        [EnumMember]
        SelbetoSelfHosted = 12,
    };
}
