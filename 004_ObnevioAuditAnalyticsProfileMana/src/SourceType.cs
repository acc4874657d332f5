using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the supported enumerated values for SourceType
    /// </summary>
    public enum SourceType : byte
    {
        /// <summary>
        /// Values are explicit, so the members can be reordered safely. NotSet is 0, the default
        /// for an unassigned field.
        /// </summary>
        [EnumMember]
        NotSet = 0,

        [EnumMember]
        LFS = 1,

        [EnumMember]
        LocalSource = 2,

        [EnumMember]
        S3 = 3,

        /// <summary>
        /// Mixed marks data from more than one source.
        /// </summary>
        [EnumMember]
        Mixed = 4,
    };
}
