/*
 * Newtonsoft.Json converter that writes a TimeSpan as a Go-style duration string with
 * Utils.ToGoDuration and reads one back with Utils.FromGoDuration. CanConvert accepts only
 * TimeSpan itself, not TimeSpan?.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    public sealed class DurationTimespanConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Despite its name, seconds holds the whole TimeSpan, which is passed to ToGoDuration
            // as it is.
            var seconds = (TimeSpan)value;
            serializer.Serialize(writer, Utils.ToGoDuration(seconds));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The JSON token is first deserialized as a string, which is then parsed as a Go
            // duration.
            var goDuration = (string)serializer.Deserialize(reader, typeof(string));
            return Utils.FromGoDuration(goDuration);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TimeSpan);
        }
    }
}
