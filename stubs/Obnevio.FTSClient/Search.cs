// Stand-in for the full-text search engine client library (Obnevio.FTSClient): reading fields of records by template, and evaluating CQL over them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obnevio.FTSClient
{
    /// <summary>The fields the templates of a catalog define: their content rules and indexed types, by friendly name.</summary>
    internal sealed class FieldSet
    {
        private readonly Dictionary<string, List<HighlevelIndexingContentRule>> rules = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, UnionIndexType> types = new(StringComparer.OrdinalIgnoreCase);

        internal FieldSet(IEnumerable<HighlevelIndexingTemplateWrapperForSet> templates)
        {
            foreach (var template in templates)
            {
                foreach (var rule in template.HighlevelIndexingTemplate?.DocumentRules?.ContentRules ?? Array.Empty<HighlevelIndexingContentRule>())
                {
                    if (rule?.FriendlyName == null) continue;
                    if (!rules.TryGetValue(rule.FriendlyName, out var list)) rules[rule.FriendlyName] = list = new List<HighlevelIndexingContentRule>();
                    list.Add(rule);
                }
                foreach (var field in (template.HighlevelIndexingMetadataFields ?? Array.Empty<HighlevelIndexingFieldMetadataUpdate>()).Select(m => m?.Field))
                {
                    if (field?.FriendlyName != null && field.FieldType.HasValue) types.TryAdd(field.FriendlyName, field.FieldType.Value);
                }
            }
        }

        internal IEnumerable<string> Names => rules.Keys;

        internal UnionIndexType? TypeOf(string name) => types.TryGetValue(name, out var type) ? type : null;

        /// <summary>
        /// The values of a field in a record, and its content as returned in results: an Index field gives its value, or a JSON
        /// array of its values when it is reached through an array; Record and IncludeDescendants fields give the JSON of the node.
        /// </summary>
        internal (List<string> Values, string Content) Read(JObject doc, string name)
        {
            var values = new List<string>();
            if (!rules.TryGetValue(name, out var list)) return (values, null);
            var numeric = Search.KindOf(TypeOf(name)) == Search.Kind.Number;
            var nodes = new List<JToken>();
            bool many = false;
            foreach (var rule in list)
            {
                var found = new List<JToken>();
                many |= Select(doc, Segments(rule.XPath), 0, found);
                foreach (var node in found)
                {
                    many |= node is JArray;
                    AddLeaves(node, values, numeric);
                }
                if (rule.FieldOperation != HighlevelIndexingFieldOperation.Index) nodes.AddRange(found);
            }
            if (nodes.Count > 0) return (values, nodes.Count == 1 ? nodes[0].ToString(Formatting.None) : new JArray(nodes).ToString(Formatting.None));
            if (many || values.Count > 1) return (values, new JArray(values).ToString(Formatting.None));
            return (values, values.FirstOrDefault());
        }

        internal static List<string> Leaves(JObject doc, string path)
        {
            var nodes = new List<JToken>();
            var values = new List<string>();
            Select(doc, Segments(path), 0, nodes);
            nodes.ForEach(n => AddLeaves(n, values, false));
            return values;
        }

        private static string[] Segments(string path) => (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries);

        /// <summary>Collects the nodes at the path, going into every element of the arrays on the way; true when it went through one.</summary>
        private static bool Select(JToken node, string[] path, int at, List<JToken> found)
        {
            if (node == null || node.Type == JTokenType.Null) return false;
            if (at == path.Length)
            {
                found.Add(node);
                return false;
            }
            if (node is JArray array)
            {
                foreach (var item in array) Select(item, path, at, found);
                return true;
            }
            return node is JObject obj && Select(obj.GetValue(path[at], StringComparison.OrdinalIgnoreCase), path, at + 1, found);
        }

        /// <summary>Scalar values under the node; booleans of numeric fields are 1 and 0, empty values are left out.</summary>
        private static void AddLeaves(JToken node, List<string> values, bool numeric)
        {
            if (node is JValue value)
            {
                var text = value.Type switch
                {
                    JTokenType.Null or JTokenType.Undefined => null,
                    JTokenType.Boolean => numeric ? ((bool)value ? "1" : "0") : ((bool)value ? "true" : "false"),
                    _ => Convert.ToString(value.Value, CultureInfo.InvariantCulture),
                };
                if (!string.IsNullOrEmpty(text)) values.Add(text);
            }
            else if (node is JContainer container)
            {
                foreach (var child in container.Children()) AddLeaves(child, values, numeric);
            }
        }
    }

    /// <summary>
    /// Evaluates a CQL tree over records. A clause without simple or complex part matches all; "not" is "left and not right".
    /// A clause matches when one of the field's values satisfies the relation. The negated relations (&lt;&gt;, !=, not-in,
    /// not-like, not-begin-with, not-end-with) match when a value fails the positive one or the field has no value, as with
    /// the engine option "Assume SearchNull on all searches = Yes"; with the "document-based" modifier they match when no
    /// value satisfies it (also when the field is missing). Comparisons follow the field's indexed type.
    /// </summary>
    internal static class Search
    {
        internal enum Kind { Any, Text, Number, Date }

        private static readonly Dictionary<string, string> Negated = new()
        {
            ["<>"] = "==", ["!="] = "=", ["not-in"] = "in", ["not-like"] = "like", ["not-begin-with"] = "begin-with", ["not-end-with"] = "end-with",
        };

        private static readonly HashSet<string> Relations = new() { "==", "exact", "=", "in", "like", "begin-with", "end-with", ">", "<", ">=", "<=", "exist" };

        private static readonly Regex LooseDate = new(@"^\s*(\d{4})-(\d{1,2})-(\d{1,2})(?:[T ](\d{1,3}):(\d{1,3})(?::(\d{1,3}(?:\.\d+)?))?)?\s*(Z|[+-]\d{2}:?\d{2})?\s*$", RegexOptions.IgnoreCase);

        /// <summary>Ids of the matching records, ordered by the sort keys and then by id.</summary>
        internal static long[] Run(FieldSet fields, List<StoredDoc> docs, FtsQuery query)
        {
            var expansions = (query?.Option?.CqlOption?.IndexExpansions ?? Array.Empty<CqlIndexExpansion>())
                .Where(e => e?.OriginalIndex != null).GroupBy(e => e.OriginalIndex).ToDictionary(g => g.Key, g => g.First().ReplacementIndexes ?? Array.Empty<string>());
            var clause = query?.CqlQuery?.Query;
            Check(clause);
            var rows = docs.Select(d => new Row(fields, expansions, d)).Where(r => Matches(clause, r)).OrderBy(r => 0);
            foreach (var key in query?.CqlQuery?.SortKeys ?? Array.Empty<CqlSort>())
            {
                var descending = key?.Modifiers?.Any(m => m?.Name == "sort.descending") == true;
                Func<Row, object> sortValue = r => r.SortValue(key?.Index);
                rows = descending ? rows.ThenByDescending(sortValue, SortComparer) : rows.ThenBy(sortValue, SortComparer);
            }
            return rows.ThenBy(r => r.Doc.Id).Select(r => r.Doc.Id).ToArray();
        }

        internal static Kind KindOf(UnionIndexType? type) => type switch
        {
            null => Kind.Any,
            UnionIndexType.Int64 or UnionIndexType.Double or UnionIndexType.Single or UnionIndexType.Boolean => Kind.Number,
            UnionIndexType.DateTime or UnionIndexType.DateTimeOffset or UnionIndexType.Date => Kind.Date,
            _ => Kind.Text,
        };

        /// <summary>ISO 8601 and culture formats, "now", and loosely written ISO dates such as "2024-01-01T00:000:00Z".</summary>
        internal static DateTimeOffset? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (string.Equals(text.Trim(), "now", StringComparison.OrdinalIgnoreCase)) return DateTimeOffset.UtcNow;
            const DateTimeStyles styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AllowWhiteSpaces;
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, styles, out var date) || DateTimeOffset.TryParse(text, CultureInfo.CurrentCulture, styles, out date)) return date;
            var m = LooseDate.Match(text);
            if (!m.Success) return null;
            try
            {
                int Part(int group) => m.Groups[group].Success ? int.Parse(m.Groups[group].Value, CultureInfo.InvariantCulture) : 0;
                var zone = m.Groups[7].Value.Replace(":", string.Empty);
                var offset = zone.Length == 5 ? new TimeSpan(int.Parse(zone.Substring(1, 2), CultureInfo.InvariantCulture), int.Parse(zone.Substring(3, 2), CultureInfo.InvariantCulture), 0) : TimeSpan.Zero;
                var seconds = m.Groups[6].Success ? double.Parse(m.Groups[6].Value, CultureInfo.InvariantCulture) : 0;
                var local = new DateTime(Part(1), Part(2), Part(3)).AddHours(Part(4)).AddMinutes(Part(5)).AddSeconds(seconds);
                return new DateTimeOffset(local, zone.StartsWith("-") ? -offset : offset);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static void Check(CqlClause clause)
        {
            if (clause?.SimpleClause != null)
            {
                var relation = (clause.SimpleClause.Relation?.Name ?? "=").ToLowerInvariant();
                if (!Relations.Contains(relation) && !Negated.ContainsKey(relation)) throw NotSupported($"relation '{relation}'");
            }
            else if (clause?.ComplexClause != null)
            {
                var op = clause.ComplexClause.Operator?.Name?.ToLowerInvariant();
                if (op != "and" && op != "or" && op != "not") throw NotSupported($"operator '{op}'");
                Check(clause.ComplexClause.Left);
                Check(clause.ComplexClause.Right);
            }
        }

        private static Exception NotSupported(string what) => FtsClient.Fault("C0008F02", $"The query uses {what}, which is not supported.");

        private static bool Matches(CqlClause clause, Row row)
        {
            if (clause?.SimpleClause != null) return Matches(clause.SimpleClause, row);
            var complex = clause?.ComplexClause;
            if (complex == null) return true;
            return complex.Operator.Name.ToLowerInvariant() switch
            {
                "and" => Matches(complex.Left, row) && Matches(complex.Right, row),
                "or" => Matches(complex.Left, row) || Matches(complex.Right, row),
                _ => Matches(complex.Left, row) && !Matches(complex.Right, row),
            };
        }

        private static bool Matches(CqlSimpleClause clause, Row row)
        {
            var relation = (clause.Relation?.Name ?? "=").ToLowerInvariant();
            var modifiers = clause.Relation?.Modifiers?.Where(m => m != null).ToArray() ?? Array.Empty<CqlModifier>();
            var values = row.Values(clause.Index);
            var kind = row.Kind(clause.Index);
            var terms = clause.Terms ?? string.Empty;
            if (relation == "exist") return values.Count > 0;
            if (!Negated.TryGetValue(relation, out var positive)) return values.Any(v => Satisfies(relation, v, terms, kind, modifiers));
            return modifiers.Any(m => m.Name == "document-based")
                ? !values.Any(v => Satisfies(positive, v, terms, kind, modifiers))
                : values.Count == 0 || values.Any(v => !Satisfies(positive, v, terms, kind, modifiers));
        }

        private static bool Satisfies(string relation, string value, string terms, Kind kind, CqlModifier[] modifiers)
        {
            switch (relation)
            {
                case "==":
                case "exact":
                    return AreEqual(value, terms, kind);
                case "in":
                    return terms.Split('|').Any(t => AreEqual(value, t, kind));
                case "=":
                    if (modifiers.Any(m => m.Name == "all" || m.Name == "any" || m.Name == "mask")) return MatchesBits(value, terms, modifiers);
                    return kind == Kind.Number || kind == Kind.Date ? AreEqual(value, terms, kind) : HasWords(value, terms);
                case "like":
                    var pattern = Unquote(terms);
                    return pattern.IndexOfAny(Wildcards) >= 0 ? IsLike(value, pattern) : value.Contains(pattern, StringComparison.OrdinalIgnoreCase);
                case "begin-with":
                    return value.StartsWith(Unquote(terms), StringComparison.OrdinalIgnoreCase);
                case "end-with":
                    return value.EndsWith(Unquote(terms), StringComparison.OrdinalIgnoreCase);
                default:
                    var order = Compare(value, terms, kind);
                    return order.HasValue && relation switch { ">" => order > 0, "<" => order < 0, ">=" => order >= 0, _ => order <= 0 };
            }
        }

        /// <summary>Numbers and dates by value (null when either side is not one), text ignoring case; untyped fields try each in turn.</summary>
        private static int? Compare(string a, string b, Kind kind)
        {
            if ((kind == Kind.Number || kind == Kind.Any) && ParseNumber(a) is decimal x && ParseNumber(b) is decimal y) return x.CompareTo(y);
            if ((kind == Kind.Date || kind == Kind.Any) && ParseDate(a) is DateTimeOffset p && ParseDate(b) is DateTimeOffset q) return p.CompareTo(q);
            return kind == Kind.Text || kind == Kind.Any ? string.Compare(a, b, StringComparison.OrdinalIgnoreCase) : null;
        }

        private static bool AreEqual(string a, string b, Kind kind) => Compare(a, b, kind) is int order ? order == 0 : string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static decimal? ParseNumber(string text)
        {
            if (bool.TryParse(text, out var flag)) return flag ? 1 : 0;
            return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : null;
        }

        /// <summary>"all": every bit of the terms is set; "any": one is; with a "mask" (its Value), the masked value equals the terms.</summary>
        private static bool MatchesBits(string value, string terms, CqlModifier[] modifiers)
        {
            if (ParseNumber(value) is not decimal v || ParseNumber(terms) is not decimal t) return false;
            long x = (long)v, y = (long)t;
            var mask = modifiers.FirstOrDefault(m => m.Name == "mask");
            if (mask != null) return long.TryParse(mask.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var bits) && (x & bits) == y;
            return modifiers.Any(m => m.Name == "all") ? (x & y) == y : (x & y) != 0;
        }

        private static readonly char[] Wildcards = { '*', '?' };

        /// <summary>Every word of the terms is a word of the value; a quoted phrase needs its words in a row. Words may use * and ?.</summary>
        private static bool HasWords(string value, string terms)
        {
            var wanted = Words(Unquote(terms));
            var words = Words(value);
            if (wanted.Length == 0) return false;
            if (Unquote(terms) == terms) return wanted.All(w => words.Any(word => IsLike(word, w)));
            return Enumerable.Range(0, Math.Max(words.Length - wanted.Length + 1, 0)).Any(i => wanted.Select((w, j) => IsLike(words[i + j], w)).All(ok => ok));
        }

        private static string[] Words(string text) => Regex.Split(text, @"[^\p{L}\p{N}_*?]+").Where(w => w.Length > 0).ToArray();

        private static bool IsLike(string value, string pattern)
            => pattern.IndexOfAny(Wildcards) < 0
                ? string.Equals(value, pattern, StringComparison.OrdinalIgnoreCase)
                : Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static string Unquote(string terms) => terms.Length > 1 && terms[0] == '"' && terms[^1] == '"' ? terms[1..^1] : terms;

        /// <summary>Missing values first, then by value; values of different kinds by kind.</summary>
        private static readonly IComparer<object> SortComparer = Comparer<object>.Create((a, b) =>
        {
            if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (a.GetType() != b.GetType()) return string.CompareOrdinal(a.GetType().Name, b.GetType().Name);
            return a is string text ? string.Compare(text, (string)b, StringComparison.OrdinalIgnoreCase) : ((IComparable)a).CompareTo(b);
        });

        /// <summary>One record being evaluated; field values are read once, an expanded index reads all its replacements.</summary>
        private sealed class Row
        {
            private readonly FieldSet fields;
            private readonly Dictionary<string, string[]> expansions;
            private readonly Dictionary<string, List<string>> read = new(StringComparer.OrdinalIgnoreCase);

            internal Row(FieldSet fields, Dictionary<string, string[]> expansions, StoredDoc doc)
            {
                this.fields = fields;
                this.expansions = expansions;
                Doc = doc;
            }

            internal StoredDoc Doc { get; }

            private string[] Names(string index) => index != null && expansions.TryGetValue(index, out var names) ? names : new[] { index ?? string.Empty };

            internal List<string> Values(string index) => Names(index).SelectMany(name =>
            {
                if (!read.TryGetValue(name, out var values)) read[name] = values = fields.Read(Doc.Doc, name).Values;
                return values;
            }).ToList();

            internal Kind Kind(string index) => KindOf(Names(index).Select(fields.TypeOf).FirstOrDefault(t => t.HasValue));

            internal object SortValue(string index)
            {
                var value = Values(index).FirstOrDefault();
                if (value == null) return null;
                var kind = Kind(index);
                if ((kind == Search.Kind.Number || kind == Search.Kind.Any) && ParseNumber(value) is decimal number) return number;
                if ((kind == Search.Kind.Date || kind == Search.Kind.Any) && ParseDate(value) is DateTimeOffset date) return date;
                return value;
            }
        }
    }
}
