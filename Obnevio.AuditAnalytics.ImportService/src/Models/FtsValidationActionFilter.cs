using Obnevio.AuditAnalytics.ImportService.Utilities;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// An Action to valdiate Fts Server before accessing FTS controller methods. If the validation fails, the Import Service will stop.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class FtsValidationActionFilter : Attribute, IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context)
        {

        }

        /// <summary>
        /// Runs before every filtered FTS action. Any exception from validation requests a host
        /// shutdown and returns a failed response, so the action itself does not run.
        /// </summary>
        public void OnActionExecuting(ActionExecutingContext context)
        {
            try
            {
                FtsValidation.Validate();
            }
            catch
            {
                // Resolved per request from the request's service provider; a missing
                // IApplicationLifetime registration would throw here inside the catch.
                var lifetime = context.HttpContext.RequestServices.GetService<IApplicationLifetime>();
                lifetime.StopApplication();
                context.Result = new StatusCodeResult(StatusCodes.Status500InternalServerError);
            }
        }
    }
}
