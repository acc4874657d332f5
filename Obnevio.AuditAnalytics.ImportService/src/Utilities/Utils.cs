/*
 * Formats a TimeSpan as Go duration text and parses such text back. Formatting picks either a
 * single sub-second unit or an h/m/s form. Parsing matches number-unit pairs with one compiled
 * regex, sums them as ticks, and rejects any text that the pairs do not cover entirely.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    /// <summary>
    /// Converts between TimeSpan and the duration text of Go, such as "1h2m3.5s" or "150ms".
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// ms comes before m and s in the alternation, so "5ms" is read as one pair rather than
        /// "5m" followed by a stray "s". The number may take forms like "5", "5." or ".5".
        /// </summary>
        private static readonly Regex DurationPart = new Regex(@"(\d+(?:\.\d*)?|\.\d+)(ns|us|µs|μs|ms|s|m|h)", RegexOptions.Compiled);

        public static string ToGoDuration(this TimeSpan duration)
        {
            if (duration == TimeSpan.Zero)
            {
                return "0s";
            }
            var sb = new StringBuilder(duration < TimeSpan.Zero ? "-" : string.Empty);
            var d = duration.Duration();
            // Below one second Go writes a single unit: ns, µs or ms.
            if (d.Ticks < TimeSpan.TicksPerSecond)
            {
                // A tick is 100 ns: 1500 ticks give 150000 ns, written "150µs".
                long ns = d.Ticks * 100;
                return ns < 1000 ? sb.Append(ns).Append("ns").ToString()
                    : ns < 1000000 ? sb.Append((ns / 1e3).ToString(CultureInfo.InvariantCulture)).Append("µs").ToString()
                    : sb.Append((ns / 1e6).ToString(CultureInfo.InvariantCulture)).Append("ms").ToString();
            }
            // Whole days fold into hours: one day and two hours gives "26h".
            long hours = (long)d.TotalHours;
            if (hours > 0)
            {
                sb.Append(hours).Append('h');
            }
            // Zero minutes are still written after hours, so an hour and five seconds gives
            // "1h0m5s".
            if (hours > 0 || d.Minutes > 0)
            {
                sb.Append(d.Minutes).Append('m');
            }
            double seconds = d.Seconds + (double)(d.Ticks % TimeSpan.TicksPerSecond) / TimeSpan.TicksPerSecond;
            return sb.Append(seconds.ToString("0.#######", CultureInfo.InvariantCulture)).Append('s').ToString();
        }

        public static TimeSpan FromGoDuration(string duration)
        {
            var text = duration?.Trim() ?? string.Empty;
            bool negative = text.StartsWith("-");
            text = text.TrimStart('-', '+');
            if (text == "0")
            {
                return TimeSpan.Zero;
            }
            var parts = DurationPart.Matches(text);
            int matched = 0;
            double ticks = 0;
            foreach (Match part in parts)
            {
                // Matches never overlap, so the summed length equals the text length only when the
                // pairs cover every character; "1h x" fails below.
                matched += part.Length;
                double value = double.Parse(part.Groups[1].Value, CultureInfo.InvariantCulture);
                switch (part.Groups[2].Value)
                {
                    case "ns": ticks += value / 100; break;
                    case "ms": ticks += value * TimeSpan.TicksPerMillisecond; break;
                    case "s": ticks += value * TimeSpan.TicksPerSecond; break;
                    case "m": ticks += value * TimeSpan.TicksPerMinute; break;
                    case "h": ticks += value * TimeSpan.TicksPerHour; break;
                    default: ticks += value * 10; break;
                }
            }
            if (parts.Count == 0 || matched != text.Length)
            {
                throw new FormatException($"'{duration}' is not a valid duration.");
            }
            // Rounds to the nearest tick, with halves going to even: "250ns" is 2.5 ticks and
            // becomes 2.
            return TimeSpan.FromTicks((long)Math.Round(negative ? -ticks : ticks));
        }
    }
}
