/*
 * A test-route GET that hands the query id unchanged to the default AuditSchemaManager and returns
 * the schema it yields.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Microsoft.AspNetCore.Mvc;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [Route("api/v1/test/import-service/[controller]")]
    [ApiController]
    public class SchemaController : ControllerBase
    {
        [HttpGet()]
        [Route("")]
        public AuditSchema Get(string id)
        {
            return ProfileManager.AuditSchemaManager.Default.GetAuditSchema(id);
        }
    }
}
