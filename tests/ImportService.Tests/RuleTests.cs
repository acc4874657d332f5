/*
 * Unit tests, needing no running service, of the customer include/exclude filter and of the JSON
 * converter that writes and reads TimeSpan values as duration strings such as "1h2m3.5s".
 */
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using System;
using Xunit;

namespace ImportService.Tests
{
    public class RuleTests
    {
        [Fact]
        public void CustomerFilterExclusionWinsAndIgnoresCase()
        {
            // B2 is both included and excluded. The exclusion wins, and "b2" matching "B2" shows
            // that case is ignored.
            var filter = new CustomerFilters(new[] { "A1", "B2" }, new[] { "b2" });

            Assert.True(filter.IsAllowed("a1"));
            Assert.False(filter.IsAllowed("B2"));
            // C3 is in neither list, so it is refused once an include list exists, while a filter
            // built with no lists allows it.
            Assert.False(filter.IsAllowed("C3"));
            Assert.True(new CustomerFilters().IsAllowed("C3"));
        }

        [Fact]
        public void DurationsAreWrittenAndReadInGoFormat()
        {
            var converter = new DurationTimespanConverter();

            // 1 h 2 min 3 s 500 ms is written "1h2m3.5s", with milliseconds as a fraction of
            // seconds. 150 ms alone takes the ms unit.
            Assert.Equal("\"1h2m3.5s\"", JsonConvert.SerializeObject(new TimeSpan(0, 1, 2, 3, 500), converter));
            Assert.Equal("\"150ms\"", JsonConvert.SerializeObject(TimeSpan.FromMilliseconds(150), converter));
            Assert.Equal(TimeSpan.FromSeconds(90), JsonConvert.DeserializeObject<TimeSpan>("\"1m30s\"", converter));
            Assert.Throws<FormatException>(() => JsonConvert.DeserializeObject<TimeSpan>("\"soon\"", converter));
        }
    }
}
