/*
 * JSON description of one report column, serialized with camelCase names: id, name, type, a string
 * map for the cell template, and three string lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebAuditReport
{
    [Serializable]
    public class ColumnDesc
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("cellTemplate")]
        public IDictionary<string, string> CellTemplate { get; set; }

        [JsonProperty("associated")]
        public string[] Associated { get; set; }

        [JsonProperty("properties")]
        public string[] Properties { get; set; }

        [JsonProperty("searchProperties")]
        public string[] SearchProperties { get; set; }
    }
}
