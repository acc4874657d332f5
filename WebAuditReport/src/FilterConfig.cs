/*
 * Registers the locale action filter and then the audit error-handling attribute as global MVC
 * filters for every action.
 */
using System.Web;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.Utility.Web;

namespace WebAuditReport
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
