/*
 * Data shapes for reporting, most with explicit lowercase JSON names for Newtonsoft.Json: an empty
 * chart placeholder, an event type group built from a tag, a search catalog connection built from
 * a data source profile, and trustee details. The catalog type carries its own equality comparer
 * for use in sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Newtonsoft.Json;

namespace WebAuditReport.Models
{
    public class ReportingChart
    {
        public ReportingChart() { }
    }

    public class EventTypeGroup
    {
        public EventTypeGroup() { }

        public EventTypeGroup(AuditEventTypeTag eventGroup)
        {
            Id = eventGroup.TagName;
            Name = eventGroup.DisplayName;
            Types = eventGroup.EventNames;
        }

        [JsonProperty("id")]
        public string Id;

        [JsonProperty("name")]
        public string Name;

        [JsonProperty("types")]
        public string[] Types;
    }

    public sealed class ReportingCatalogConfig
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("ftsHost")]
        public string FtsHost { get; set; }

        [JsonProperty("ftsPort")]
        public int FtsPort { get; set; }

        [JsonProperty("useSSL")]
        public bool UseSSL { get; set; }

        [JsonProperty("apiVersion")]
        public int ApiVersion { get; set; }

        public static readonly IEqualityComparer<ReportingCatalogConfig> DefaultComparer = new DefaultEqualityComparer();

        public ReportingCatalogConfig() { }

        public ReportingCatalogConfig(DataSourceProfile repoInfo)
        {
            // Each connection detail is read through a cast to FtsDetails, which throws
            // InvalidCastException when the profile's catalog is another type.
            Id = repoInfo.SearchCatalog.Catalog;
            FtsHost = ((FtsDetails)repoInfo.SearchCatalog).Host;
            FtsPort = ((FtsDetails)repoInfo.SearchCatalog).Port;
            UseSSL = ((FtsDetails)repoInfo.SearchCatalog).UseSsl;
            ApiVersion = ((FtsDetails)repoInfo.SearchCatalog).ApiVersion;

            // In the cloud, the catalog id is prefixed to the host with a dot: id cat1 with host
            // search gives cat1.search. A host that already starts with the id, by plain prefix
            // test, is left unchanged.
            if (Configuration.IsCloud && !FtsHost.StartsWith(Id))
            {
                FtsHost = Id + "." + FtsHost;
            }
        }

        /// <summary>
        /// Two configs match on Id and FtsHost only; port, SSL and API version are ignored.
        /// </summary>
        private sealed class DefaultEqualityComparer : IEqualityComparer<ReportingCatalogConfig>
        {
            public bool Equals(ReportingCatalogConfig x, ReportingCatalogConfig y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                // Null on only one side is unequal; two nulls were already caught by the reference
                // check.
                if (x == null || y == null)
                {
                    return false;
                }

                return x.Id.Equals(y.Id) && x.FtsHost.Equals(y.FtsHost);
            }

            public int GetHashCode(ReportingCatalogConfig obj)
            {
                if (obj == null)
                {
                    return 0;
                }

                // Adds the two string hashes, the same fields Equals compares, so equal configs
                // hash alike.
                return obj.Id.GetHashCode() + obj.FtsHost.GetHashCode();
            }
        }
    }


    public sealed class ReportingTrusteeInfo
    {
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("trusteeType")]
        public int TrusteeType { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }
    }
}
