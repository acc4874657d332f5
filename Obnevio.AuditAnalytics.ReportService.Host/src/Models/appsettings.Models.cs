/*
 * Holds export limits and the per-search record used by the search cache. ExportConfig swaps
 * out-of-range configured values for fallbacks inside its getters. SearchInfo ties a data source,
 * catalog, search id and result id together and counts how often its result id is read. It deletes
 * that result on the search service through a pooled client, retrying and logging rather than
 * throwing.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.FTSClient;
using Obnevio.SearchUtility;
using Obnevio.SearchUtility.Pooling;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ReportService.Utilities;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ReportService.Models;

public sealed class ExportConfig
{
    public static readonly ExportConfig Default = new ExportConfig
    {
        CellsPerRequest = 5 * 1000 * 1000,
        MaxTrackedItems = 32
    };

    [JsonProperty("CellsPerRequest")]
    private long cellsPerRequest = 0;
    [JsonProperty("MaxTrackedItems")]
    private int maxTrackedItems = 0;

    /// <summary>
    /// Values of 100 or less fall back to 5,000,000 cells, so a configured 50 reads back as
    /// 5,000,000.
    /// </summary>
    [JsonIgnore]
    public long CellsPerRequest { get => cellsPerRequest > 100 ? cellsPerRequest : 5 * 1000 * 1000; set => cellsPerRequest = value; }
    /// <summary>
    /// Any value of 10 or less reads back as 100, so the Default's 32 is kept while a configured 8
    /// becomes 100.
    /// </summary>
    [JsonIgnore]
    public int MaxTrackedItems { get => maxTrackedItems > 10 ? maxTrackedItems : 100; set => maxTrackedItems = value; }
}

public class SearchInfo
{
    private readonly string resultId;
    private int ReusedCount = 0;
    public bool SearchFinished = false;

    public CatalogDetails Catalog { get; }
    public string SearchId { get; }
    public ADataSource Source { get; }
    /// <summary>
    /// Mark the search result id was reused once
    /// </summary>
    public string ResultId
    {
        // Every read increments ReusedCount, including reads made for log attributes and for
        // comparison in the cache, so the count shown by ToString includes them.
        get
        {
            ReusedCount += 1;
            return resultId;
        }
    }

    public DateTime SearchAt { get; }

    public SearchInfo(ADataSource source, CatalogDetails catalog, string searchId, string resultId)
    {
        Source = source;
        Catalog = catalog;
        SearchId = searchId;
        this.resultId = resultId;
        this.SearchAt = DateTime.Now;
    }

    /// <summary>
    /// Delete Obnevio search result on Obnevio search service
    /// Do not throw exception regardless of the search result exists or not
    /// </summary>
    public void SafelyDeleteSearchResult(string reason = null)
    {
        try
        {
            DeleteSearchResult(reason: reason);
            // The private overload logs failures after its retries and then returns normally, so
            // this debug line is written even when every delete attempt failed; errors thrown
            // outside the retry loop, such as from borrowing the client, are what reach the catch.
            LogHelper.Log(ResourceWrapper.DebugLfftsRemoveCache, GetLogAttributes(), resultId);
        }
        catch (Exception ex)
        {
            // ignore
            LogHelper.Log(ResourceWrapper.WarnCacheRemove.CreateException(ex));
        }
    }

    public void DeleteSearchResult(string reason = null, int retry = 3)
    {
        var operationId = Guid.NewGuid().ToString();
        using var holder = Catalog.GetFtsClient();
        LogHelper.Log(ResourceWrapper.DebugSearchCacheRemove, GetLogAttributes(operationId), resultId, SearchId, reason);
        DeleteSearchResult(holder, operationId, retry);
    }

    /// <summary>
    /// Remove the search result
    /// </summary>
    /// <param name="holder"></param>
    /// <param name="operationId"></param>
    /// <param name="retry"></param>
    private void DeleteSearchResult(PoolObjectHolder<FtsClient> holder, string operationId, int retry = 3)
    {
        Exception exception = null;
        // Each attempt opens a fresh operation context with the same operationId, so all retries
        // share one id; the first success returns, and with retry 0 nothing is attempted or
        // logged.
        for (int i = 0; i < retry; i++)
        {
            try
            {
                using var context = holder.GetOperationContext(Source.CustomerId, Source.Id, operationId: operationId);
                holder.Instance.DeleteSearchResult(resultId);
            }
            catch (Exception ex)
            {
                exception = ex;
                continue;
            }
            return;
        }
        // Only the last exception is logged, and search-service faults are logged with their
        // detail fields.
        if (exception is FaultException<FtsFaultContract> faultException)
        {
            LogHelper.Log(ResourceWrapper.WarnLfftsException, GetLogAttributes(operationId), faultException.Detail.Message, faultException.Detail.ErrorId, faultException.Detail.ErrorSource, faultException.Detail.Stack);
        }
        else if (exception != null)
        {
            LogHelper.Log(ResourceWrapper.WarnSearchDelete.CreateException(exception), GetLogAttributes(operationId));
        }
    }

    public override string ToString()
    {
        return $"Search ({SearchId}, searched at {SearchAt}) with result {this.resultId} has been reused {ReusedCount} time(s)";
    }

    internal IDictionary<string, object> GetLogAttributes(string operationId = null)
    {
        // Reading ResultId here counts as one more reuse.
        return new Dictionary<string, object>
        {
            ["search_result_id"] = ResultId,
            ["customer_id"] = Source.CustomerId,
            ["data_source"] = Source.Id,
            ["at_search_id"] = SearchId,
        }.Append("operation_id", operationId);
    }
}
