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
    [System.Flags]
    public enum VisibilityOption : int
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
        Optional,

        /// <summary>
        /// Index and Search are single bits, so AuditSchema can combine them.
        /// </summary>
        Index = 4,
        Search = 8,
        HIDDEN = Hidden,
        HIDE_IN_UI = 32,
        AutoSelect = 64,
        Advanced = 128,
        Basic = 256
    }
}
