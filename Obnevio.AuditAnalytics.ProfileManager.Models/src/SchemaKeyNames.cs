using System;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Serializable, with defaults set in the property initializers.
    /// </summary>
    [Serializable]
    public class SchemaKeyNames
    {
        /// <summary>
        /// The key to get the unique identifier of a single event.
        /// </summary>
        public string Id { get; set; } = "event_id";

        /// <summary>
        /// The key to get the time of a single event.
        /// </summary>
        public string Timestamp { get; set; } = "event_time";

        /// <summary>
        /// The key to get the type of a single event.
        /// </summary>
        public string Type { get; set; } = "event_type";

        /// <summary>
        /// Shared instances with public setters; changing a property on one changes it for every
        /// user.
        /// </summary>
        public static readonly SchemaKeyNames Default = new SchemaKeyNames();

        /// <summary>
        /// Use this key to stand for the general event attributes when assign this key name to a standard audit log JSON schema.
        /// </summary>
        /// <example> This code shows how to create a new <see cref="SchemaKeyNames"/> object with a general event type key name only.
        /// <code>
        /// SchemaKeyNames keyNames = new SchemaKeyNames() { Type = SchemaKeyNames.General.Type };
        /// </code>
        /// </example>
        public static readonly SchemaKeyNames General = new SchemaKeyNames()
        {
            Id = "eventId",
            Timestamp = "eventTime",
            Type = "eventName",
        };
    }
}
