using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the supported enumerated values for VisibilityOption
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    [System.Serializable]
    public enum VisibilityOption : byte
    {
        /// <summary>
        /// StringEnumConverter writes the EnumMember value, such as "hidden", and not the member
        /// name or the number.
        /// </summary>
        [EnumMember(Value = "default")]
        Default,

        [EnumMember(Value = "hidden")]
        Hidden,

        /// <summary>
        /// Renaming a member leaves the JSON unchanged, but changing a Value string breaks stored
        /// settings that use the old text.
        /// </summary>
        [EnumMember(Value = "optional")]
        Optional
    }
}
