/*
 * Registers two MVC filters that run for every action: the locale filter first, then the
 * error-handling one.
 */
using System.Web.Mvc;
using Obnevio.AuditAnalytics.Utility.Web;

namespace Obnevio.AuditAnalytics.WebAuditConfig
{
    static class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new LocaleActionFilterAttribute());
            filters.Add(new AuditHandleErrorAttribute());
        }
    }
}
