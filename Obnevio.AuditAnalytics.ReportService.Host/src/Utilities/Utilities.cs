/*
 * Helpers for calling the full-text search service and reshaping its queries. FtsClientExtension
 * wraps a pooled client in an operation scope that carries tracing headers. FtsFieldsHelper loads
 * a catalog's indexed field metadata once, with retries, and answers per-field questions about
 * index type, runtime type, array status and value conversion. FtsQueryEx rewrites an FtsQuery in
 * place through chainable steps whose order matters: AddSearchOption renames expanded indexes and
 * creates the Option that AddSortOption and ConvertExpansionUnlikeClause later read.
 */
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.AuditUtils.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Obnevio.SearchUtility;
using Obnevio.SearchUtility.Pooling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace Obnevio.AuditAnalytics.ReportService.Utilities
{
    internal static class FtsClientExtension
    {
        /// <summary>
        /// Returns a disposable scope that the caller owns. X-CustomerId and X-DataSource are
        /// always added, even when null, and X-ActionId gets a fresh GUID when no log operation id
        /// is given.
        /// </summary>
        internal static OperationContextScope GetOperationContext(
            this PoolObjectHolder<FtsClient> holder,
            string customerId = default,
            string dataSource = default,
            string logOperationId = default,
            string correlationId = default,
            string rootOperationId = default,
            string operationId = default)
        {
            var headers = new Dictionary<string, string>
            {
                ["X-CustomerId"] = customerId,
                ["X-DataSource"] = dataSource,
                ["X-ActionId"] = string.IsNullOrEmpty(logOperationId) ? Guid.NewGuid().ToString() : logOperationId,
            };
            // The optional tracing ids are sent only when non-empty, so an empty string counts the
            // same as a missing value.
            if (!string.IsNullOrEmpty(correlationId))
                headers["X-CorrelationId"] = correlationId;
            if (!string.IsNullOrEmpty(rootOperationId))
                headers["X-RootOperationId"] = rootOperationId;
            if (!string.IsNullOrEmpty(operationId))
                headers["X-OperationId"] = operationId;

            return holder.Instance.GetOperationContextScope(headers);
        }
    }

    /// <summary>
    /// Built per catalog. Call InitArray with the schema before relying on IsArray or
    /// GetDisplayType, because until then no field counts as an array.
    /// </summary>
    internal class FtsFieldsHelper
    {
        private IDictionary<string, PropType> catalogProperties;

        public FtsFieldsHelper(CatalogDetails catalog)
        {
            if (catalog == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.DebugAuditNotInitializedYet), null);
            }

            Initialize(catalog);
        }

        /// <summary>
        /// Set the list of properties in this catalog and their corresponding data types.
        /// </summary>
        private void Initialize(CatalogDetails catalog)
        {
            // The holder is disposed as soon as the metadata has been read; this instance keeps no
            // reference to the client.
            using (var holder = catalog.GetFtsClient())
            {
                // Entries without a FieldType are dropped and the rest are keyed by FriendlyName;
                // two entries sharing a name make ToDictionary throw.
                var indexMetadatas = AutoRetry(holder.Instance, ftsClient => ftsClient.ListHighlevelIndexingMetadata(catalog.Catalog));
                this.catalogProperties = indexMetadatas
                    .Where(pid => pid.FieldType is not null)
                    .ToDictionary(item => item.FriendlyName, item =>
                    {
                        return new PropType { IndexType = item.FieldType.Value, Runtime = ConvertType(item.FieldType) };
                    });
            }
        }

        /// <summary>
        /// A wrapper that automatically retries the specified operation up to <paramref name="retry"/> times.
        /// </summary>
        /// <typeparam name="T">Result type of the operation.</typeparam>
        /// <param name="client">The client used for the operation.</param>
        /// <param name="func">The function to apply.</param> 
        /// <param name="retry">Number of retries.</param>
        private T AutoRetry<T>(FtsClient client, Func<FtsClient, T> func, int retry = 3)
        {
            // With the default retry of 3, a first retryable failure decrements the counter to 2,
            // sleeps 200 ms and recurses. A second failure decrements it to 1, sleeps 100 ms and
            // recurses. A third decrements it to 0, the filter fails and the exception escapes, so
            // at most three attempts are made.
            try
            {
                return func.Invoke(client);
            }
            catch (FaultException<FtsFaultContract> e) when (FtsErrorCodes.NeedRetry.Contains(e.Detail.ErrorId) && --retry > 0)
            {
                // A fault is retried only when its ErrorId is in FtsErrorCodes.NeedRetry; any
                // other fault escapes at once without touching the counter.
                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, $"Failed to send request to LFFTS, retrying.");
                Thread.Sleep(retry * 100);
            }
            catch (EndpointNotFoundException) when (--retry > 0)
            {
                // An unreachable endpoint uses the same counter and back-off as a retryable fault.
                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, $"Failed to connect to LFFTS, retrying.");
                Thread.Sleep(retry * 100);
            }


            // The decremented counter is passed down, so failures of either kind together count
            // against the original limit.
            return retry > 0 ? AutoRetry(client, func, retry) : default; //Retry
        }

        /// <summary>
        /// Initialize if field is ArrayType or not.
        /// </summary>
        public void InitArray(AuditSchema schema)
        {
            // Keys are FriendlyName values from the index metadata, matched exactly against schema
            // property Ids; catalog fields with no matching schema property keep their current
            // IsArray value.
            foreach (var kvPair in catalogProperties)
            {
                var et = schema.EventProperties.FirstOrDefault(et => et.Id.Equals(kvPair.Key));
                if (et is not null)
                {
                    kvPair.Value.IsArray = et.IsSimpleArray || et.LikeSimpleArray();
                }
            }
        }

        /// <summary>
        /// Whether the schema property is ArrayType or not.
        /// </summary>
        /// <param name="propertyName">Schema property name.</param>
        /// <returns>Is Array or not.</returns>
        public bool IsArray(string propertyName)
        {
            // Names not in the catalog are reported as not arrays.
            return catalogProperties.TryGetValue(propertyName, out var pt) && pt.IsArray;
        }

        /// <summary>
        /// Convert indextype to .net type.
        /// </summary>
        /// <param name="uType">lFFTS UnionIndexType.</param>
        private static Type ConvertType(UnionIndexType? uType)
        {
            // Double maps to decimal and Uri to string; a missing or unlisted index type falls
            // back to string.
            return !uType.HasValue
                ? typeof(string)
                : uType switch
                {
                    UnionIndexType.Fulltext => typeof(string),
                    UnionIndexType.Int64 => typeof(long),
                    UnionIndexType.DateTime => typeof(DateTime),
                    UnionIndexType.DateTimeOffset => typeof(DateTimeOffset),
                    UnionIndexType.Single => typeof(float),
                    UnionIndexType.TimeSpan => typeof(TimeSpan),
                    UnionIndexType.Uri => typeof(string),
                    UnionIndexType.Double => typeof(decimal),
                    UnionIndexType.Guid => typeof(Guid),
                    UnionIndexType.String => typeof(string),
                    UnionIndexType.Boolean => typeof(bool),
                    _ => typeof(string),
                };
        }

        /// <summary>
        /// Array fields and unknown names display as string. For example, an Int64 field gives long
        /// unless InitArray marked it as an array, in which case it gives string.
        /// </summary>
        public Type GetDisplayType(string propertyName)
        {
            return this.catalogProperties.TryGetValue(propertyName, out var pt) && !pt.IsArray
                    ? pt.Runtime : typeof(string); ;
        }

        /// <summary>
        /// Unlike GetDisplayType, this ignores IsArray, so an array field still reports the runtime
        /// type mapped from its index type.
        /// </summary>
        public Type GetPropertyType(string propertyName)
        {
            return this.catalogProperties.TryGetValue(propertyName, out var pt) ? pt.Runtime : typeof(string);
        }

        /// <summary>
        /// Unknown names default to Fulltext, which matches the string fallback of the type
        /// getters.
        /// </summary>
        public UnionIndexType GetIndexType(string propertyName)
        {
            return this.catalogProperties.TryGetValue(propertyName, out var pt)
                   ? pt.IndexType : UnionIndexType.Fulltext;
        }

        /// <summary>
        /// The value is converted to the field's mapped runtime type. For an Int64 field the string
        /// "42" becomes the long 42, and for a Double field "1.5" becomes the decimal 1.5; unknown
        /// names convert to string.
        /// </summary>
        public object GetPropertyValue(string propertyName, object value)
        {
            var pType = GetPropertyType(propertyName);
            // Guid fields expect the value as a string, because the as-cast passes only strings to
            // Guid.Parse.
            if (pType == typeof(Guid))
                return Guid.Parse(value as string);

            if (pType == typeof(DateTimeOffset))
            {
                // Values that are not strings, or strings that do not parse, are returned
                // unchanged rather than converted.
                return value is string v && DateTimeOffset.TryParse(v, out var dto) ? dto : value;
            }

            return Convert.ChangeType(value, pType);
        }

        /// <summary>
        /// IndexType and Runtime are fixed at load time; IsArray is the only member changed later,
        /// by InitArray.
        /// </summary>
        private class PropType
        {
            public Type Runtime { get; set; }
            public UnionIndexType IndexType { get; set; }
            public bool IsArray { get; set; }
        }
    }

    internal static class FtsQueryEx
    {
        /// <summary>
        /// Replaces any existing Option. ToArray drives ExpandSearchIndex to completion, which also
        /// renames the expanded clause indexes in the query. Run this before AddSortOption and
        /// ConvertExpansionUnlikeClause, because both read the Option created here.
        /// </summary>
        internal static FtsQuery AddSearchOption(this FtsQuery query)
        {
            query.Option = new SearchOption
            {
                CqlOption = new CqlOption
                {
                    IndexExpansions = query.ExpandSearchIndex().ToArray()
                },
                IsEnableStopWord = true
            };

            return query;
        }

        internal static FtsQuery AddSortOption(this FtsQuery query)
        {
            // Without explicit sort keys, results are sorted by document id and an empty key array
            // is normalized to null; query.Option must already exist.
            if (query.CqlQuery.SortKeys == null || query.CqlQuery.SortKeys.Length == 0)
            {
                query.Option.SortBy = new()
                {
                    Type = SortingType.DocId
                };
                query.CqlQuery.SortKeys = null;
            }

            return query;
        }

        /// <summary>
        /// Only schema properties of these types have their negative relations rewritten.
        /// </summary>
        private static readonly PropertyType[] textProps = { PropertyType.String, PropertyType.Uri };
        /// <summary>
        /// Maps each relation to its opposite, so that "not" applied to the mapped relation keeps
        /// the original meaning; not-like appears only as a target.
        /// </summary>
        private static readonly Dictionary<string, string> negativeRelationToConvert = new Dictionary<string, string>()
        {
            { "=", "!="},
            { "like", "not-like" },
            { ">", "<=" },
            { "<", ">=" },
            { ">=", "<" },
            { "<=", ">" },
        };
        /// <summary>
        /// Walks the query's whole clause tree in place and returns the same instance for chaining.
        /// </summary>
        internal static FtsQuery ConvertNegativeClause(this FtsQuery query, AuditSchema schema)
        {
            ConvertNegativeClause(schema, query.CqlQuery.Query);

            return query;
        }

        /// <summary>
        /// Convert negative clause into a positive and a not clause.
        /// </summary>
        internal static void ConvertNegativeClause(AuditSchema schema, params CqlClause[] clauses)
        {
            // Each matching clause is rewritten in place by swapping its SimpleClause for a
            // ComplexClause, so parent references stay valid; the new subtree is not walked again.
            foreach (var clause in clauses)
            {
                if (clause.ComplexClause != null)
                {
                    ConvertNegativeClause(schema, clause.ComplexClause.Left, clause.ComplexClause.Right);
                }
                else if (clause.SimpleClause != null
                    && negativeRelationToConvert.Keys.Contains(clause.SimpleClause.Relation.Name)
                    && schema.EventProperties.Any(it => it.Id == clause.SimpleClause.Index && textProps.Contains(it.Type)))
                {
                    // Example: name = x on a String property becomes a "not" clause whose Left is
                    // created with no part set and whose Right is name != x; like becomes not-like
                    // in the same way. An index already renamed to expanding.name by
                    // AddSearchOption no longer matches a schema Id and is left alone.
                    var sc = clause.SimpleClause;
                    clause.SimpleClause = null;
                    clause.ComplexClause = new()
                    {
                        Left = new(),
                        Right = new()
                        {
                            SimpleClause = new()
                            {
                                Index = sc.Index,
                                Relation = new()
                                {
                                    Name = negativeRelationToConvert[sc.Relation.Name]
                                },
                                Terms = sc.Terms
                            }
                        },
                        Operator = new()
                        {
                            Name = "not"
                        }
                    };
                }
            }
        }

        /// <summary>
        /// The age becomes whole months by integer division by RetentionOptions.SecondInAMonth, so
        /// an age under one month gives a cutoff of now. The existing query becomes the right side
        /// of an "and" whose left requires eventTimeKey &gt; cutoff, with the cutoff formatted by
        /// GetIso8601String.
        /// </summary>
        internal static FtsQuery AddDataAgeClause(this FtsQuery query, int ageInSecond, string eventTimeKey)
        {
            var date = DateTime.UtcNow.AddMonths(-(ageInSecond / RetentionOptions.SecondInAMonth));
            query.CqlQuery.Query = new()
            {
                ComplexClause = new()
                {
                    Operator = new() { Name = "and" },
                    Left = new()
                    {
                        SimpleClause = new()
                        {
                            Index = eventTimeKey,
                            Relation = new()
                            {
                                Name = ">"
                            },
                            Terms = date.GetIso8601String()
                        }
                    },
                    Right = query.CqlQuery.Query
                }
            };

            return query;
        }

        /// <summary>
        /// Reads query.Option.CqlOption.IndexExpansions, so AddSearchOption must have run first.
        /// </summary>
        internal static FtsQuery ConvertExpansionUnlikeClause(this FtsQuery query)
        {
            ConvertExpansionUnlikeClause(query.Option.CqlOption.IndexExpansions, query.CqlQuery.Query);

            return query;
        }

        /// <summary>
        /// FTS does not support [not-like] so this method is to expand [not-like] to [exist] ~ like
        /// </summary>
        private static void ConvertExpansionUnlikeClause(CqlIndexExpansion[] expansions, params CqlClause[] clauses)
        {
            // Matches on the renamed expanding.* index, since ExpandSearchIndex stores that
            // renamed name as OriginalIndex. A not-like produced by ConvertNegativeClause is
            // handled only if that method ran earlier.
            foreach (var clause in clauses)
            {
                if (clause.ComplexClause != null)
                {
                    ConvertExpansionUnlikeClause(expansions, clause.ComplexClause.Left, clause.ComplexClause.Right);
                }
                else if (clause.SimpleClause != null
                    && clause.SimpleClause.Relation.Name == "not-like"
                    && expansions.Any(it => it.OriginalIndex == clause.SimpleClause.Index))
                {
                    // Example: not-like x on an expanded index becomes an "exist" clause joined by
                    // "not" to "like x" on the same index.
                    var sc = clause.SimpleClause;
                    clause.SimpleClause = null;
                    clause.ComplexClause = new()
                    {
                        Left = new()
                        {
                            SimpleClause = new()
                            {
                                Index = sc.Index,
                                Relation = new()
                                {
                                    Name = "exist"
                                }
                            }
                        },
                        Right = new()
                        {
                            SimpleClause = new()
                            {
                                Index = sc.Index,
                                Relation = new()
                                {
                                    Name = "like"
                                },
                                Terms = sc.Terms
                            }
                        },
                        Operator = new()
                        {
                            Name = "not"
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Index expansion index for join field.
        /// Index expansion index for accessed properties and AccessedProperties.
        /// </summary>
        private static IEnumerable<CqlIndexExpansion> ExpandSearchIndex(this FtsQuery query)
        {
            // Tracks renamed indexes so each yields one expansion, even when several clauses use
            // it; all of those clauses are still renamed.
            HashSet<string> cols = new HashSet<string>();
            var indexClauses = GetIndexQuery(query.CqlQuery.Query);
            foreach (var sc in indexClauses)
            {
                // Only indexes for which GetTemplateProperty returns more than one entry are
                // expanded; that result is enumerated twice, once to count and once to copy.
                var temps = SearchHelper.GetTemplateProperty(sc.Index);
                if (temps.Count() > 1)
                {
                    // The rename happens lazily during enumeration, so the query changes only as
                    // the caller iterates the result.
                    var oldName = $"expanding.{sc.Index}";
                    sc.Index = oldName;
                    if (cols.Add(sc.Index))
                        yield return new() { OriginalIndex = oldName, ReplacementIndexes = temps.ToArray() };
                }
            }
        }

        /// <summary>
        /// Yields simple clauses depth-first with the left side before the right, so the leftmost
        /// clause comes first.
        /// </summary>
        private static IEnumerable<CqlSimpleClause> GetIndexQuery(params CqlClause[] clauses)
        {
            foreach (var clause in clauses)
            {
                if (clause.ComplexClause != null)
                {
                    foreach (var sc in GetIndexQuery(clause.ComplexClause.Left, clause.ComplexClause.Right))
                    {
                        yield return sc;
                    }
                }
                else if (clause.SimpleClause != null)
                {
                    yield return clause.SimpleClause;
                }
            }
        }

    }
}
