/*
 * Runs paged audit searches against a full-text search (FTS) catalog for a customer's data source
 * and tracks which operations are still live so they can be canceled. Search registers the
 * operation id. DoSearch then loads and checks the data-source profile, builds the FTS query,
 * creates a search result on the server, fetches one page of it and hands that page to the result
 * builder. Each server call goes through AutoRetry, which retries selected failures with a short,
 * growing delay. DoSearch repeats the whole create-and-fetch sequence with a fresh client up to
 * MaxRetry times. Removing an id from SearchOperations, through CancelLongOperation or Dispose,
 * makes AutoRetry stop retrying and makes a later DoSearch return its error value without calling
 * the server.
 */
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Obnevio.SearchUtility;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Services
{
    /// <summary>
    /// Report search service whose operation registry belongs to the instance, so a cancellation
    /// only reaches searches started through the same instance.
    /// </summary>
    public class ReportService : IReportService, IDisposable
    {
        /// <summary>
        /// Max retry times when the FTS client throws an exception.
        /// </summary>
        private const int MaxRetry = 3;

        /// <summary>
        /// Gets the profile manager.
        /// </summary>
        /// <value>
        /// The profile manager.
        /// </value>
        public IProfileManager ProfileManager { get; }

        public ServiceConfig Options { get; }

        public IQueryBuilder QueryBuilder { get; }

        public IResultBuilder ResultBuilder { get; }

        public ISearchResultCacher SearchResultCacher { get; }

        private IStatusRecorder StatusRecorder { get; }

        /// <summary>
        /// Registry of live operation ids; only the keys matter, since Search always stores an
        /// empty string as the value. While an id is present the operation may go on, and once it
        /// is missing DoSearch returns early and AutoRetry stops retrying. A concurrent dictionary
        /// lets Search, CancelLongOperation and Dispose add and remove entries without extra
        /// locking.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> SearchOperations = new ConcurrentDictionary<string, string>();

        public ReportService(IServiceProvider serviceProvider, IProfileManager profileManager, ServiceConfig options, IQueryBuilder queryBuilder, IResultBuilder resultBuilder, ISearchResultCacher searchResultCacher)
        {
            this.ProfileManager = profileManager;
            this.Options = options;
            this.QueryBuilder = queryBuilder;
            this.ResultBuilder = resultBuilder;
            this.SearchResultCacher = searchResultCacher;
            // Resolved from the provider rather than injected directly; GetRequiredService throws
            // if no IStatusRecorder is registered.
            this.StatusRecorder = serviceProvider.GetRequiredService<IStatusRecorder>();
        }

        /// <summary>
        /// Builds the data-source identifier from customer, repository and cloud mode, then loads
        /// its profile. It throws a localized exception if the profile is not initialized, and
        /// completes the catalog info from Options before the profile is used to build queries.
        /// </summary>
        private async Task<DataSourceProfile> GetProfile(RemotableOverallReportParams param, CancellationToken cancellationToken = default)
        {
            var dataSource = ADataSource.BuildDataSource(param.CustomerId, param.SelAuditRepository, this.Options.CloudMode);
            var lfInfo = await this.ProfileManager.GetProfile(dataSource.FullId, cancellationToken: cancellationToken).ConfigureAwait(false);
            if (!lfInfo.Initialized)
            {
                throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugAuditNotReadyForCurrentCustomer).LogWhenThrow();
            }

            lfInfo.SearchCatalog = lfInfo.SearchCatalog.FillSearchCatalogInfo(this.Options);

            return lfInfo;
        }

        private async Task<T> DoSearch<T>(RemotableOverallReportParams param, Func<AuditSchema, GetSearchResultOptions> buildOpt, Func<HighlevelSearchResult, DataSourceProfile, AuditSchema, T> func, bool research = true, T errorRet = default, CancellationToken cancellationToken = default)
        {
            var startAt = Stopwatch.StartNew();
            var optLogAttrs = LogHelper.BuildAttributes("operation_id", param.OperationId);
            ExtraLogAttributesAccessor.AddThreadLogAttributes(customerId: param.CustomerId, dataSource: param.SelAuditRepository, generalOperationId: param.OperationId);

            var lfInfo = await GetProfile(param).ConfigureAwait(false);
            // SHA-256 of customer id concatenated with repository name, used only as a correlation
            // value in the log lines below.
            var searchId = (param.CustomerId + param.SelAuditRepository).ToSha256();
            var schema = lfInfo.GetAuditSchema();
            // The query text comes from the query builder, then search and sort options are added
            // and the negative and expansion clauses are rewritten against the schema. This
            // instance is never modified later: each attempt optimizes a clone, and the fallback
            // path sends this one unchanged.
            var query = new FtsQuery { CqlQuery = this.QueryBuilder.BuildQuery(lfInfo, param) }.AddSearchOption().AddSortOption().ConvertNegativeClause(schema).ConvertExpansionUnlikeClause();
            // With a retention setting, hits are limited by the schema's indexing timestamp to the
            // retention limit.
            if (lfInfo.Retention != null) query.AddDataAgeClause(lfInfo.Retention.LimitationForIndex, schema.IndexingTimestampName);
            // Starts at -1 so the pre-increment in the loop yields passes 0, 1 and 2, which is
            // three passes for MaxRetry = 3.
            int retried = -1;
            // An operation that was never registered, or was canceled already, returns errorRet
            // without contacting the server.
            if (!SearchOperations.ContainsKey(param.OperationId))
            {
                return errorRet;
            }

            while (++retried < MaxRetry)
            {
                // Each pass takes a new client holder and disposes it in finally, so a failed pass
                // never reuses the same client instance.
                var holder = lfInfo.SearchCatalog.GetFtsClient();
                try
                {
                    string? resultId;
                    LogHelper.Log(I18n.Properties.ResourceWrapper.DebugCatalogCreateSearchResult, optLogAttrs, searchId, retried.ToString());
                    // A fresh log operation id for the create call; it is replaced before the
                    // fetch so the two server calls are logged separately.
                    var optId = Guid.NewGuid().ToString();
                    resultId = AutoRetry(
                        holder.Instance,
                        (client) =>
                        {
                            try
                            {
                                // Optimizes a clone, so query itself stays intact for the fallback
                                // below.
                                var clonedQuery = query.Clone() as FtsQuery;
                                clonedQuery.CqlQuery.Query = clonedQuery.CqlQuery.Query.Optimize();
                                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugLfftsSearchFullQuery, optLogAttrs, searchId, Newtonsoft.Json.JsonConvert.SerializeObject(clonedQuery, Newtonsoft.Json.Formatting.Indented));
                                using (holder.GetOperationContext(param.CustomerId, lfInfo.DataSource.Id, operationId: param.OperationId, logOperationId: optId))
                                {
                                    return client.AdvancedCreateSearchResult(lfInfo.SearchCatalog.Catalog, clonedQuery);
                                }
                            }
                            catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00024C9")
                            {
                                // This fault becomes the schema-migrated exception at once, and no
                                // fallback query is tried.
                                throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugSchemaMigrationMigrated, ex, lfInfo.DataSource.Id).LogWhenThrow(optLogAttrs);
                            }
                            catch (FaultException<FtsFaultContract> fex) when (fex.Detail.ErrorId == "C00080A9")
                            {
                                // This fault counts as migration only when the profile is in
                                // maintain mode or a migration catalog exists. Otherwise the
                                // original fault goes back to AutoRetry, which retries it if its
                                // id is in the retry list.
                                if (lfInfo.InMaintainMode || this.IsInMigration(lfInfo, optId))
                                {
                                    throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugSchemaMigrationMigrated, fex, lfInfo.DataSource.Id).LogWhenThrow(optLogAttrs);
                                }

                                throw;
                            }
                            catch (Exception ex)
                            {
                                // Log the exception with DEBUG level, since this request may be failed, but the alternative may succeed.
                                ex.DebugLevelLog(optLogAttrs);

                                // Send the original query if the optimized query failed.
                                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugLfftsSearchFullQuery, optLogAttrs, searchId, Newtonsoft.Json.JsonConvert.SerializeObject(query, Newtonsoft.Json.Formatting.Indented));
                                // Any other failure of the optimized query leads to one attempt
                                // with the original query; if that also throws, the exception
                                // reaches AutoRetry.
                                using (holder.GetOperationContext(param.CustomerId, lfInfo.DataSource.Id, operationId: param.OperationId, logOperationId: optId))
                                {
                                    return client.AdvancedCreateSearchResult(lfInfo.SearchCatalog.Catalog, query);
                                }
                            }
                        },
                        param.OperationId);

                    // Page and property options come from the caller's delegate, built from the
                    // schema once per pass.
                    var resultOptions = buildOpt(schema);
                    HighlevelSearchResult? result = default;
                    optId = Guid.NewGuid().ToString();
                    result = AutoRetry(
                        holder.Instance,
                        (client) =>
                        {
                            using (holder.GetOperationContext(param.CustomerId, lfInfo.DataSource.Id, operationId: param.OperationId, logOperationId: optId))
                            {
                                // Fetches the high-level result for the result id returned by the
                                // create step.
                                return client.PostGetHighlevelSearchResult(resultId, resultOptions);
                            }
                        },
                        param.OperationId);

                    LogHelper.Log(I18n.Properties.ResourceWrapper.DebugCatalogReturnHighlevelSearchResult, optLogAttrs, result.TotalDocumentNum.ToString(), startAt.Elapsed.TotalSeconds.ToString());
                    // A successful pass ends the loop, and the caller's converter shapes the final
                    // value.
                    return func(result, lfInfo, schema);
                }
                catch (FaultException<FtsFaultContract> ex) when (ex.Detail.ErrorId == "C00024C9")
                {
                    // Migration faults that escape AutoRetry end the search instead of starting
                    // another pass.
                    throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugSchemaMigrationMigrated, ex, lfInfo.DataSource.Id).LogWhenThrow(optLogAttrs);
                }
                catch (FaultException<FtsFaultContract> fex) when (fex.Detail.ErrorId == "C00080A9")
                {
                    if (lfInfo.InMaintainMode ||
                        this.IsInMigration(lfInfo, param.OperationId))
                    {
                        throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugSchemaMigrationMigrated, fex, lfInfo.DataSource.Id).LogWhenThrow(optLogAttrs);
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception is logged at debug level, and the loop tries again with
                    // a new client; after the third pass errorRet is returned.
                    ex.DebugLevelLog(optLogAttrs);
                }
                finally
                {
                    holder?.Dispose();
                }
            }

            LogHelper.Log(I18n.Properties.ResourceWrapper.DebugFailedCreateSearchResult, optLogAttrs);
            return errorRet;
        }

        /// <summary>
        /// Calls func and, on a fault whose id is in FtsErrorCodes.NeedRetry or on
        /// EndpointNotFoundException, sleeps and calls itself again. retried counts attempts: the
        /// first call makes it 1, so with MaxRetry = 3 there are at most three attempts, with
        /// sleeps of 100 ms and 200 ms between them. On the third failure the catch filter is false
        /// and the exception propagates. If the operation id was removed in the meantime, default
        /// is returned instead of retrying.
        /// </summary>
        private T AutoRetry<T>(FtsClient client, Func<FtsClient, T> func, string operationId, int retried = 0)
        {
            retried++;

            try
            {
                return func(client);
            }
            catch (FaultException<FtsFaultContract> ex) when (AuditUtils.FtsErrorCodes.NeedRetry.Contains(ex.Detail.ErrorId) && retried < MaxRetry)
            {
                if (!this.SearchOperations.ContainsKey(operationId))
                {
                    LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("operation_id", operationId), "FTS request is canceled, skip retrying.");
                    return default;
                }

                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("lffts_retry", retried), $"Failed to send request to LFFTS, retrying.");
                // Linear back-off of 100 ms per attempt made; it blocks the calling thread instead
                // of awaiting.
                Thread.Sleep(retried * 100);
            }
            catch (EndpointNotFoundException) when (retried < MaxRetry)
            {
                if (!this.SearchOperations.ContainsKey(operationId))
                {
                    LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("operation_id", operationId), "FTS request is canceled, skip retrying.");
                    return default;
                }

                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, LogHelper.BuildAttributes("lffts_retry", retried), $"Failed to connect to LFFTS ({client}), retrying.");
                Thread.Sleep(retried * 100);
            }

            if (retried < MaxRetry)
            {
                // Reached only after a handled exception; the count is passed on and incremented
                // again on entry.
                return this.AutoRetry(client, func, operationId, retried);
            }

            return default;
        }

        public async Task<Models.SearchResult> Search(RemotableOverallReportParams param, int pageNum, int pageSize, CancellationToken cancellationToken = default)
        {
            // TryAdd ignores a duplicate id, so searches that share an operation id share one
            // registry entry, which only CancelLongOperation or Dispose removes.
            this.SearchOperations.TryAdd(param.OperationId, string.Empty);

            // The data source is recorded as searched before the search runs, so it is recorded
            // even when the search fails.
            this.StatusRecorder.AddSearchedDataSource(param.CustomerId, param.SelAuditRepository);

            // No errorRet is passed, so a search that fails on every pass, or is canceled, yields
            // default(Models.SearchResult).
            return await DoSearch(
                param,
                (schema) =>
                {
                    return this.ResultBuilder.BuildResultOption(param, schema, pageNum, pageSize);
                },
                (result, lfInfo, schema) =>
                {
                    return ResultBuilder.ConvertResult(param, result, lfInfo, schema);
                }).ConfigureAwait(false);
        }

        /// <summary>
        /// Cancels the long operation.
        /// </summary>
        public async Task CancelLongOperation(string customerId, string dataSource, string operationId)
        {
            // Removing the id stops further retries of in-flight calls for this operation; an id
            // that is already absent is only logged.
            if (!this.SearchOperations.TryRemove(operationId, out _))
            {
                LogHelper.Log(
                    I18n.Properties.ResourceWrapper.DebugGeneralMessage,
                    LogHelper.BuildAttributes("operation_id", operationId),
                    "The operation is already canceled or finished.");
            }

            // Cached results for the operation are dropped whether or not the id was still
            // registered.
            this.SearchResultCacher.RemoveOperationId(operationId, "Search canceled by user", true);

            // No asynchronous work happens here; the completed task only fits the Task signature.
            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <summary>
        /// Indicates whether a migration catalog (the catalog name with the ".migration" suffix) exists for the profile's search catalog.
        /// </summary>
        private bool IsInMigration(DataSourceProfile profile, string operationId)
        {
            // The holder is disposed when the method returns, after the config lookup.
            using var holder = profile.SearchCatalog.GetFtsClient();
            // A null config, including the default AutoRetry returns after a cancellation, means
            // the profile is treated as not in migration.
            return this.AutoRetry(holder.Instance, (client) =>
            {
                using var operationContext = holder.GetOperationContext(profile.DataSource.CustomerId, profile.DataSource.Id, operationId: operationId, logOperationId: Guid.NewGuid().ToString());
                return client.GetCatalogConfig(profile.SearchCatalog.CatalogName + ".migration");
            }, operationId) != null;
        }

        /// <summary>
        /// Releases all resource used by the <see cref="T:Obnevio.AuditAnalytics.ReportService.Services.ReportService"></see> object.
        /// </summary>
        /// <inheritdoc></inheritdoc>
        public void Dispose()
        {
            // Clearing the registry makes any retries still running see their operations as
            // canceled.
            this.SearchOperations.Clear();
            this.SearchResultCacher.RemoveAll();
        }
    }
}
