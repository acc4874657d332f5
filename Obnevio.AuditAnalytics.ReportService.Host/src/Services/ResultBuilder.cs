/*
 * Turns report parameters into FTS result options and turns an FTS high-level result into rows of
 * column values. BuildResultOption picks the properties to return and the page window.
 * ConvertResult walks the returned documents: BuildRowResult groups each document's properties by
 * name, and BuildCellValue turns raw text into a cell value, flattening nested JSON arrays for
 * array fields.
 */
using Obnevio.AuditAnalytics.AuditUtils.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportService.Services
{
    internal class ResultBuilder : IResultBuilder
    {
        public GetSearchResultOptions BuildResultOption(RemotableOverallReportParams param, AuditSchema schema, int pageNum = 0, int? pageSize = null)
        {
            // Converts the 1-based page number to 0-based and clamps 0 and negative numbers to the
            // first page. For example, page 3 with size 50 gives StartPos 100 and MaxCount 50.
            if (--pageNum < 0)
            {
                pageNum = 0;
            }

            // A selected column can map to several template properties; Distinct makes sure each
            // property is requested only once.
            var allReturnedPropertyNames = param.Options.SelectedColumns
                .SelectMany(k => k.GetTemplateProperty())
                .Distinct();

            var resultOptions = new GetSearchResultOptions
            {
                DetailedOptions = new GetSearchResultDetailedOptions
                {
                    ResultPayloadOptions = allReturnedPropertyNames.Select((item) =>
                    {
                        // Names are sent with the schema's record suffix appended, and
                        // BuildRowResult strips it again from the returned names.
                        return new ResultPayloadOption
                        {
                            FriendlyName = schema.AppendRecordSuffic(item),
                        };
                    }).ToArray(),
                },
                IsDetailed = true,
                IsHighlevel = true,
                StartPos = pageNum * pageSize,
                MaxCount = pageSize,
            };

            // When a page size is given, StartPos and MaxCount are set again to the same values
            // the initializer computed.
            if (pageSize.HasValue)
            {
                resultOptions.StartPos = pageNum * pageSize.Value;
                resultOptions.MaxCount = pageSize;
            }

            return resultOptions;
        }

        public Models.SearchResult ConvertResult(RemotableOverallReportParams param, HighlevelSearchResult result, DataSourceProfile lfInfo, AuditSchema schema)
        {
            var queryId = param.GetLogAttributes().Append("catalog_id", lfInfo.SearchCatalog.Catalog);
            // Step counter for the log labels, which gives "3.1" and "3.2".
            var refId = 0;
            LogHelper.Log(I18n.Properties.ResourceWrapper.DebugSearchSteps, queryId, $"3.{++refId}", "build data table header.");
            // The server's document count is cast to int for Total.
            var fullResult = new Models.SearchResult
            {
                Total = (int)result.TotalDocumentNum,
            };

            // With no hits or no document list, Items is an empty array rather than null, and
            // Total is still set.
            if (result.TotalDocumentNum == 0 || result.DocumentsOrDefault == null)
            {
                fullResult.Items = new Dictionary<string, object>[0];
                return fullResult;
            }

            var ftsFieldsHelper = new FtsFieldsHelper(lfInfo.SearchCatalog);
            // Prepared once per result and shared by every row, so BuildCellValue can tell which
            // fields are arrays.
            ftsFieldsHelper.InitArray(schema);

            var cols = param.Options.SelectedColumns;
            LogHelper.Log(I18n.Properties.ResourceWrapper.DebugSearchSteps, queryId, $"3.{++refId}", "fill row data.");
            // Documents without contents are skipped, so Items can hold fewer rows than the page
            // size.
            fullResult.Items = result.DocumentsOrDefault.Where(d => d.ContentsOrDefault != null).Select(doc => BuildRowResult(ftsFieldsHelper, cols, doc, schema)).ToArray();

            return fullResult;
        }

        private static Dictionary<string, object> BuildRowResult(FtsFieldsHelper ftsFieldsHelper, IEnumerable<string> cols, HighlevelSearchResultOfDocument doc, AuditSchema schema)
        {
            var row = new Dictionary<string, object>();
            // When a property name repeats within a document, only the first entry's text is used.
            var propGroup = doc.ContentsOrDefault.GroupBy(item => item.FriendlyName);
            foreach (var prop in propGroup)
            {
                var originalPropName = prop.Key;
                var anyData = prop.First();
                var value = BuildCellValue(ftsFieldsHelper, anyData.TextContent, originalPropName);

                // The record suffix added in BuildResultOption is removed so the name matches the
                // selected columns.
                var removeRecordProp = schema.RemoveRecordSuffix(originalPropName);
                SearchHelper.AppendSearchResultValueToRow(ref row, cols, removeRecordProp, value);
            }

            return row;
        }

        private static object BuildCellValue(FtsFieldsHelper ftsFieldsHelper, string content, string propName)
        {
            // Array fields whose text starts with "[" are flattened: for example [["a",""],"b"]
            // becomes ["a","b"], with nested levels merged and empty strings dropped.
            if (ftsFieldsHelper.IsArray(propName) && content.StartsWith("["))
            {
                try
                {
                    var rawResult = JArray.Parse(content);
                    var properties = Flatten(rawResult).Select((prop) => prop.Value<string>()).Where(v => !string.IsNullOrEmpty(v));

                    return JsonConvert.SerializeObject(properties.ToArray());
                }
                catch (JsonReaderException)
                {
                    // Text that starts with "[" but does not parse is returned unchanged.
                    return content;
                }
            }

            var value = ftsFieldsHelper.GetPropertyValue(propName, content);
            // For a property whose name ends with "record", an empty JSON object is shown as an
            // empty cell.
            if (propName.EndsWith("record") && "{}".Equals(value))
            {
                return string.Empty;
            }

            return value;
        }

        /// <summary>
        /// Flatten the array.
        /// </summary>
        /// <param name="source">The source array.</param>
        /// <returns>The flatten array.</returns>
        private static IEnumerable<JToken> Flatten(JArray? source) =>
            source == null ? JEnumerable<JToken>.Empty : source.SelectMany(token => token is JArray array ? Flatten(array) : new[] { token });
    }
}
