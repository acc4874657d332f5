/*
 * Newtonsoft.Json converter for TimeSpan that writes a JSON integer count of nanoseconds, but
 * reads a Go-style duration string through Utils.FromGoDuration. The written and the read formats
 * differ.
 */
using Newtonsoft.Json;
using System;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    public sealed class NanoSecTimespanConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var timespan = (TimeSpan)value;
            // The cast truncates TotalMilliseconds before scaling, so sub-millisecond parts are
            // lost; for example, 1.5 s gives 1,500,000,000, and 2.7 ms gives 2,000,000.
            long nanosecond = (long)timespan.TotalMilliseconds * 1000 * 1000;

            serializer.Serialize(writer, nanosecond, typeof(long));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var goDuration = (string)serializer.Deserialize(reader, typeof(string));
            return Utils.FromGoDuration(goDuration);
        }

        public override bool CanConvert(Type objectType)
        {
            if (objectType == typeof(TimeSpan))
            {
                return true;
            }
            return false;
        }
    }
}
