/*
 * Describes one audit event type for the client. The public constructor and setters let a
 * serializer fill it. The internal constructor copies the event name and resolves the display name
 * and both customizations for the current thread culture.
 */
using System.Globalization;
using System.Web;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace WebAuditReport.Models
{
    public sealed class AuditEventItem
    {
        public AuditEventItem() {}

        internal AuditEventItem(AuditEventType eventType)
        {
            Id = eventType.EventName;
            Name = eventType.GetLocalizedDisplayName(CultureInfo.CurrentCulture);
            // The null-conditional calls leave either customization null when the event type has
            // none, instead of throwing.
            ChangesCustomization = eventType.ChangesCustomization?.GetCustomzed(CultureInfo.CurrentCulture);
            RequestDataCustomization = eventType.RequestDataCustomization?.GetCustomzed(CultureInfo.CurrentCulture);
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public ChangesCustomization ChangesCustomization { get; set; }

        public RequestDataCustomization RequestDataCustomization { get; set; }
    }
}
