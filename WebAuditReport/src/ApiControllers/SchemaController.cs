/*
 * Exposes schema lookups for a data source: Get resolves the schema through the base GetSchema
 * (dataSource may be null), and Fields returns that schema's field list.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using WebAuditReport.Models;
using System.ServiceModel;
using System.Web;
using System.Web.Http;

namespace WebAuditReport.ApiControllers
{
    public class SchemaController : ReportBaseController
    {
        [HttpGet]
        public DataField[] Fields(string dataSource)
        {
            return Get(dataSource).DataFieldManager.Fields;
        }

        [HttpGet]
        public SchemaDetails Get(string dataSource = null)
        {
            return GetSchema(ref dataSource);
        }
    }
}
