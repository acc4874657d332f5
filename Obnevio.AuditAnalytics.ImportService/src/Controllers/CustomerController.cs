/*
 * Lets operators block, unblock and query a customer by editing the customer filter held in the
 * injected configuration. Block and UnBlock both read the exclude list, treat null as empty and
 * compare case-insensitively. Each then replaces CustomerFilter with a new CustomerFilters that
 * keeps the include list, and calls Save. IsBlocked takes its answer from CustomerFilter.IsAllowed
 * rather than from the exclude list directly.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using static Obnevio.AuditAnalytics.Utility.Helper.LinqHelper;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/import-service/[controller]")]
    [ApiController]
    public class CustomerController : ControllerBase
    {
        private Models.Configuration Configuration { get; }

        public CustomerController(Models.Configuration configuration)
        {
            Configuration = configuration;
        }

        [HttpPost("{customerId}/block")]
        public ActionResult Block(string customerId)
        {
            // A null exclude list counts as empty, so the first block on a fresh filter starts a
            // new list.
            var existList = Configuration.CustomerFilter.ExcludeList ?? Array.Empty<string>();
            // The match ignores case, so with ["A1"] stored, blocking "a1" returns the
            // already-blocked message and writes nothing.
            if (existList.Contains(customerId, StringComparer.OrdinalIgnoreCase))
            {
                return Ok(new { Message = $"{customerId} has already been blocked." });
            }
            // The filter object is replaced, not mutated, and the include list is carried over
            // unchanged; the exclude list gains customerId at the end, e.g. ["A1"] becomes
            // ["A1","B2"].
            Configuration.CustomerFilter = new CustomerFilters(Configuration.CustomerFilter.IncludeList, existList.Concat(new string[] { customerId }).ToArray());
            Configuration.Save();
            return Ok(new { Message = $"{customerId} has been blocked now.", Remarks = "The settings might not take affection immediately, to make sure the processing for the customer is stopped right now, please use 'api/v1/import-service/schedule/restart'." });
        }

        [HttpPost("{customerId}/unblock")]
        public ActionResult UnBlock(string customerId)
        {
            var existList = Configuration.CustomerFilter.ExcludeList ?? Array.Empty<string>();
            if (!existList.Contains(customerId, StringComparer.OrdinalIgnoreCase))
            {
                return Ok(new { Message = $"{customerId} is not blocked." });
            }
            // Except ignores case like the check above, so an entry differing only in case from
            // customerId is removed as well.
            Configuration.CustomerFilter = new CustomerFilters(Configuration.CustomerFilter.IncludeList, existList.Except(new string[] { customerId }, StringComparer.OrdinalIgnoreCase).ToArray());
            Configuration.Save();
            return Ok(new { Message = $"{customerId} is unblocked now." });
        }

        [HttpGet("{customerId}/isblocked")]
        public ActionResult IsBlocked(string customerId)
        {
            // This negates IsAllowed, so the answer follows whatever that method checks, not only
            // the exclude list that Block and UnBlock edit.
            var isBlocked = !Configuration.CustomerFilter.IsAllowed(customerId);
            return Ok(new { Message = $"{customerId} is " + (isBlocked ? "blocked" : "not blocked") + ".", IsBlocked = isBlocked });
        }
    }
}
