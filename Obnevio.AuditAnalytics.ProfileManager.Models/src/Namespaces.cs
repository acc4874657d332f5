// Model files import these namespaces, which hold no type of their own here; each needs one for
// its using directive to compile.
namespace Obnevio.AuditAnalytics.ApiClient { internal static class NamespaceMarker { } }
namespace Obnevio.AuditAnalytics.ApiClient.JsonHandler { internal static class NamespaceMarker { } }
namespace Obnevio.AuditAnalytics.ApiClient.StreamHandler { internal static class NamespaceMarker { } }
namespace Obnevio.AuditAnalytics.ProfileManager.Search { internal static class NamespaceMarker { } }
