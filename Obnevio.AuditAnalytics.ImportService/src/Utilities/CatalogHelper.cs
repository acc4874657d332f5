/*
 * Manages the catalogs of a full-text search engine for the import service. It creates, attaches,
 * starts, stops, detaches, deletes and swaps catalogs, indexes property records into them, and
 * reads or writes retention settings, key-value metadata, counts and status. Most operations
 * borrow a pooled FtsClient holder from IndexServer (a config, index, supervisor or node-specific
 * client) and dispose it when done. Each engine call runs through RunInContext, which attaches
 * headers built from LogAttrs. Calls are wrapped in AutoRetry, which makes up to three attempts on
 * certain engine faults. Other faults arrive as FaultException<FtsFaultContract>, and methods
 * branch on their ErrorId to return null, empty, zero or status values, or to rethrow a logged
 * resource-based exception.
 */
using Obnevio.AuditAnalytics.AuditUtils.Models;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Obnevio.SearchUtility;
using Obnevio.SearchUtility.Pooling;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SearchOption = Obnevio.FTSClient.SearchOption;

namespace Obnevio.AuditAnalytics.ImportService.Utilities
{
    /// <summary>
    /// This class contains actions related to catalog operations in the full-text search engine.
    /// </summary>
    internal sealed class CatalogHelper
    {
        /// <summary>
        /// This is the total number of attempts, not the number of extra retries. Trace it through
        /// AutoRetry: `retry-- &gt; 0` passes with 3, 2 and 1. The counter is 2, 1 and 0 during the
        /// three attempts. On the third attempt the `retry &gt; 0` filters fail, so at most two
        /// delays happen before the fault escapes.
        /// </summary>
        private const int AutoRetryTimes = 3;

        /// <summary>
        /// Passed as the final argument to both IndexStreamedProperties calls in IndexEvents.
        /// </summary>
        private const string ParseErrorAction = "Skip";

        /// <summary>
        /// Supplies CloudMode, CatalogDelay, CatalogPrefix and CatalogFolder, and is handed to
        /// every IndexServer client getter.
        /// </summary>
        private Configuration Config { get; }

        /// <summary>
        /// Source of every pooled client holder used here except the one in the static
        /// GetFtsVersion, which borrows from FtsClientPool itself.
        /// </summary>
        private FtsDetails IndexServer { get; }

        /// <summary>
        /// Lazy defers the schema lookup until InitTemplate first reads Value. With the default
        /// thread-safety mode, concurrent first readers run GetFtsTemplate once. If the factory
        /// throws, that exception is cached and rethrown on every later read for this instance.
        /// </summary>
        private Lazy<HighlevelIndexingTemplateWrapperForSet> FtsTemplate { get; }

        /// <summary>
        /// logger action
        /// </summary>
        private IDictionary<string, object> LogAttrs { get; }

        /// <summary>
        /// Config the dependencies.
        /// </summary>
        /// <param name="ftsInfo"></param>
        /// <param name="schemaId"></param>
        public CatalogHelper(FtsDetails ftsInfo, Configuration config, string schemaId = "commonSchema", IDictionary<string, object> logAttrs = null)
        {
            // Keeps only references to the dependencies. No engine call happens until a method
            // runs.
            Config = config;
            IndexServer = ftsInfo;
            // The lambda captures schemaId, so the template for that schema is fetched at most
            // once per instance.
            FtsTemplate = new Lazy<HighlevelIndexingTemplateWrapperForSet>(() => GetFtsTemplate(schemaId));
            // A caller's attribute set is extended with module_name. With no set given, one
            // holding only module_name is built. GetOperationContext later reads customer_id and
            // data_source from this set, so callers that want those headers must supply them here.
            LogAttrs = logAttrs?.Append("module_name", "Catalog Helper")??LogHelper.BuildAttributes("module_name", "Catalog Helper");
        }

