/*
 * Carries the display time zone id that TimeZoneHelper resolves.
 */
namespace WebAuditReport
{
    internal class TimezoneSettings
    {
        public string Timezone { get; set; }

        public TimezoneSettings() { }
    }
}
