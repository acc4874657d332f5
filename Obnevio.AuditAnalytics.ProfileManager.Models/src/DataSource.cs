using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using Obnevio.AuditAnalytics.I18n.Properties;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Abstract base class representing a source of audit data.
    /// </summary>
    public abstract class ADataSource
    {
        /// <summary>
        /// The type identifier of the data source (e.g. "Repo", "General").
        /// </summary>
        public abstract string Type { get; }

        /// <summary>
        /// The full, unique identifier for the data source.
        /// </summary>
        [JsonIgnore]
        public abstract string FullId { get; }

        /// <summary>
        /// The human-readable name of the data source.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets the unique identifier used for logging and maps, defaults to <see cref="Name"/>.
        /// </summary>
        [JsonIgnore]
        public virtual string Id => Name;

        /// <summary>
        /// Gets or sets the Customer ID derived from the data source.
        /// </summary>
        /// <remarks>
        /// The CustomerId may sometimes be null or empty!
        /// </remarks>
        public string CustomerId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADataSource"/> class.
        /// </summary>
        protected ADataSource() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADataSource"/> class with a Customer ID.
        /// </summary>
        protected ADataSource(string customerId)
        {
            // May be null or empty. General sources derive their Name from this value.
            CustomerId = customerId;
        }

        /// <summary>
        /// Builds a <see cref="ADataSource"/> instance from a full data source identifier string.
        /// </summary>
        /// <param name="dataSourceFullId">The full identifier string.</param>
        /// <param name="cloudMode">Whether cloud mode is enabled.</param>
        public static ADataSource BuildDataSource(string dataSourceFullId, bool cloudMode)
        {
            // Returns null for a null or empty id instead of throwing.
            if (string.IsNullOrEmpty(dataSourceFullId)) { return null; }
            // Ids the HardCoded helper recognizes as general become GeneralSource. Every other id
            // is treated as a repository.
            if (HardCoded.TryGetCustomerId(dataSourceFullId, out string customerId))
            {
                return new GeneralSource(customerId);
            }
            else
            {
                return RepositorySource.BuildRepoSource(dataSourceFullId, cloudMode);
            }
        }

        /// <summary>
        /// Builds a <see cref="ADataSource"/> instance from a customer ID and data source id.
        /// </summary>
        public static ADataSource BuildDataSource(string customerId, string dataSourceId, bool cloudMode)
        {       
            // An empty dataSourceId skips the general check and goes to the repository builder. A
            // general id whose customer id does not match yields null.
            if(!string.IsNullOrEmpty(dataSourceId) && HardCoded.TryGetCustomerId(dataSourceId, out var cid))
            {
                // if it is general, the customerId should match.
                return cid != customerId ? null : new GeneralSource(customerId);
            }
            else
            {
                return RepositorySource.BuildRepoSource(customerId, dataSourceId, cloudMode);
            }
        }

        /// <summary>
        /// Checks if this data source represents a general audit log (Not Repository).
        /// </summary>
        public bool IsGeneral()
        {
            // A repository can still count as general when HardCoded recognizes its Name.
            return this is GeneralSource || HardCoded.IsGeneralRepo(Name);
        }

        /// <summary>
        /// Builds the log attributes for this data source.
        /// </summary>
        public virtual IDictionary<string, object> GetLogAttributes()
        {
            // Tags log entries with both the customer and Id. Id defaults to Name.
            return LogHelper.BuildAttributes("customer_id", CustomerId).Append("data_source", Id);
        }
    }

    /// <summary>
    /// The general data source (not tied to a specific repository).
    /// </summary>
    public sealed class GeneralSource : ADataSource
    {
        /// <summary>
        /// Constant for type name.
        /// </summary>
        public const string TypeConstant = "General";

        /// <inheritdoc/>
        public override string Type => TypeConstant;

        /// <inheritdoc/>
        public override string FullId => Name;

        /// <inheritdoc/>
        [JsonIgnore]
        public override string Name => HardCoded.GetGeneralDataSourceName(CustomerId);

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralSource"/> class.
        /// </summary>
        public GeneralSource() { }

        /// <summary>
        /// Initializes with customer ID.
        /// </summary>
        /// <param name="customerId"></param>
        public GeneralSource(string customerId) : base(customerId) { }
    }

    /// <summary>
    /// Converts JSON objects into different strategy of <see cref="ADataSource"/> types based on the "Type" property.
    /// </summary>
    public sealed class DataSourceConverter : JsonConverter
    {
        /// <inheritdoc/>
        public override bool CanWrite => false;

        /// <inheritdoc/>
        public override bool CanConvert(Type objectType)
        {
            // Handles only the abstract base type. Concrete source types deserialize normally,
            // which keeps ToObject from recursing back into this converter.
            return typeof(ADataSource) == objectType;
        }

        /// <inheritdoc/>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = JObject.Load(reader);
            // Accepts both "type" and "Type" so that camel-cased and Pascal-cased profiles both
            // load. A missing type reaches the default case with null.
            string type = jo["type"]?.Value<string>() ?? jo["Type"]?.Value<string>();
            switch (type)
            {
                case "Repo": return jo.ToObject<RepositorySource>(serializer);
                case GeneralSource.TypeConstant: return jo.ToObject<GeneralSource>(serializer);
                // Unknown or missing types throw instead of returning null, so a profile naming an
                // unsupported source fails to load.
                default:
                    throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorDatasourceUnsupportedType, type).LogWhenThrow();
            }
        }

        /// <inheritdoc/>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { }
    }
}
