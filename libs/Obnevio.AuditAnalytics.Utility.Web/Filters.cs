using System;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.Threading;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Mvc;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.Utility.Web
{
    /// <summary>
    /// Runs each MVC action in the culture of the request (see <see cref="LocaleHelper"/>).
    /// </summary>
    public sealed class LocaleActionFilterAttribute : System.Web.Mvc.ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var culture = LocaleHelper.GetUserCulture(HttpContext.Current.Request);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Runs each Web API action in the culture of the request.
    /// </summary>
    public sealed class ApiLocaleActionFilterAttribute : System.Web.Http.Filters.ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var culture = LocaleHelper.GetUserCulture(HttpContext.Current.Request);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// Logs the exception of an MVC action, then lets the base show the error view.
    /// </summary>
    public sealed class AuditHandleErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (!(filterContext.Exception is FaultException<AuditResource>))
            {
                LogHelper.WarnLevelLog(filterContext.Exception);
            }
            base.OnException(filterContext);
        }
    }

    /// <summary>
    /// Turns the exception of a Web API action into a JSON answer: an HttpException keeps its code,
    /// an audit fault below error level is the caller's (400) and keeps its message without the
    /// diagnosis, the rest are 500.
    /// </summary>
    public sealed class ApiExceptionFilterAttribute : ExceptionFilterAttribute
    {
        private readonly bool logException;

        public ApiExceptionFilterAttribute(bool logException)
        {
            this.logException = logException;
        }

        public override void OnException(HttpActionExecutedContext actionExecutedContext)
        {
            var ex = actionExecutedContext.Exception;
            HttpStatusCode status;
            string message;
            if (ex is HttpException httpEx)
            {
                status = (HttpStatusCode)httpEx.GetHttpCode();
                message = httpEx.Message;
            }
            else if (ex is FaultException<AuditResource> fault)
            {
                status = fault.Detail.LoggingLevel > AuditResource.AuditLoggingLevel.Error ? HttpStatusCode.BadRequest : HttpStatusCode.InternalServerError;
                message = fault.Detail.GetMessageInCurrentThreadCulture(true);
            }
            else
            {
                status = HttpStatusCode.InternalServerError;
                message = ex.Message;
            }

            if (logException && !(ex is FaultException<AuditResource>))
            {
                LogHelper.WarnLevelLog(ex);
            }
            actionExecutedContext.Response = actionExecutedContext.Request.CreateResponse(status, new { message, isError = true });
        }
    }
}
