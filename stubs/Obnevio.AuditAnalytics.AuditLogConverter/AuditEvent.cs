// Stand-in for the audit event model of the audit-log converter: one event of the plain log
// format, with its id, time and type and every other property kept as it was read.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.AuditLogConverter.Models
{
    public sealed class AuditEvent
    {
        public static JsonSerializerSettings DeserializerSettings { get; } = new JsonSerializerSettings
        {
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
        };

        [JsonProperty("event_id")]
        public long EventId { get; set; }

        [JsonProperty("event_time")]
        public DateTime EventTime { get; set; }

        [JsonProperty("event_type", NullValueHandling = NullValueHandling.Ignore)]
        public string EventType { get; set; }

        /// <summary>Legacy operation name, the event type of the unified form.</summary>
        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        public string Operation { get; set; }

        /// <summary>Legacy agent property, the agent of the unified form.</summary>
        [JsonProperty("agent_property", NullValueHandling = NullValueHandling.Ignore)]
        public string AgentProperty { get; set; }

        [JsonProperty("agent", NullValueHandling = NullValueHandling.Ignore)]
        public string Agent { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> Properties { get; set; } = new Dictionary<string, JToken>();

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, DeserializerSettings);
        }

        /// <summary>Moves the legacy operation and agent property into the unified event type and agent.</summary>
        public AuditEvent ToUnifiedEvent()
        {
            return new AuditEvent
            {
                EventId = EventId,
                EventTime = EventTime,
                EventType = EventType ?? Operation,
                Agent = Agent ?? AgentProperty,
                Properties = Properties,
            };
        }
    }

    public sealed class CustomAuditEvent
    {
        /// <summary>A user-defined property carried by an event, as shown in reports.</summary>
        public sealed class CustomizedProp
        {
            public string Label { get; set; }

            public string Type { get; set; }

            public string Value { get; set; }
        }
    }
}
