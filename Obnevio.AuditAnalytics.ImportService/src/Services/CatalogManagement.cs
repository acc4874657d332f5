/*
 * Exposes catalog operations (listing, status, start, stop, attach, detach, validation and
 * deletion) as async methods that each forward their arguments to one CatalogHelper created in the
 * constructor and shared by every call. The methods add no logic of their own, so results and
 * exceptions come straight from the helper. Every await uses ConfigureAwait(false), so
 * continuations do not resume on a captured synchronization context.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Services
{
    public sealed class CatalogManagement
    {
        public Configuration Configuration { get; }
        internal CatalogHelper CatalogHelper { get; }

        public CatalogManagement(Configuration configuration)
        {
            Configuration = configuration;
            // The single helper is built from the effective FTS supervisor setting, the
            // configuration itself, the fixed schema id "commonSchema" and null, so a null
            // configuration fails here rather than on a later call.
            CatalogHelper = new CatalogHelper(Configuration.EffectiveFts.Supervisor, Configuration, "commonSchema", null);
        }

        /// <summary>
        /// Unlike the other methods, this one wraps the helper's result in MVC's
        /// ActionResult&lt;T&gt;, so a controller can return it as it is.
        /// </summary>
        public async Task<ActionResult<CatalogDetails[]>> GetAllCatalogs(CancellationToken cancellationToken = default)
        {
            return (await CatalogHelper.GetAllCatalogs(cancellationToken).ConfigureAwait(false));
        }

        public async Task<CatalogDetails[]> GetCatalogsStatus(IEnumerable<CatalogDetails> catalogs, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.GetCatalogsStatus(catalogs, cancellationToken).ConfigureAwait(false);
        }

        public async Task<CatalogDetails> GetCatalogStatus(string catalogId, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.GetCatalogStatus(catalogId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Starting goes through the helper's StartCatalogDirectly method rather than a method
        /// named StartCatalog.
        /// </summary>
        public async Task StartCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            await CatalogHelper.StartCatalogDirectly(catalogId, cancellationToken).ConfigureAwait(false);
        }

        public async Task StopCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            await CatalogHelper.StopCatalog(catalogId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The result is the helper's boolean; createIfNotExist defaults to false and is passed
        /// through unchanged.
        /// </summary>
        public async Task<bool> AttachCatalog(string catalogId, string catalogName, string catalogPath, bool createIfNotExist = false, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.AttachCatalog(catalogId, catalogName, catalogPath, createIfNotExist, cancellationToken).ConfigureAwait(false);
        }

        public async Task<CatalogDetails> DetachCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.DetachCatalog(catalogId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<string> GetFtsStatus(CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.GetFtsStatus(cancellationToken).ConfigureAwait(false);
        }

        public async Task ValidateCatalog(string catalogId, string dataSource, string schemaId, CancellationToken cancellationToken = default)
        {
            await CatalogHelper.ValidateCatalog(catalogId, dataSource, schemaId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<bool> ValidateCatalogPath(string catalogFolder, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.ValidateCatalogPath(catalogFolder).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns whatever catalog details the helper reports after stopping and deleting the
        /// catalog.
        /// </summary>
        public async Task<CatalogDetails> StopAndDeleteCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            return await CatalogHelper.StopAndDeleteCatalog(catalogId, cancellationToken).ConfigureAwait(false);
        }
    }
}