        /// <summary>
        /// Runs only through the Lazy factory. The constructor's default already is "commonSchema",
        /// so the fallback below is reached only when a caller explicitly passes null or an empty
        /// string.
        /// </summary>
        private HighlevelIndexingTemplateWrapperForSet GetFtsTemplate(string schemaId)
        {
            if (string.IsNullOrEmpty(schemaId))
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, "Failback to default schema commonSchema");
                schemaId = "commonSchema";
            }
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Retriving LFFTS Highlevel indexing template for {schemaId}");
            return FtsTemplateHelper.TryGetFtsTemplates(schemaId);
        }

        /// <summary>
        /// In cloud mode it waits Config.CatalogDelay seconds. Otherwise it returns at once, so an
        /// EngineIsNotRunning retry in AutoRetry follows immediately in local mode. Cancelling the
        /// token makes Task.Delay throw, which ends the retry loop.
        /// </summary>
        private async Task WaitCatalog(CancellationToken token = default)
        {
            if (Config.CloudMode)
            {
                await Task.Delay(TimeSpan.FromSeconds(Config.CatalogDelay), token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs the action up to retry times and only retries faults whose ErrorId is one of the
        /// three transient kinds handled below. When every attempt fails with a transient fault,
        /// the fault from the last attempt is thrown to the caller. An illegal catalog operation is
        /// wrapped and thrown at once. Any other exception passes straight to the caller with no
        /// retry.
        /// </summary>
        private async Task AutoRetry(Action action, int retry = AutoRetryTimes, CancellationToken token = default)
        {
            // If retry starts at zero or below, the body never runs and the method completes
            // without invoking the action. The generic overload then returns default(T).
            while (retry-- > 0)
            {
                try
                {
                    // The action runs synchronously on the calling thread. Exceptions other than
                    // FaultException<FtsFaultContract>, and faults with an ErrorId not filtered
                    // below, leave the method on the first attempt.
                    action.Invoke();
                    return;
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == Constants.InternalException && retry > 0)
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    // The delay observes the token, so cancellation during a back-off surfaces as
                    // a cancellation exception instead of another attempt.
                    await Task.Delay(FtsConstants.ExceptionRetryPeriod, token);
                    continue;
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == Constants.ServiceBreakers && retry > 0)
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    await Task.Delay(FtsConstants.BreakersTripPeriod, token);
                    continue;
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == Constants.IllegalCatalogOperation)
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnIllegalCatalogOperation, ex), LogAttrs);
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == Constants.EngineIsNotRunning && retry > 0)
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    await WaitCatalog(token);
                    continue;
                }
            }
        }

        /// <summary>
        /// Wraps a Func in the Action-based retry by capturing its result. If every attempt fails
        /// with a retried fault, the fault from the last attempt is thrown to the caller.
        /// </summary>
        private async Task<T> AutoRetry<T>(Func<T> func, int retry = AutoRetryTimes, CancellationToken token = default)
        {
            // Stays default only when the action is never invoked. Any escaping fault skips the
            // return entirely.
            T result = default;
            await AutoRetry(() =>
            {
                // Each attempt overwrites the captured variable, so the value returned comes from
                // the attempt that completed.
                result = func.Invoke();
            }, retry, token).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// The scope is opened around a single call and disposed even if the call throws. Every
        /// engine call, including each retry, therefore gets its own header set and its own fresh
        /// X-ActionId unless actionId is passed. No caller in this class passes actionId.
        /// </summary>
        private void RunInContext(PoolObjectHolder<FtsClient> holder, Action<FtsClient> action, string actionId= null, string correlationId = null, string rootOperationId = null, string operationId = null)
        {
            var opContext = GetOperationContext(actionId, correlationId, rootOperationId, operationId);
            using (holder.Instance.GetOperationContextScope(opContext))
            {
                action(holder.Instance);
            }
        }

        /// <summary>
        /// Same as the Action overload but returns the client call's result. The return happens
        /// inside the using block, so the scope is disposed after the value is produced.
        /// </summary>
        private T RunInContext<T>(PoolObjectHolder<FtsClient> holder, Func<FtsClient, T> func, string actionId = null, string correlationId = null, string rootOperationId = null, string operationId = null)
        {
            var opContext = GetOperationContext(actionId, correlationId, rootOperationId, operationId);
            using (holder.Instance.GetOperationContextScope(opContext))
            {
                return func(holder.Instance);
            }
        }

        /// <summary>
        /// Example: LogAttrs holds customer_id "c1" and no data_source, and rootOperationId "r" is
        /// given. The result is X-CustomerId c1, X-DataSource null, X-ActionId set to a new GUID,
        /// and X-RootOperationId r. A key whose value is not a string also yields null through the
        /// `as string` cast.
        /// </summary>
        private Dictionary<string, string> GetOperationContext(string actionId= null, string correlationId = null, string rootOperationId = null, string operationId = null)
        {
            var opContext = new Dictionary<string, string>
            {
                { "X-CustomerId", LogAttrs.TryGetValue("customer_id", out var customerId)? customerId as string : null},
                {"X-DataSource", LogAttrs.TryGetValue("data_source", out var dataSource)? dataSource as string : null},
                {"X-ActionId", string.IsNullOrEmpty(actionId)?Guid.NewGuid().ToString():actionId},
            };
            // The optional ids are added only when non-empty, so an empty string is treated like
            // an absent id.
            if (!string.IsNullOrEmpty(correlationId))
            {
                opContext["X-CorrelationId"] = correlationId;
            }
            if (!string.IsNullOrEmpty(rootOperationId))
            {
                opContext["X-RootOperationId"] = rootOperationId;
            }
            if (!string.IsNullOrEmpty(operationId))
            {
                opContext["X-OperationId"] = operationId;
            }
            return opContext;
        }

        /// <summary>
        /// Check if a catalog exists
        /// </summary>
        /// <param name="repoName"></param>
        /// <param name="catalogName"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<bool> IsCatalogExist(string repoName, string catalogName = null, CancellationToken token = default)
        {
            // The name is built by plain concatenation. With CatalogPrefix "audit_" and repoName
            // "r1", the lookup uses "audit_r1".
            if(string.IsNullOrEmpty(catalogName))
                catalogName = $"{Config.CatalogPrefix}{repoName}";
            // GetCatalogId can start a stopped catalog as a side effect, so this existence check
            // may change catalog state.
            var catalog= await GetCatalogId(catalogName, token).ConfigureAwait(false);
            return !string.IsNullOrEmpty((catalog));
        }

        /// <summary>
        /// Check if a catalog exists
        /// </summary>
        /// <param name="repoName"></param>
        /// <param name="catalogName"></param>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<bool> IsCatalogExist(string repoName, string catalogName = null, string catalogId = null, CancellationToken token = default)
        {
            // With an id, the lookup goes by id and catalogName is ignored, because the private
            // GetCatalogId replaces the name with the id.
            if (!string.IsNullOrEmpty(catalogId))
            {
                var info = await GetCatalogId(catalogName, catalogId, token).ConfigureAwait(false);
                return !string.IsNullOrEmpty(info);
            }
            else
            {
                // Without an id, it falls back to the name-based check, which builds a default
                // name from repoName when catalogName is empty.
                return await IsCatalogExist(repoName, catalogName, token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// -	Get catalog information that include id, status
        /// -   Start catalog if it is stopped
        /// </summary>
        /// <param name="catalogName"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<string> GetCatalogId(string catalogName, CancellationToken token=default)
        {
            // Passing a null id makes the lookup go by name.
            return await GetCatalogId(catalogName, null, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Get or start catalog by id if it exists
        /// or
        /// Get or start catalog by name if it exists
        /// </summary>
        /// <param name="catalogName"></param>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<string> GetCatalogId(string catalogName, string catalogId, CancellationToken token=default)
        {
            // The config client is chosen by catalogId, which is null on the name-only path. The
            // holder stays borrowed until the whole lookup-and-start sequence below has finished.
            using (var holder = IndexServer.GetConfigClient(Config, catalogId))
            {
                return await GetCatalogId(holder, catalogName, catalogId, token).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Flow: look up the catalog info, with retries to cover creation lag. If info is found,
        /// return its ID, first starting it when it is PendingStop outside cloud mode. A C0008084
        /// fault yields null. A C00080A9 fault falls through to explicitly starting the catalog and
        /// reading its detail info. Any other fault propagates.
        /// </summary>
        private async Task<string> GetCatalogId(PoolObjectHolder<FtsClient> holder, string catalogName, string catalogId = null, CancellationToken token=default)
        {
            // Every later engine call uses this value, so when an id is supplied GetCatalogInfo
            // and GetCatalogDetailInfo receive the id rather than the name.
            if (!string.IsNullOrEmpty(catalogId))
                catalogName = catalogId;
            // FTS has short lag when create catalog, 
            // so here retry to allow time for FTS initilization after cataog creation.
            try
            {
                return await AutoRetry(() =>
                {
                    var info = RunInContext(holder, client => client.GetCatalogInfo(catalogName));
                    // A null info means not found. It returns null without attempting any start.
                    if (info == null) return null;
                    // In cloud mode a PendingStop catalog is returned as is, without being started
                    // here.
                    if (info.Status == CatalogStatus.PendingStop && !Config.CloudMode)
                    {
                        // just start catalog
                        RunInContext(holder, client => client.StartCatalog(info.ID));
                    }
                    // A catalog that is running, or in any status other than PendingStop, is
                    // returned without a start call.
                    return info.ID;
                }, AutoRetryTimes, token).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when ("C0008084".Equals(ex.Detail.ErrorId))
            {
                // if name not exist, don't need to do the following steps.
                return null;
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00080A9")
            {
                // do nothing and still attempt to start catalog below
            }
            // start catalog
            if (string.IsNullOrEmpty(catalogId))
            {
                // Resolution by name uses `==`, which is ordinal and case-sensitive. Only the
                // first catalog in list order with that exact name is used.
                catalogId = await AutoRetry(() => RunInContext(holder, client => client.ListCatalogs().FirstOrDefault(catalog => catalog.Name == catalogName)?.ID), AutoRetryTimes, token).ConfigureAwait(false);
            }
            // Append is called on LogAttrs for this message only.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), $"Starting catalog {catalogId}");
            // Each attempt borrows and disposes its own supervisor holder for the start call. The
            // lookup holder is kept for the final GetCatalogDetailInfo read, whose ID is returned,
            // or null when no detail info comes back.
            await AutoRetry(() =>
            {
                using var sClient = IndexServer.GetSupervisor(Config);
                RunInContext(sClient, client => client.StartCatalog(catalogId));
            }, AutoRetryTimes, token).ConfigureAwait(false);
            // check catalog info 
            return await AutoRetry(() => RunInContext(holder, client => client.GetCatalogDetailInfo(catalogName)?.ID), AutoRetryTimes, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Stop and delete catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<CatalogDetails> StopAndDeleteCatalog(string catalogId, CancellationToken token=default)
        {
            // Steps: read the config first, because the returned CatalogDetails are built from it
            // and it cannot be read once the catalog is deleted. Then stop the catalog, delete its
            // index files and delete it.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), $"Stopping and deleting catalog {catalogId}");

            using var holder = IndexServer.GetSupervisor(Config);
            // A fault from this lookup that AutoRetry does not absorb leaves the method before
            // anything is stopped.
            var catalogInfo = await AutoRetry(() =>
            {
                return RunInContext(holder, client => client.GetCatalogConfig(catalogId));
            }, AutoRetryTimes, token).ConfigureAwait(false);

            // All three steps share one retried action. A retried attempt therefore restarts from
            // StopCatalog, and a C0008084 fault ends the attempt as a success, skipping any steps
            // after the one that raised it.
            await AutoRetry(() =>
            {
                try
                {
                    RunInContext(holder, client => client.StopCatalog(catalogId));
                    RunInContext(holder, client => client.DeleteIndexFiles(catalogId));
                    RunInContext(holder, client => client.DeleteCatalog(catalogId));
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C0008084")
                {
                    // catalog doesn't exist, nothing to delete.
                }
            }, AutoRetryTimes, token).ConfigureAwait(false);
            // "D" formats the GUID as 32 hex digits with hyphens. A null ID leaves Catalog null.
            return new CatalogDetails
            {
                Catalog = catalogInfo.ID?.ToString("D"),
                CatalogName = catalogInfo.Name,
                CatalogPath = catalogInfo.Path,
            };
        }

        /// <summary>
        /// Delete catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task DeleteCatalog(string catalogId, CancellationToken token=default)
        {
            // Unlike StopAndDeleteCatalog, no stop is issued before the index files and the
            // catalog are deleted.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), $"Deleting catalog {catalogId}");
            using var holder = IndexServer.GetSupervisor(Config);
            // The C0008084 handler sits outside AutoRetry, so it catches that fault only after it
            // leaves the retry loop. A missing catalog then counts as success.
            try
            {
                await AutoRetry(() =>
                {
                    RunInContext(holder, client => client.DeleteIndexFiles(catalogId));
                    RunInContext(holder, client => client.DeleteCatalog(catalogId));
                }, AutoRetryTimes, token).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C0008084")
            {
                // catalog doesn't exist, mission is accomplished.
            }
        }

        /// <summary>
        /// Delete Catalog folder manually.
        /// </summary>
        /// <param name="catalogFolder"></param>
        /// <param name="retry"></param>
        private void DeleteFolderWithRetry(string catalogFolder, int retry= AutoRetryTimes)
        {
            // Makes up to retry attempts with no pause between them. A folder that does not exist
            // counts as done. Each exception is logged at debug level before the next attempt.
            // Example: three failed deletes give three debug entries, then one warning, and no
            // exception reaches the caller.
            bool done = false;
            while (retry-- > 0)
            {
                try
                {
                    if (Directory.Exists(catalogFolder))
                    {
                        // The true argument deletes the folder's subfolders and files as well.
                        Directory.Delete(catalogFolder, true);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.DebugLevelLog(ex);
                    continue;
                }
                done = true;
                break;
            }
            if (!done)
            {
                LogHelper.Log(ResourceWrapper.WarnGeneralMessage, LogAttrs, $"Failed to clean up catlog folder '{catalogFolder}'");
            }
        }

        /// <summary>
        /// Only runs InitTemplate. Template creation is skipped when an "AuditRecords" template
        /// already exists, so calling this repeatedly is harmless.
        /// </summary>
        internal async Task InitCatalog(string catalogId, CancellationToken token = default)
        {
            await InitTemplate(catalogId, token).ConfigureAwait(false);
        }

        /// <summary>
        /// <para>The indexing started here can be immediate, or asynchronous depending on the value of indexArchiveModification.
        /// The indexing will be blocked when catalog is remote and no connection.
        /// If any record contains any invalid property, the call will fail, with the result of no properties being indexed. Therefore, this method must ensure all the PropertyRecord List are valid. No invalid property in the PropertyRecords List when this method is called.</para>
        /// <para>Catalog might be stopped by other threads when the process was indexing. And this might happen even in local because the engine does not wait for the indexing process to complete when it is stopped.
        /// If the indexing fails because the catalog is not running, CatalogHelper will automatically restart hte catalog and complete indexing. This will take some time because catlog restart is time consuming.</para>
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="records"></param>
        /// <param name="token"></param>
        /// <returns>It returns the number of records that are added. And this number might be different from the number of records that we index since some of them might be filtered by property matcher such as deletion.</returns>
        public long IndexEvents(string catalogId, IEnumerable<PropertyRecord> records, CancellationToken token=default)
        {
            // The whole method is synchronous. It blocks until the retried task finishes, and all
            // of AutoRetry's back-off delays hold the calling thread.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            // Within one attempt: try to index. On a known fault, start the catalog or create the
            // template, then fall through to a second indexing call. Faults from that second call
            // are outside the inner try and go straight to AutoRetry, so a retried attempt starts
            // again from the first call.
            var task = AutoRetry(() =>
              {
                  try
                  {
                      // records.ToArray() enumerates the sequence on every call, so the input must
                      // give the same items each time it is enumerated. The returned number is the
                      // count the engine reports as added.
                      return RunInContext(holder, client => client.IndexStreamedProperties(catalogId, records.ToArray(), 0, 0, true, false, ParseErrorAction));
                  }
                  catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00080A9")
                  {
                      using var sClient = IndexServer.GetSupervisor(Config);
                      RunInContext(holder, client => client.StartCatalog(catalogId));
                  }
                  catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C000846C" || ex.Detail.ErrorId == "C00023CA")
                  {
                      // Blocks on InitTemplate, which has its own retry loop, before the second
                      // indexing call.
                      InitTemplate(catalogId, token).GetAwaiter().GetResult();
                  }
                  catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "400022E7")
                  {
                      // This ErrorId is converted to the indexing-canceled message with the
                      // catalog id instead of the generic engine message.
                      throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugCatalogIndexingCanceled, ex, catalogId), LogAttrs);
                  }
                  catch (FaultException<FtsFaultContract> ex)
                  {
                      // Any other engine fault is converted to the generic engine exception
                      // carrying the fault's message, id, source and stack.
                      throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack), LogAttrs);
                  }
                  // Reached only after one of the two recovery handlers above has run.
                  return RunInContext(holder, client => client.IndexStreamedProperties(catalogId, records.ToArray(), 0, 0, true, false, ParseErrorAction));
              }, AutoRetryTimes, token).ConfigureAwait(false);
            // If every attempt hits a retried fault, the last fault is thrown.
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Create the high level indexing template of the catalog if it doesn't exist yet.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task InitTemplate(string catalogId, CancellationToken token=default)
        {
            // Checks for the "AuditRecords" template first, so an existing template is left
            // unchanged. Only a missing one is created from the lazily loaded schema template.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            await AutoRetry(() =>
            {
                try
                {
                    if (!RunInContext(holder, client => client.IsHighlevelIndexingTemplateExist(catalogId, "AuditRecords")))
                    {
                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), "Initializing catalog " + catalogId + ", setting HighlevelIndexingTemplate");
                        // The false argument is passed to CreateHighlevelIndexingTemplate. The
                        // first read of FtsTemplate.Value here triggers the schema lookup.
                        var result = RunInContext(holder, client => client.CreateHighlevelIndexingTemplate(catalogId, FtsTemplate.Value, false));
                        // The engine may return without a fault yet report the template as not
                        // applied. That case is turned into an initialization exception.
                        if (!result.HighlevelIndexingSetConfigResult.Applied)
                        {
                            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnExceptionCatalogInitialization, catalogId), LogAttrs);
                        }
                    }
                }
                catch (FaultException<FtsFaultContract> ex)
                {
                    // Every engine fault in the check or create step is rethrown as the generic
                    // engine exception, with catalog_id added to the log attributes.
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack), LogAttrs.Append("catalog_id", catalogId));
                }
            }, AutoRetryTimes, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Enable or disable rentention properity of a catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="option">Null will disable</param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task SetDataRentention(string catalogId, RetentionOptions option, CancellationToken token=default)
        {
            // Uses the config client chosen by catalogId.
            using var holder= IndexServer.GetConfigClient(Config, catalogId);
            await AutoRetry(() =>
            {
                try
                {
                    // A null option, or a null LimitationForIndex, falls back to
                    // RetentionOptions.MaxLimitationForIndex. This is how a null option disables
                    // retention.
                    var ageLimit = option?.LimitationForIndex ?? RetentionOptions.MaxLimitationForIndex;
                    // A null option, or a null DeletionDelay, falls back to
                    // RetentionOptions.DefaultDeletionDelay.
                    var postponement = option?.DeletionDelay ?? RetentionOptions.DefaultDeletionDelay;
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), $"Setting retention of catalog {catalogId}. AgeLimit: {ageLimit}, Postponement: {postponement}");
                    // Both values are always sent, even when retention is being disabled.
                    RunInContext(holder, client => client.SetAutoArchivingOption(catalogId, new AutoArchivingOption { AgeLimit = ageLimit, Postponement= postponement }));
                }
                catch (FaultException<FtsFaultContract> ex)
                {
                    // Because the catch is inside the retried action, an engine fault ends the
                    // attempt normally. AutoRetry makes a single attempt, and the caller receives
                    // no error, only a debug log entry.
                    LogHelper.DebugLevelLog(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack), LogAttrs.Append("catalog_id", catalogId));
                }
            }, AutoRetryTimes, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Try to get the data retention options of the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns>(null) means disable retention config</returns>
        public async Task<RetentionOptions> GetDataRentention(string catalogId, CancellationToken token=default)
        {
            // Any engine fault, including one left after retries, is logged and turned into null,
            // the same value that means retention is disabled.
            using var holder = IndexServer.GetConfigClient(Config, catalogId);
            try
            {
                // If the retried call exhausts its attempts, the last engine fault is caught by
                // the FaultException handler below.
                var options = await AutoRetry(()=> {
                    return RunInContext(holder, client => client.GetAutoArchivingOption(catalogId));
                }, AutoRetryTimes, token).ConfigureAwait(false);
                // Example: AgeLimit null or int.MaxValue gives null. AgeLimit 90 with no
                // Postponement gives LimitationForIndex 90, with DeletionDelay left as
                // RetentionOptions initializes it.
                if(!options.AgeLimit.HasValue || options.AgeLimit.Value == int.MaxValue)
                {
                    // retention disabled
                    return null;
                }
                // retention enabled
                var result = new RetentionOptions
                {
                    LimitationForIndex = options.AgeLimit.Value,
                };
                // Only an explicit postponement from the engine overrides the DeletionDelay
                // default.
                if (options.Postponement.HasValue)
                {
                    result.DeletionDelay = options.Postponement.Value;
                }
                return result;
            }
            catch (FaultException<FtsFaultContract> ex)
            {
                LogHelper.DebugLevelLog(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack), LogAttrs.Append("catalog_id", catalogId));
                return null;
            }
        }

        /// <summary>
        /// Change catalog name if exists
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="catalogName"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        internal async Task<bool> ChangeCatalogName(string catalogId, string catalogName, CancellationToken token=default)
        {
            // The config is read once, outside AutoRetry. A fault here propagates without retry,
            // and nothing has been stopped yet.
            using var holder = IndexServer.GetSupervisor(Config);
            var catalogInfo = RunInContext(holder, client => client.GetCatalogConfig(catalogId));
            // Stop, rename, save and start run as one retried action. A retry repeats the whole
            // sequence from StopCatalog on the same config object.
            await AutoRetry(() =>
            {
                RunInContext(holder, client => client.StopCatalog(catalogId));
                // The name is set on the shared config object, so repeated attempts write the same
                // value.
                catalogInfo.Name = catalogName;
                RunInContext(holder, client => client.SetCatalogConfig(catalogId, catalogInfo));
                RunInContext(holder, client => client.StartCatalog(catalogId));
            }, AutoRetryTimes, token).ConfigureAwait(false);
            // Returns true whenever no exception propagates. Every failure surfaces as an
            // exception, never as false.
            return true;
        }


        /// <summary>
        /// Get query that will return oldest result item sorted by "event_time" from the catalog while tolerating bad value in event_time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private static FtsQuery GetOldestQuery(string date)
        {
            // Matches records whose event_time is before the given value and sorts them ascending,
            // so the first hit is the oldest. The date may be the literal "now" passed on by
            // GetOldestArchive.
            return new FtsQuery()
            {
                CqlQuery = new Cql
                {
                    Query = new CqlClause
                    {
                        SimpleClause = new CqlSimpleClause
                        {
                            Index = "event_time",
                            Relation = new CqlRelation { Name = "<" },
                            Terms = date
                        }
                    },
                    SortKeys = new[] {
                        new CqlSort
                        {
                            // The ascending sort on the same index the filter uses is what lets
                            // the caller read only one result.
                            Index = "event_time",
                            Modifiers = new CqlModifier[]{new CqlModifier(){ Name = "sort.ascending"} }
                        }
                    }
                },
                Option = new SearchOption
                {
                    IsEnableStopWord = true
                },
            };
        }
     
        /// <summary>
        /// Get oldest archive id in a catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        internal async Task<string> GetOldestArchive(string catalogId, string operationId, CancellationToken token=default)
        {
            // Reads the archive index states through the index client. operationId travels as the
            // X-RootOperationId header on that call.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            var indexStates = await AutoRetry(() => RunInContext(holder, client => client.ListAutoArchivingCatalogIndexStates(catalogId), rootOperationId: operationId), AutoRetryTimes, token).ConfigureAwait(false);
            // "now" is the fallback bound when no qualifying entry exists or that entry has no
            // EndDate.
            string lastTs = "now";
            // Array.Find returns the first entry, in array order, whose ArchiveID differs from
            // 16776961. Later entries are not examined.
            var lastOne = Array.Find(indexStates, it => it.ArchiveID != 16776961);
            if (lastOne != null)
            {
                if (lastOne.EndDate.HasValue)
                {
                    // The text is produced by the value's parameterless ToString and used as the
                    // query bound.
                    lastTs = lastOne.EndDate.ToString();
                    LogHelper.Log(ResourceWrapper.InfoCatalogOldestArchive, LogAttrs.With("operation_id", operationId), catalogId, lastTs);
                }
            }
            return lastTs;
        }

        /// <summary>
        /// Get the date of oldest record in a catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        internal async Task<DateTimeOffset> GetOldestRecord(string catalogId, CancellationToken token=default)
        {
            // Gets the archive bound, searches for records before it sorted oldest first, reads
            // one document's event_time and parses it. All calls in this operation share one root
            // operation id for tracing.
            using var holder = IndexServer.GetIndexClient(Config, catalogId, 3600000);
            // This id is passed to GetOldestArchive and both search calls, so their headers carry
            // the same X-RootOperationId.
            var rootOptId = Guid.NewGuid().ToString();
            LogHelper.Log(ResourceWrapper.InfoCatalogGetOldestRecord, LogAttrs.With("operation_id", rootOptId), catalogId);
            var oldest = await GetOldestArchive(catalogId, rootOptId, token).ConfigureAwait(false);
            // AdvancedCreateSearchResult returns a result id. The next call fetches from that
            // result using OldestResultOpt, which asks for at most one document.
            var resultId = await AutoRetry(() => RunInContext(holder, client => client.AdvancedCreateSearchResult(catalogId, GetOldestQuery(oldest)), rootOperationId: rootOptId), AutoRetryTimes, token).ConfigureAwait(false);
            var oldestResult = await AutoRetry(() => RunInContext(holder, client => client.PostGetHighlevelSearchResult(resultId, OldestResultOpt), rootOperationId: rootOptId), AutoRetryTimes, token).ConfigureAwait(false);
            // Takes the first content of the first document. Missing documents or contents give
            // null through the null-conditional operators.
            var textContent = oldestResult.DocumentsOrDefault.FirstOrDefault()?.ContentsOrDefault.FirstOrDefault()?.TextContent;
            // An empty result, or text that DateTimeOffset.TryParse rejects, gives
            // DateTimeOffset.MinValue. Callers should treat MinValue as "no oldest record found".
            if (!string.IsNullOrEmpty(textContent) && DateTimeOffset.TryParse(textContent, out var oldestDate))
            {
                return oldestDate;
            }
            else
            {
                return DateTimeOffset.MinValue;
            }
        }

        /// <summary>
        /// Get count of Unified Audit events in a catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        internal async Task<long> GetAuditEventsCount(string catalogId, CancellationToken cancellationToken= default)
        {
            // The count comes from the engine's index states, not from a search. An empty state
            // list sums to 0.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            var indexStates = await AutoRetry(() => RunInContext(holder, client => client.ListAutoArchivingCatalogIndexStates(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            // Sums DocumentCount across all index states. If retries are exhausted, the last
            // engine fault is thrown.
            return indexStates.Sum(item => item.DocumentCount);
        }

        /// <summary>
        /// The legacy flag chooses both the query, on event_time versus eventTime, and the matching
        /// result options, so the two must stay paired.
        /// </summary>
        internal async Task<long> GetAuditEventsCountInRange(string catalogId, string startDate, string endDate, bool legacy=false, CancellationToken cancellationToken = default)
        {
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            var rootOptId = Guid.NewGuid().ToString();

            // Log attributes here are built fresh with only operation_id, so module_name and the
            // caller's attributes are not attached to this message.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("operation_id", rootOptId), $"Count events between {startDate} and {endDate} in {catalogId}");
            var resultId = await AutoRetry(() => RunInContext(holder, client => client.AdvancedCreateSearchResult(catalogId, legacy? GetLegacyRangeQuery(startDate, endDate) : GetUnifiedRangeQuery(startDate, endDate)), rootOperationId: rootOptId), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            var result = await AutoRetry(() => RunInContext(holder, client => client.PostGetHighlevelSearchResult(resultId, legacy ? LegacyResultOpt : UnfiedResultOpt), rootOperationId: rootOptId), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            // TotalDocumentNum is the engine's match total. The result options cap returned
            // documents at one, but that does not limit the count.
            return result.TotalDocumentNum;
        }

        /// <summary>
        /// Static and shared by all instances. It requests only the event_time payload and at most
        /// one document, starting at position 0.
        /// </summary>
        private static readonly GetSearchResultOptions OldestResultOpt = new GetSearchResultOptions
        {
            // remove others from DetailedOptions to minimize payload size
            DetailedOptions = new GetSearchResultDetailedOptions { ResultPayloadOptions = new[] { new ResultPayloadOption { FriendlyName = "event_time" } } },
            StartPos = 0,
            MaxCount = 1,
            IsDetailed = true,
            IsHighlevel = true,
            IsRawHighlight = false,
            IsFlat = false,
            IsOData = false,
            PaginationNumber = 10,

        };

        /// <summary>
        /// Same settings as OldestResultOpt, used for counting with the legacy field name.
        /// </summary>
        private static readonly GetSearchResultOptions LegacyResultOpt = new GetSearchResultOptions
        {
            DetailedOptions = new GetSearchResultDetailedOptions { ResultPayloadOptions = new[] { new ResultPayloadOption { FriendlyName = "event_time" } } },
            StartPos = 0,
            MaxCount = 1,
            IsDetailed = true,
            IsHighlevel = true,
            IsRawHighlight = false,
            IsFlat = false,
            IsOData = false,
            PaginationNumber = 10,
        };

        /// <summary>
        /// Same as LegacyResultOpt except that the payload field is eventTime, matching
        /// GetUnifiedRangeQuery.
        /// </summary>
        private static readonly GetSearchResultOptions UnfiedResultOpt = new GetSearchResultOptions
        {
            DetailedOptions = new GetSearchResultDetailedOptions { ResultPayloadOptions = new[] { new ResultPayloadOption { FriendlyName = "eventTime" } } },
            StartPos = 0,
            MaxCount = 1,
            IsDetailed = true,
            IsHighlevel = true,
            IsRawHighlight = false,
            IsFlat = false,
            IsOData = false,
            PaginationNumber = 10,
        };

        /// <summary>
        /// The range query with timestamp with be inclusive startDate, inclusive endDate
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private static FtsQuery GetLegacyRangeQuery(string startDate, string endDate)
        {
            // ANDs a greater-or-equal clause on startDate with a less-or-equal clause on endDate
            // over event_time. The suffix is appended verbatim to whatever strings the caller
            // passes. Results are sorted by document order.
            return new FtsQuery()
            {
                CqlQuery = new Cql
                {
                    Query = new CqlClause
                    {
                        ComplexClause = new CqlComplexClause
                        {
                            Operator = new CqlBoolean { Name = "and" },
                            Left = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "event_time",
                                    Relation = new CqlRelation { Name = ">=" },
                                    Terms = startDate + "T00:000:00Z"
                                }
                            },
                            Right = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "event_time",
                                    Relation = new CqlRelation { Name = "<=" },
                                    Terms = endDate + "T00:000:00Z"
                                }
                            }
                        }
                    }
                },
                Option = new SearchOption
                {
                    SortBy = new SortingOption
                    {
                        Type = SortingType.Document
                    },
                    IsEnableStopWord = true
                },
            };
        }

        /// <summary>
        /// The range query with timestamp with be inclusive startDate, inclusive endDate
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private static FtsQuery GetUnifiedRangeQuery(string startDate, string endDate)
        {
            // Identical in structure to GetLegacyRangeQuery but filters on eventTime. Any change
            // to one query's bounds or suffix should be weighed against the other.
            return new FtsQuery()
            {
                CqlQuery = new Cql
                {
                    Query = new CqlClause
                    {
                        ComplexClause = new CqlComplexClause
                        {
                            Operator = new CqlBoolean { Name = "and" },
                            Left = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "eventTime",
                                    Relation = new CqlRelation { Name = ">=" },
                                    Terms = startDate + "T00:000:00Z"
                                }
                            },
                            Right = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "eventTime",
                                    Relation = new CqlRelation { Name = "<=" },
                                    Terms = endDate + "T00:000:00Z"
                                }
                            }
                        }
                    }
                },
                Option = new SearchOption
                {
                    SortBy = new SortingOption
                    {
                        Type = SortingType.Document
                    },
                    IsEnableStopWord = true
                },
            };
        }

        /// <summary>
        /// Get version of the full-text search engine at target
        /// </summary>
        /// <param name="details"></param>
        /// <returns></returns>
        internal static FtsVersion GetFtsVersion(FtsSearchDetails details)
        {
            // Static, with no retry and no operation headers. The client is borrowed straight from
            // FtsClientPool using the given host, port and API version and a Timeout of 5000. Any
            // exception is logged as a warning and turned into null.
            try
            {
                // The holder is disposed when the try block exits, including when
                // GetDetailedVersion throws.
                using var holder = FtsClientPool.Instance.BorrowObject(new FtsClientStartInfo { Host = details.Host, Port = details.Port, ApiVersion = details.ApiVersion, Timeout = 5000 });
                var version = holder.Instance.GetDetailedVersion();
                return version;
            }
            catch (Exception ex)
            {
                LogHelper.WarnLevelLog(ex);
                return null;
            }
        }

        /// <summary>
        /// Get all catalogs.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<CatalogDetails[]> GetAllCatalogs(CancellationToken cancellationToken = default)
        {
            // One ListCatalogs call on the supervisor client. If retries are exhausted, the last
            // engine fault is thrown.
            using var holder = IndexServer.GetSupervisor(Config);
            var infoList = await AutoRetry(() => RunInContext(holder, client => client.ListCatalogs()), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            // Status is carried as the enum's name string. If retries are exhausted, the last
            // engine fault is thrown.
            return infoList.Select(info => new CatalogDetails
            {
                Catalog = info.ID,
                CatalogName = info.Name,
                CatalogStatus = new CatalogStatusType
                {
                    Status = info.Status.ToString()
                }
            })
            .ToArray();
        }

        /// <summary>
        /// Get catalog folder size in bytes
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<long> GetFileSize(string catalogId, CancellationToken cancellationToken=default)
        {
            // Stays 0 on any failure, so callers cannot tell an empty catalog from a size that
            // could not be read.
            var size = 0L;
            try
            {
                // The holder is acquired inside the try, so a failure to obtain a client is also
                // logged and reported as 0.
                using var holder = IndexServer.GetSupervisor(Config);
                size = await AutoRetry(() => RunInContext(holder, client => client.GetIndexFilesSize(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogSizeRetrieveFailed, ex, catalogId), LogAttrs);
            }
            return size;
        }

        /// <summary>
        /// Get catalogs' status. Null and empty catalogs are skipped; catalogs that don't exist get status NotExist.
        /// </summary>
        /// <param name="catalogs"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<CatalogDetails[]> GetCatalogsStatus(IEnumerable<CatalogDetails> catalogs, CancellationToken cancellationToken=default)
        {
            // Lists all catalogs once, then makes two more engine round trips, GetCatalog and
            // GetFileSize, for each requested catalog found. They run one after another in input
            // order.
            var statuses = await GetAllCatalogs(cancellationToken).ConfigureAwait(false);
            var result = new List<CatalogDetails>();
            foreach (var catalog in catalogs)
            {
                // skip null and empty
                if (string.IsNullOrEmpty(catalog?.Catalog)) continue;
                // Matching uses string equality between the requested Catalog value and the listed
                // ID, so both must be in the same textual form.
                var status = Array.Find(statuses, c => c.Catalog == catalog.Catalog);
                if (status == null)
                {
                    // A catalog absent from the listing is reported as NotExist with size 0,
                    // without further engine calls.
                    result.Add(new CatalogDetails(catalog) { CatalogStatus = new CatalogStatusType { Status = "NotExist" }, CatalogSize = 0, });
                }
                else
                {
                    var cpct = new CatalogDetails(catalog)
                    {
                        CatalogStatus = new CatalogStatusType
                        {
                            Status = status.CatalogStatus?.Status?? "Invalid",
                        },
                        CatalogPath = (await GetCatalog(catalog.Catalog, default).ConfigureAwait(false)).CatalogPath,
                        CatalogSize = await GetFileSize(catalog.Catalog, default).ConfigureAwait(false),
                    };
                    // Duplicate input entries are processed separately and produce duplicate
                    // output entries.
                    result.Add(cpct);
                }

            }
            return result.ToArray();
        }

        /// <summary>
        /// Get catalog status
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<CatalogDetails> GetCatalogStatus(string catalogId, CancellationToken cancellationToken=default)
        {
            // Combines three reads: config for ID and path, the list entry for status, and the
            // folder size. Every failure becomes a status instead of an exception.
            using var holder= IndexServer.GetSupervisor(Config);
            try
            {
                var info = await AutoRetry(() => RunInContext(holder, client => client.GetCatalogConfig(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                // FirstOrDefault gives null when the listing is empty. Reading its Status then
                // throws, and that exception lands in the general catch below, giving "Invalid".
                var statusInfo = await AutoRetry(() => RunInContext(holder, client => client.ListCatalogs(catalogId).FirstOrDefault()), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                // Size failures do not reach the catches here, because GetFileSize already turns
                // them into 0.
                var size = await GetFileSize(catalogId, default).ConfigureAwait(false);
                return new CatalogDetails
                {
                    Catalog = info.ID?.ToString("D"),
                    CatalogPath = info.Path,
                    CatalogStatus = new CatalogStatusType
                    {
                        Status = statusInfo.Status.ToString()
                    },
                    CatalogSize = size,
                };
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C0008084")
            {
                // The C0008084 fault maps to NotExist with size 0. Unlike the success path,
                // CatalogPath is left unset.
                return new CatalogDetails { Catalog = catalogId, CatalogStatus = new CatalogStatusType { Status = "NotExist" }, CatalogSize = 0 };
            }
            catch (Exception ex)
            {
                LogHelper.DebugLevelLog(ex);
                // Any other exception, including one left after retries, yields "Invalid" with no
                // size or path.
                return new CatalogDetails { Catalog = catalogId, CatalogStatus = new CatalogStatusType { Status = "Invalid" } };
            }
        }

        /// <summary>
        /// Get catalog detail
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<CatalogDetails> GetCatalog(string catalogId, CancellationToken cancellationToken=default)
        {
            // Uses the index client, and the C0008084 handler sits inside the client lambda. A
            // missing catalog therefore becomes a null config within the attempt and is never
            // retried.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            var info = await AutoRetry(() => RunInContext(holder, client => {
                try
                {
                    return client.GetCatalogConfig(catalogId);
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C0008084")
                {
                    return null;
                }
            }), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            // Callers such as GetCatalogsStatus dereference the result, so this null must be
            // handled by anyone calling GetCatalog directly.
            if (info == null) return null;
            return new CatalogDetails
            {
                Catalog = info.ID?.ToString("D"),
                CatalogName = info.Name,
                CatalogPath = info.Path,
            };
        }

        /// <summary>
        /// Get catalog name
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<string> GetCatalogName(string catalogId, CancellationToken cancellationToken=default)
        {
            // Lists the catalogs with the id as argument and takes the first entry. A null or
            // empty list gives a null name.
            using var holder = IndexServer.GetSupervisor(Config);
            var info = await AutoRetry(() => RunInContext(holder, client => {
                var result = client.ListCatalogs(catalogId);
                if (result == null) return null;
                return result.FirstOrDefault();
            }), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            if (info == null) return null;
            return info.Name;
        }

        /// <summary>
        /// Check if catalog exists.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<bool> IsCatalogExist(string catalogId, CancellationToken cancellationToken=default)
        {
            // An existing catalog whose name is empty also yields false.
            return !string.IsNullOrEmpty(await GetCatalogName(catalogId, cancellationToken).ConfigureAwait(false));
        }

        /// <summary>
        /// Start catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task StartCatalog(string catalogId, CancellationToken token=default)
        {
            // Probes with GetCatalogDetailInfo. Only the C00080A9 fault leads to a start. Other
            // faults propagate before the delay.
            using var holder = IndexServer.GetConfigClient(Config, catalogId);
            try
            {
                await AutoRetry(() => RunInContext(holder, client => client.GetCatalogDetailInfo(catalogId)), AutoRetryTimes, token).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00080A9")
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs.Append("catalog_id", catalogId), $"Starting catalog {catalogId}");
                await StartCatalogDirectly(catalogId, token).ConfigureAwait(false);
            }
            // This wait always runs after a successful probe or start, in both cloud and local
            // mode, unlike WaitCatalog.
            await Task.Delay(TimeSpan.FromSeconds(Config.CatalogDelay), token).ConfigureAwait(false);
        }

        /// <summary>
        /// Start catalog directly.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="token"></param>
        public async Task StartCatalogDirectly(string catalogId, CancellationToken token=default)
        {
            // Uses the supervisor client and skips the status probe that StartCatalog performs.
            using var sClient = IndexServer.GetSupervisor(Config);
            await AutoRetry(() =>
            {
                RunInContext(sClient, client => client.StartCatalog(catalogId));
            }, AutoRetryTimes, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Stop catalog
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task StopCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            // A stop fault left after retries reaches the caller unchanged.
            using var holder = IndexServer.GetSupervisor(Config);
            await AutoRetry(() => RunInContext(holder, client => client.StopCatalog(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Detach a catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<CatalogDetails> DetachCatalog(string catalogId, CancellationToken cancellationToken=default)
        {
            // Reads the config first, so the returned details describe the catalog as it was
            // before detaching.
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                var info = await AutoRetry(() => RunInContext(holder, client => client.GetCatalogConfig(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                // Stop and detach form one retried action, so a retry repeats StopCatalog before
                // detaching again.
                await AutoRetry(() =>
                {
                    RunInContext(holder, client => client.StopCatalog(catalogId));
                    RunInContext(holder, client => client.DetachCatalog(catalogId));
                }, AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                return new CatalogDetails
                {
                    Catalog = info.ID?.ToString("D"),
                    CatalogName = info.Name,
                    CatalogPath = info.Path,
                };
            }
            catch (FaultException<FtsFaultContract> ex)
            {
                // The engine fault becomes an inner engine exception, then is wrapped again as a
                // detach failure. Callers see only the outer exception type.
                var innerEx = AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack);
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogFailedToDetach, innerEx), LogAttrs);
            }
        }

        /// <summary>
        /// Create catalog config
        /// </summary>
        /// <param name="catalogName"></param>
        /// <param name="catalogId"></param>
        /// <param name="catalogFolder"></param>
        /// <param name="token"></param>
        public async Task<string> CreateCatalog(string catalogName, string catalogId=null, string catalogFolder=null, CancellationToken token=default)
        {
            // A missing id is replaced by a new random GUID string.
            if (string.IsNullOrEmpty(catalogId))
            {
                catalogId = Guid.NewGuid().ToString();
            }
            // The config is built before any client is borrowed. A catalogId that is not a GUID
            // string fails here in the Guid constructor.
            var catalogInfo = BuildAuditCatalogConfig(catalogId, catalogName, catalogFolder);

            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Creating catalog {catalogId}");
                // The id returned by the engine replaces the local one. That id is what gets
                // started and returned.
                catalogId = await AutoRetry(() => RunInContext(holder, client => client.CreateCatalog(catalogInfo)), AutoRetryTimes, token).ConfigureAwait(false);
                await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(catalogId)), AutoRetryTimes, token).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C000834F" || ex.Detail.ErrorId == "80008244" || ex.Detail.ErrorId == "C000807D" || ex.Detail.ErrorId == "C0008350")
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationCreateCatalogError, catalogInfo.Path), LogAttrs);
            }
            return catalogId;
        }

        /// <summary>
        /// Replace catalog index files with shadow catalog with original catalog.
        /// </summary>
        /// <param name="originalCatalogId"></param>
        /// <param name="shadowCatalogId"></param>
        /// <param name="token"></param>
        public async Task ReplaceCatalogIndexFile(string originalCatalogId, string shadowCatalogId, CancellationToken token=default)
        {
            // Calls SwapIndexFiles with the original id first. This is a different engine call
            // from ReplaceCatalog, which uses SwapWithShadowIndexFiles plus rollback and cleanup.
            using var holder = IndexServer.GetSupervisor(Config);
            await AutoRetry(() => RunInContext(holder, client => client.SwapIndexFiles(originalCatalogId, shadowCatalogId)), AutoRetryTimes, token).ConfigureAwait(false);
        }

        /// <summary>
        /// Create a shadow catalog of the original catalog and optionally start it.
        /// </summary>
        /// <param name="originalCatalogId"></param>
        /// <param name="startCatalog"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<string> CreateShadowCatalog(string originalCatalogId, bool startCatalog = true, CancellationToken cancellationToken = default)
        {
            // Returned as empty only if no id is assigned, which happens only when AutoRetry never
            // runs the action.
            var shadowCatalogId = string.Empty;
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.InfoGeneralMessage, LogAttrs.Append("catalog_id", originalCatalogId), "Creating shadow catalog for  " + originalCatalogId);

                shadowCatalogId = await AutoRetry(() => RunInContext(holder, client => client.CreateShadowCatalog(originalCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);

                // The shadow catalog is started only when startCatalog is true. Otherwise it is
                // left in whatever state creation leaves it.
                if (startCatalog) await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C000834F" || ex.Detail.ErrorId == "80008244" || ex.Detail.ErrorId == "C000807D" || ex.Detail.ErrorId == "C0008350")
            {
                // Unlike CreateCatalog, this rethrow skips LogWhenThrow and uses the fault's
                // Message text instead of a catalog path.
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationCreateCatalogError, ex.Message);
            }
            return shadowCatalogId;
        }

        /// <summary>
        /// Get the number of pending indexing items of a catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="ftsNode"></param>
        /// <returns></returns>
        internal async Task<long> GetIndexingPendingLength(string catalogId, CancellationToken cancellationToken= default, string ftsNode=null)
        {
            // Return values: the pending count on success; 0 for C00080A9 or any other exception
            // from the count call; 0 for EndpointNotFoundException while obtaining the client; -1
            // for any other failure obtaining or disposing it.
            try
            {
                // A given ftsNode selects that node's client. Otherwise the index client for the
                // catalog is used.
                using var holder = string.IsNullOrEmpty(ftsNode)? IndexServer.GetIndexClient(Config, catalogId): IndexServer.GetSpecificNodeClient(ftsNode);
                try
                {
                    // ftsNode is appended to the log attributes even when it is null.
                    LogHelper.Log(ResourceWrapper.InfoGeneralMessage, LogAttrs.Append("catalog_id",catalogId).Append("fts_node", ftsNode), "Checking idle status of " + catalogId);
                    return await AutoRetry(() => RunInContext(holder, client => client.GetPendingNumber(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00080A9")
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    return 0;
                }
                catch (Exception ex)
                {
                    LogHelper.WarnLevelLog(ex, LogAttrs);
                    return 0;
                }
            }
            catch (EndpointNotFoundException)
            {
                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.DebugLevelLog(ex, LogAttrs);
                // -1 is the only negative result and marks a failure before the count call ran.
                return -1;
            }
        }

        /// <summary>
        /// Get FTS nodes that are hosting index client
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        internal async Task<string[]> GetFtsNodes(string catalogId, CancellationToken cancellationToken = default)
        {
            // Returns the host of each high-availability node hosting the catalog, in the engine's
            // order. Every failure, at any stage, gives an empty array.
            try
            {
                using var holder = IndexServer.GetIndexClient(Config, catalogId);
                try
                {
                    // Nodes are projected to ConnectionInfo.Host. Each host then goes into the log
                    // line as a comma-separated list.
                    var nodes= await AutoRetry(() => RunInContext(holder, client => client.GetHighAvailabilityCatalogConfig(catalogId).Nodes.Select(it=>it.ConnectionInfo.Host).ToArray()), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                    LogHelper.Log(ResourceWrapper.InfoGeneralMessage, LogAttrs.Append("catalog_id", catalogId), "FTS nodes hosting " + catalogId +": "+string.Join(",", nodes));
                    return nodes;
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00080A9")
                {
                    LogHelper.DebugLevelLog(ex, LogAttrs);
                    return new string[0];
                }
                catch (Exception ex)
                {
                    LogHelper.WarnLevelLog(ex, LogAttrs);
                    return new string[0];
                }
            }
            catch (EndpointNotFoundException)
            {
                return new string[0];
            }
            catch (Exception ex)
            {
                LogHelper.DebugLevelLog(ex, LogAttrs);
                return new string[0];
            }
        }

        /// <summary>
        /// Check if catalog is idle
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        internal async Task<bool> IsCatalogIdle(string catalogId, CancellationToken cancellationToken= default)
        {
            // Any result of zero or less counts as idle. This includes the 0 and -1 that
            // GetIndexingPendingLength returns on failure. Example: 5 pending gives false, and -1
            // gives true.
            var pendingCount = await GetIndexingPendingLength(catalogId, cancellationToken).ConfigureAwait(false);
            // Failures are treated as idle, so a catalog whose pending count cannot be read is
            // reported idle.
            return pendingCount <= 0;
        }

        /// <summary>
        /// Swap the index files of the original catalog with the index files of the shadow catalog.
        /// </summary>
        /// <param name="shadowCatalogId"></param>
        /// <param name="originalCatalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        internal async Task<SwapOperationResult> ReplaceCatalog(string shadowCatalogId, string originalCatalogId, CancellationToken cancellationToken=default)
        {
            // Outcomes: the swap succeeds and the original restarts, giving Succeed, followed by
            // cleanup of both catalogs' tags and deletion of the shadow. The swap fails and
            // rollback succeeds, giving FailedSwap, and the original is restarted. Rollback fails,
            // giving FailedRollback, with no restart. The restart fails twice, giving
            // FailedStartCatalog. Note the parameter order is shadow first, while engine calls
            // take original first.
            using var holder = IndexServer.GetSupervisor(Config, 3600000);
            // Starts as Succeed, so it stays Succeed unless a catch below changes it.
            SwapOperationResult result = SwapOperationResult.Succeed;
            try
            {
                await AutoRetry(() => RunInContext(holder, client => client.SwapWithShadowIndexFiles(originalCatalogId, shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception swapEx)
            {
                // Any exception, including cancellation, leads to a rollback attempt.
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMigrationSwapCatalogs, swapEx, shadowCatalogId, originalCatalogId), LogAttrs);
                try
                {
                    await AutoRetry(() => RunInContext(holder, client => client.RollbackShadowIndexFiles(originalCatalogId, shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                    result = SwapOperationResult.FailedSwap;
                }
                catch (Exception rollbackEx)
                {
                    LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMigrationRollbackSwap, rollbackEx, shadowCatalogId, originalCatalogId), LogAttrs);
                    result = SwapOperationResult.FailedRollback;
                }
            }
            finally
            {
                // A restart is attempted only when the index files are in a known state: swapped,
                // or rolled back.
                if (result == SwapOperationResult.Succeed || result == SwapOperationResult.FailedSwap)
                {
                    try
                    {
                        await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(originalCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                    }
                    catch
                    {
                        // Blocks the thread for 180000 ms, three minutes, before a single further
                        // retried start. The cancellation token is not observed during this sleep.
                        Thread.Sleep(180000);
                        try
                        {
                            await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(originalCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMigrationStartCatalog, e), LogAttrs);
                            result = SwapOperationResult.FailedStartCatalog;
                        }
                    }
                }
                // Cleanup runs only on full success. A FailedStartCatalog result skips it, leaving
                // the shadow catalog in place.
                if (result == SwapOperationResult.Succeed)
                {
                    try
                    {
                        await AutoRetry(() => RunInContext(holder, client => client.CleanUpIndexFilesTag(originalCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                        await AutoRetry(() => RunInContext(holder, client => client.CleanUpIndexFilesTag(shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                        await AutoRetry(() => RunInContext(holder, client => client.DeleteIndexFiles(shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                        await AutoRetry(() => RunInContext(holder, client => client.DeleteCatalog(shadowCatalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception e)
                    {
                        // A cleanup failure is logged but does not change the result, so Succeed
                        // may be returned with the shadow catalog still present.
                        LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMigrationCleanUpCatalog, e, shadowCatalogId), LogAttrs);
                    }
                }
            }

            // When it succeeded, the shadow catalog id is deleted and catalog state is reused. When it failed, it will not be able to use.

            return result;
        }

        /// <summary>
        /// Create catalog config that will be used to create catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="catalogName"></param>
        /// <param name="catalogFolder">Defaults to a folder under the configured catalog folder</param>
        /// <returns></returns>
        internal CatalogConfig BuildAuditCatalogConfig(string catalogId, string catalogName, string catalogFolder)
        {
            // With no folder given, the path becomes Config.CatalogFolder combined with the path
            // RepositorySource.BuildCatalogPath derives from the name.
            if (string.IsNullOrEmpty(catalogFolder))
            {
                catalogFolder = Path.Combine(Config.CatalogFolder, RepositorySource.BuildCatalogPath(catalogName));
            }
            return new CatalogConfig
            {
                ID = new Guid(catalogId),
                IsAutoArchiving = true,
                Language = "en",
                Name = catalogName,
                Path = catalogFolder,
            };
        }

        /// <summary>
        /// Attach an existing catalog and start it. Create it instead when its path doesn't exist and createIfNotExist is set.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="catalogName"></param>
        /// <param name="catalogPath"></param>
        /// <param name="createIfNotExist"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>True if a new catalog was created</returns>
        public async Task<bool> AttachCatalog(string catalogId, string catalogName, string catalogPath, bool createIfNotExist = false, CancellationToken cancellationToken = default)
        {
            // Set only after the second AttachCatalog call returns. The duplicate-catalog handler
            // uses it to decide whether to detach before throwing.
            bool isAttached = false;
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                // The permission check receives a default token rather than cancellationToken, so
                // it cannot be cancelled.
                await AutoRetry(() => RunInContext(holder, client => client.CheckFolderPermission(catalogPath)), AutoRetryTimes, default).ConfigureAwait(false);
                // Two AttachCatalog calls run in order: first with a trailing true argument, then
                // without it. A fault from either lands in the handler below.
                await AutoRetry(() => RunInContext(holder, client => client.AttachCatalog(catalogId, catalogPath, catalogName, null, true)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Attaching {catalogName} at {catalogPath}");
                await AutoRetry(() => RunInContext(holder, client => client.AttachCatalog(catalogId, catalogPath, catalogName, null)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                isAttached = true;
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Starting {catalogName} at {catalogPath}");
                await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                // False means an existing catalog was attached and started rather than created.
                return false;
            }
            catch (FaultException<FtsFaultContract> ex)
            {
                var innerEx = AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack);
                // These two ErrorIds lead to creation at catalogPath when createIfNotExist is set.
                // Faults from CreateCatalog propagate from inside this handler.
                if (ex.Detail.ErrorId == "C0008043" || ex.Detail.ErrorId == "800084C3")
                {
                    if (createIfNotExist)
                    {
                        await CreateCatalog(catalogName, catalogId, catalogPath, cancellationToken).ConfigureAwait(false);
                        return true;
                    }
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorLfftsCatalogPathNotExist, innerEx, catalogPath), LogAttrs);
                }
                // C00082AA maps to an invalid-path-format error.
                if (ex.Detail.ErrorId == "C00082AA")
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorLfftsCatalogPathFormatInvalid, innerEx), LogAttrs);
                }
                // When the catalog was already attached, it is detached first, so a duplicate is
                // not left attached before the error is thrown.
                if (ex.Detail.ErrorId == "C000833B")
                {
                    if (isAttached)
                    {
                        // Logged without LogAttrs, unlike the other messages in this method.
                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Detaching {catalogName} at {catalogPath}");
                        await AutoRetry(() => RunInContext(holder, client => client.DetachCatalog(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                    }
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogDuplicated, innerEx, catalogPath), LogAttrs);
                }
                // Produces the same exception as the fallthrough at the end. It is listed
                // separately only as an explicit case.
                if (ex.Detail.ErrorId == "80008244")
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogFailedToAttach, innerEx), LogAttrs);
                }
                // C0008339 is the same ErrorId that ValidateCatalogPath maps to a path-validation
                // error.
                if (ex.Detail.ErrorId == "C0008339")
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationCatalogPathValidation, innerEx), LogAttrs);
                }
                // Any other engine fault becomes a generic attach failure. Exceptions that are not
                // engine faults bypass this handler entirely.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogFailedToAttach, innerEx), LogAttrs);
            }
        }

        /// <summary>
        /// Get the status of the full-text search engine.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns>"Invalid" when the status can't be retrieved</returns>
        public async Task<string> GetFtsStatus(CancellationToken cancellationToken = default)
        {
            // Returns the engine status enum as its name string. Any exception, including one left
            // after retries, is logged with no attributes and gives "Invalid".
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                return await AutoRetry(() => RunInContext(holder, client => client.GetEngineStatus().ToString()), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, (IDictionary<string, object>)null);
                return "Invalid";
            }
        }

        /// <summary>
        /// Remove all index files of a catalog: stop it, delete its index files and start it again.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task ClearCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            // Stop, delete index files and start run as three separately retried steps. A failure
            // at any step skips the rest and is only logged, so the catalog can be left stopped
            // while the method returns normally.
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Stopping catalog {catalogId}");
                await AutoRetry(() => RunInContext(holder, client => client.StopCatalog(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Deleting index files for catalog {catalogId}");
                await AutoRetry(() => RunInContext(holder, client => client.DeleteIndexFiles(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Starting catalog {catalogId}");
                await AutoRetry(() => RunInContext(holder, client => client.StartCatalog(catalogId)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, LogAttrs);
            }
        }

        /// <summary>
        /// Store the data source and the schema id in the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="dataSource"></param>
        /// <param name="schemaId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task SetAuditTrailInfoToCatalog(string catalogId, string dataSource, string schemaId, CancellationToken cancellationToken = default)
        {
            // Writes DataSource then SchemaID as UTF-16 streams in the catalog's key-value store.
            // A failure on the first skips the second, and no error reaches the caller.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Set DataSource of {catalogId} to {dataSource}");
                // The using block keeps the stream open until every attempt of the store call has
                // finished.
                using (var dsStream = ConvertToStream(dataSource))
                {
                    await AutoRetry(() => RunInContext(holder, client => client.KVStore(catalogId, "DataSource", dsStream)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                }
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Set SchemaID of {catalogId} to {schemaId}");
                using (var sidStream = ConvertToStream(schemaId))
                {
                    await AutoRetry(() => RunInContext(holder, client => client.KVStore(catalogId, "SchemaID", sidStream)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, LogAttrs);
            }
        }

        /// <summary>
        /// Store the reindex token in the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="reindexToken"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task SetReindexTokenToCatalog(string catalogId, string reindexToken, CancellationToken cancellationToken = default)
        {
            // Stores the token under the "ReindexToken" key. A failure is logged, not thrown.
            using var holder = IndexServer.GetIndexClient(Config, catalogId);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Set ReindexToken of {catalogId} to {reindexToken}");
                using (var tokenStream = ConvertToStream(reindexToken))
                {
                    await AutoRetry(() => RunInContext(holder, client => client.KVStore(catalogId, "ReindexToken", tokenStream)), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex, LogAttrs);
            }
        }

        /// <summary>
        /// Check that the catalog belongs to the given data source and schema.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="dataSource"></param>
        /// <param name="schemaId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task ValidateCatalog(string catalogId, string dataSource, string schemaId, CancellationToken cancellationToken = default)
        {
            // Checks run in order: data source present, data source equal, schema equal. The first
            // failing check throws and the rest do not run.
            var catalogDataSource = await GetDataSourceFromCatalog(catalogId, cancellationToken).ConfigureAwait(false);
            // GetDataSourceFromCatalog returns null on any read failure, and an empty stored value
            // reads back as an empty string. Both cases end in the attach-failure exception.
            if (string.IsNullOrEmpty(catalogDataSource))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogFailedToAttach), LogAttrs);
            }
            // Comparison ignores case. Example: "ABC" passed and "abc" stored passes.
            if (!string.Equals(dataSource, catalogDataSource, StringComparison.OrdinalIgnoreCase))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogUnmatchSource, dataSource), LogAttrs);
            }
            var catalogSchemaId = await GetSchemaIdFromCatalog(catalogId, cancellationToken).ConfigureAwait(false);
            // Also ignores case. Null against null compares equal, so a missing schema id passes
            // when schemaId is null.
            if (!string.Equals(schemaId, catalogSchemaId, StringComparison.OrdinalIgnoreCase))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsCatalogUnmatchSchema, catalogId, schemaId), LogAttrs);
            }
        }

        /// <summary>
        /// Get the data source stored in the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Null if it can't be retrieved</returns>
        public async Task<string> GetDataSourceFromCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            // Reads the "DataSource" key through the supervisor client. Any exception is logged as
            // a warning and gives null.
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Get DataSource of {catalogId}");
                return await AutoRetry(() => RunInContext(holder, client => ConvertFromStream(client.KVRetrieve(catalogId, "DataSource"))), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.WarnLevelLog(ex, LogAttrs);
            }
            return null;
        }

        /// <summary>
        /// Get the schema id stored in the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Null if it can't be retrieved</returns>
        public async Task<string> GetSchemaIdFromCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            // Same pattern as GetDataSourceFromCatalog, for the "SchemaID" key.
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Get SchemaID of {catalogId}");
                return await AutoRetry(() => RunInContext(holder, client => ConvertFromStream(client.KVRetrieve(catalogId, "SchemaID"))), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.WarnLevelLog(ex, LogAttrs);
            }
            return null;
        }

        /// <summary>
        /// Get the reindex token stored in the catalog.
        /// </summary>
        /// <param name="catalogId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>Null if it can't be retrieved</returns>
        public async Task<string> GetReindexTokenFromCatalog(string catalogId, CancellationToken cancellationToken = default)
        {
            // Same pattern for "ReindexToken", but failures are logged only at debug level.
            using var holder = IndexServer.GetSupervisor(Config);
            try
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, LogAttrs, $"Get ReindexToken of {catalogId}");
                return await AutoRetry(() => RunInContext(holder, client => ConvertFromStream(client.KVRetrieve(catalogId, "ReindexToken"))), AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                LogHelper.DebugLevelLog(ex, LogAttrs);
            }
            return null;
        }

        /// <summary>
        /// Null or empty text gives an empty stream. Otherwise the UTF-16 little-endian text is
        /// preceded by a byte-order mark, so "ab" takes 6 bytes. The position is reset to 0 so the
        /// store call reads from the start.
        /// </summary>
        private static Stream ConvertToStream(string text)
        {
            var stream = new MemoryStream();
            if (!string.IsNullOrEmpty(text))
            {
                // leaveOpen is true, so disposing the writer flushes the text without closing the
                // MemoryStream the caller receives.
                using (var writer = new StreamWriter(stream, Encoding.Unicode, 8192, true))
                {
                    writer.Write(text);
                }
            }
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Decodes with Encoding.Unicode, matching ConvertToStream. StreamReader skips a leading
        /// byte-order mark, so the round trip gives back the original text, and an empty stream
        /// gives an empty string.
        /// </summary>
        private static string ConvertFromStream(Stream stream)
        {
            // Disposing the reader also closes the stream passed in, so the stream returned by
            // KVRetrieve is consumed and closed here.
            using (var reader = new StreamReader(stream, Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Validate a catalog location before creating the catalog, so that the search service has access to it.
        /// </summary>
        /// <param name="catalogPath"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<bool> ValidateCatalogPath(string catalogPath, CancellationToken cancellationToken = default)
        {
            // Returns true whenever CheckFolderPermission completes. C0008339 becomes a
            // path-validation error, and every other failure propagates unchanged.
            using var holder = IndexServer.GetSupervisor(Config);
            var result = false;
            try
            {
                await AutoRetry(() =>
                {
                    RunInContext(holder, client => client.CheckFolderPermission(catalogPath));
                    result = true;
                }, AutoRetryTimes, cancellationToken).ConfigureAwait(false);
            }
            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C0008339")
            {
                var innerEx = AuditResourceHelper.CreateException(ResourceWrapper.WarnLfftsException, ex, ex.Detail.Message, ex.Detail.ErrorId, ex.Detail.ErrorSource, ex.Detail.Stack);
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationCatalogPathValidation, innerEx), LogAttrs);
            }
            return result;
        }
    }
}
