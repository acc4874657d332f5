using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.WebAuditConfig.Utilities.ManualInjection;

namespace Obnevio.AuditAnalytics.WebAuditConfig.ApiControllers
{
    /// <summary>
    /// Controller that handles FTS/Catalog related requests.
    /// </summary>
    [RoutePrefix("api/Catalog")]
    public class CatalogController : ApiController
    {
        /// <summary>
        /// Gets catalog location from the backend.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The catalog folder information.</returns>
        [HttpGet]
        [Route("lffts-info")]
        public async Task<FtsConfig> GetFtsConfig(CancellationToken cancellationToken)
        {
            // Passing false skips catalog status. The lffts-status route passes true to include
            // it.
            return await Management.GetFtsConfg(false, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets catalog status from the backend.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>Catalog status.</returns>
        [HttpGet]
        [Route("lffts-status")]
        public async Task<FtsConfig> GetFtsConfigWithStatus(CancellationToken cancellationToken)
        {
            return await Management.GetFtsConfg(true, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the catalog folder in the backend.
        /// </summary>
        /// <param name="ftsConfig">The new configurations.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        [HttpPost]
        [Route("lffts-info")]
        public async Task SetFtsConfig(FtsConfig ftsConfig, CancellationToken cancellationToken)
        {
            // The same route as GetFtsConfig with POST, so reading and writing share one URL.
            await Management.SetFtsConfg(ftsConfig, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the status of all catalogs.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The status together with details.</returns>
        [HttpGet]
        [Route("statuses")]
        public async Task<CatalogDetails[]> GetCatalogsStatus(CancellationToken cancellationToken)
        {
            return await Management.GetCatalogsStatus(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the catalog details of a data source.
        /// </summary>
        /// <param name="dataSource">The data source in message format such as <c>repo?mp=PostgresRepo</c>.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>The catalog status together with details.</returns>
        [HttpGet]
        [Route("details")]
        public async Task<CatalogDetails> GetCatalogDetails(string dataSource, CancellationToken cancellationToken)
        {
            return await Management.GetCatalogDetails(dataSource, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Stop a catalog (release file lock).
        /// </summary>
        /// <param name="dataSource">The data source in message format such as <c>repo?mp=PostgresRepo</c>.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        [HttpPost]
        [Route("stop")]
        public async Task StopCatalog(string dataSource, CancellationToken cancellationToken)
        {
            // Stopping releases the catalog's file lock. StartCatalog acquires it again.
            await Management.StopCatalog(dataSource, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Create a catalog process (acquire file lock).
        /// </summary>
        /// <param name="dataSource">The data source in message format such as <c>repo?mp=PostgresRepo</c>.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        [HttpPost]
        [Route("start")]
        public async Task StartCatalog(string dataSource, CancellationToken cancellationToken)
        {
            await Management.StartCatalog(dataSource, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Detach a search catalog form memory.
        /// </summary>
        /// <param name="dataSource">The data source in message format such as <c>repo?mp=PostgresRepo</c>.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>
        /// A task object representing the asynchronous operation and containing:
        /// The status of the catalog before operation.
        /// </returns>
        [HttpPost]
        [Route("detach")]
        public async Task<CatalogDetails> DetachCatalog(string dataSource, CancellationToken cancellationToken)
        {
            // The returned details describe the catalog before it was detached, not after.
            return await Management.DetachCatalog(dataSource, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Attach a search catalog to the backend.
        /// </summary>
        /// <param name="dataSource">The data source in message format such as <c>repo?mp=PostgresRepo</c>.</param>
        /// <param name="catalogPath">The path of the catalog.</param>
        /// <param name="createIfNotExist">
        /// Create the documents searchable catalog if it does not exist.
        /// Exception will not be thrown if it is true.
        /// Only used in <see cref="CatalogDetails.CantResolvePath"/> state.
        /// </param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the work.</param>
        /// <returns>
        /// A task object representing the asynchronous operation and containing:
        /// The status of the catalog before operation.
        /// </returns>
        [HttpPost]
        [Route("attach")]
        public async Task<CatalogDetails> AttachCatalog(string dataSource, string catalogPath, bool createIfNotExist, CancellationToken cancellationToken)
        {
            // createIfNotExist only matters when the catalog path can't be resolved. When it is
            // true, the catalog is created instead of an exception being thrown. The returned
            // details show the state before the attach.
            return await Management.AttachCatalog(dataSource, catalogPath, createIfNotExist, cancellationToken).ConfigureAwait(false);
        }
    }
}
