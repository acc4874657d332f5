/*
 * Column id and display name pair for JSON; the DataField constructor reads the localized name in
 * the current culture when it is built.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace WebAuditReport
{
    [Serializable]
    public sealed class FieldInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("fieldId")]
        public string FieldId { get; set; }

        public FieldInfo() { }

        public FieldInfo(DataField dataField)
        {
            FieldId = dataField.FieldID;
            Name = dataField.GetLocalizedName(CultureInfo.CurrentCulture);
        }
    }
}
