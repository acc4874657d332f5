using Newtonsoft.Json;
using System;

namespace Obnevio.AuditAnalytics.ReportService.Models;

[JsonObject(MemberSerialization.OptIn)]
public sealed class CacheOptions
{
    public static readonly CacheOptions Default = new();

    [JsonProperty("LifeTime")]
    private double? lifeTime;

    /// <summary>
    /// Gets or sets the time in minutes to cache items
    /// If specified to negative or 0, will disable the cache
    /// Default value is 5
    /// </summary>
    public double LifeTime
    {
        // A missing LifeTime means 5 minutes; an explicit 0 or negative value disables the cache
        // through Disabled.
        get { return lifeTime ?? 5; }
        set { lifeTime = value; }
    }

    public bool Disabled => LifeTime <= 0;
    /// <summary>
    /// For example, LifeTime 2.5 gives a span of 2 minutes 30 seconds.
    /// </summary>
    public TimeSpan LiftTimeSpan => TimeSpan.FromMinutes(LifeTime);

    [JsonProperty("MaxTotalItems")]
    private int? maxTotalItems;

    /// <summary>
    /// Gets or sets the total number of items to cache.
    /// Defaults to 0 (No limit).
    /// </summary>
    public int MaxTotalItems
    {
        get { return maxTotalItems ?? 0; }
        set { maxTotalItems = value; }
    }

    [JsonProperty("MaxItemPerCustomer")]
    private int? maxItemPerCustomer;

    /// <summary>
    /// Gets or sets the total number of items to cache per customer.
    /// Defaults to 20.
    /// </summary>
    public int MaxItemPerCustomer
    {
        get
        {
            if (maxItemPerCustomer is null) return 20;
            // Values below 5 are raised to 5, so a limit of 0 cannot disable the cache; for
            // example 3 becomes 5.
            if (maxItemPerCustomer < 5) return 5;
            return maxItemPerCustomer.Value;
        }
        set { maxItemPerCustomer = value; }
    }

    [JsonProperty("ClearInterval")]
    private double? clearInterval;

    /// <summary>
    /// Gets or sets the time in minutes how often to clear the expired cached search info
    /// </summary>
    public double ClearInterval
    {
        get
        {
            // Null, fractional or smaller values become 1 minute; for example 0.5 gives 1.
            return clearInterval > 1 ? clearInterval.Value : 1;
        }
        set
        {
            clearInterval = value;
        }
    }
}
