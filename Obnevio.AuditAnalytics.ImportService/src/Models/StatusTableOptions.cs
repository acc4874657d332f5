/*
 * Names the import status table and its key attributes. Private fields carry the JSON names, and
 * each getter substitutes a default ("AuditImportStatus", "CustomerId", "AuditKey") when the value
 * is null or empty.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  public sealed class StatusTableOptions
  {
    [JsonProperty("TableName")]
    private string? tableName;

    [JsonIgnore]
    public string TableName
    {
      get
      {
        if (string.IsNullOrEmpty(tableName))
        {
          // The default is stored in the field, so the value is also serialized afterwards.
          tableName = "AuditImportStatus";
        }
        return tableName;
      }
      set
      {
        tableName = value;
      }
    }

    /// <summary>
    /// Defaults to an empty prefix when the JSON has none.
    /// </summary>
    public string PrimaryKeyPrefix { get; set; } = string.Empty;

    [JsonProperty("PrimaryKeyName")]
    private string? primaryKeyName;

    [JsonIgnore]
    public string PrimaryKeyName
    {
      get
      {
        if (string.IsNullOrEmpty(primaryKeyName))
        {
          primaryKeyName = "CustomerId";
        }
        return primaryKeyName;
      }
      set
      {
        primaryKeyName = value;
      }
    }

    [JsonProperty("RangeKeyName")]
    private string? rangeKeyName;

    [JsonIgnore]
    public string RangeKeyName
    {
      get
      {
        if (string.IsNullOrEmpty(rangeKeyName))
        {
          rangeKeyName = "AuditKey";
        }
        return rangeKeyName;
      }
      set
      {
        rangeKeyName = value;
      }
    }
  }
}
#nullable restore
