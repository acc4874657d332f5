/*
 * Three lists of column id and name pairs, for all, default and visible columns, serialized as
 * camelCase JSON.
 */
using Newtonsoft.Json;
using System;

namespace WebAuditReport
{
    [Serializable]
    public sealed class ColumnSelection
    {
        [JsonProperty("allColumns")]
        public FieldInfo[] AllColumns { get; set; }

        [JsonProperty("defaultColumns")]
        public FieldInfo[] DefaultColumns { get; set; }

        [JsonProperty("visibleColumns")]
        public FieldInfo[] VisibleColumns { get; set; }
    }
}
