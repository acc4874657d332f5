/*
 * Translates report parameters into a Cql full-text query, made of a filter clause tree plus sort
 * keys. BuildQuery calls BuildClause once for the pre-conditions and once for the main conditions,
 * then joins the two results with "and". BuildClause hands each condition string and its share of
 * parameter values to GetClause, which parses the string recursively into CqlClause nodes and
 * formats the values with GetClauseValue. Clauses on the same index, and then clauses on the ids
 * of one audit-object alias, are merged with "and". BuildQuery then adds an event-type filter and
 * the sort keys.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper;

namespace Obnevio.AuditAnalytics.ReportService.Services
{
    /// <summary>
    /// Holds no mutable state beyond the injected configuration, so one instance can build many
    /// queries; the only value it reads from Options is LikeOperator.
    /// </summary>
    class QueryBuilder : IQueryBuilder
    {
        /// <summary>
        /// Matches "(NOT (field rest) OR field IS NULL)", where the back-reference \1 is the field
        /// name (numbered groups come before the named one). For example, "(NOT (user LIKE ?) OR
        /// user IS NULL)" is rewritten by GetClause to "(NOT (user LIKE ?))".
        /// </summary>
        static readonly Regex negativeExp = new(@"\(NOT \((?<exp>([\w.]+) [^\)]+)\) OR \1 IS NULL\)", RegexOptions.Compiled);
        ServiceConfig Options { get; }
        public QueryBuilder(ServiceConfig options)
        {
            Options = options;
        }
        /// <summary>
        /// Build a <see cref="Cql"/> object via profile and parameter.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public Cql BuildQuery(DataSourceProfile profile, RemotableOverallReportParams param)
        {
            CqlClause preClause = null;
            // Either list may be missing or empty; its clause then stays null and the other clause
            // is used alone.
            if (param.DefinedPreConditions?.Count > 0)
                preClause = BuildClause(profile, param, param.DefinedPreConditions, param.PreQueryStringParameters);

            CqlClause projectionClause = null;
            if (param.DefinedConditions?.Count > 0)
                projectionClause = BuildClause(profile, param, param.DefinedConditions, param.QueryStringParameters);

            CqlClause queryClause = null;
            // When both exist, the result is one "and" of the pre-condition clause and the main
            // clause.
            if (preClause != null && projectionClause != null)
            {
                queryClause = CqlClause.BuildComplexClause(new[] { preClause, projectionClause }, "and");
            }
            else if (preClause != null)
            {
                queryClause = preClause;
            }
            else if (projectionClause != null)
            {
                queryClause = projectionClause;
            }

            var cql = new Cql();
            // With no selected events, no event filter is added and an absent clause becomes an
            // empty CqlClause.
            if (param.Options?.SelectedEvents?.Count > 0)
            {
                var schema = profile.GetAuditSchema();
                // Selecting as many events as the schema displays counts as selecting all of them,
                // so the event filter is left out.
                if (param.Options.SelectedEvents.Count == schema.DisplayedEventTypeCount)
                {
                    cql.Query = queryClause ?? new CqlClause();
                }
                else
                {
                    // The selected event names are joined with "|" into one "in" term on the
                    // schema's event-type index, e.g. ["A","B"] gives Terms "A|B".
                    var eventFilter = new CqlClause
                    {
                        SimpleClause = new CqlSimpleClause()
                        {
                            Index = schema.IndexingEventTypeName,
                            Relation = new CqlRelation() { Name = "in" },
                            Terms = string.Join("|", param.Options.SelectedEvents)
                        }
                    };
                    //"succeeded == true" means "succeeded = false" or "succeeded is null"
                    //"succeeded <> true" means "succeeded = true"
                    if (queryClause != null && queryClause.ComplexClause == null
                        && queryClause.SimpleClause?.Index == "succeeded" && queryClause.SimpleClause.Relation.Name == "==" && queryClause.SimpleClause.Terms == "1")
                    {
                        // This changes the clause returned by BuildClause in place, turning
                        // "succeeded == 1" into "succeeded == 0" before it is wrapped with an
                        // exist clause on the same index.
                        queryClause.SimpleClause.Terms = "0";
                        cql.Query = CqlClause.BuildComplexClause(new[] { eventFilter, BuildNotAndNotNullClause(queryClause) }, "and");
                    }
                    //"succeeded == false" means "succeeded = false"
                    //"succeeded <> false" means "succeeded = true"
                    else if (queryClause != null && queryClause.ComplexClause == null
                        && queryClause.SimpleClause?.Index == "succeeded" && queryClause.SimpleClause.Relation.Name == "<>" && queryClause.SimpleClause.Terms == "1")
                    {
                        // This changes the clause in place as well: "succeeded <> 1" becomes
                        // "succeeded == 0", both the term and the relation.
                        queryClause.SimpleClause.Terms = "0";
                        queryClause.SimpleClause.Relation.Name = "==";
                        cql.Query = CqlClause.BuildComplexClause(new[] { eventFilter, queryClause }, "and");
                    }
                    else
                    {
                        // Any other query shape, including a compound clause, is joined unchanged
                        // with the event filter.
                        cql.Query = CqlClause.BuildComplexClause(new[] { queryClause, eventFilter }, "and");
                    }
                }
            }
            else
            {
                cql.Query = queryClause ?? new CqlClause();
            }
            List<CqlSort> cqlSortKeys = new();
            // A secondary sort key is only added when a primary one is present, so the sort key
            // array holds zero, one or two entries.
            if (!string.IsNullOrEmpty(param.PrimarySortCol))
            {
                cqlSortKeys.Add(new CqlSort
                {
                    Index = param.PrimarySortCol,
                    Modifiers = new[] { new CqlModifier { Name = param.PrimaryIsDesc ? "sort.descending" : "sort.ascending" } }
                });
                if (!string.IsNullOrEmpty(param.SecondarySortCol))
                {
                    cqlSortKeys.Add(new CqlSort
                    {
                        Index = param.SecondarySortCol,
                        Modifiers = new[] { new CqlModifier { Name = param.SecondaryIsDesc ? "sort.descending" : "sort.ascending" } }
                    });
                }
            }
            // An empty array, not null, is assigned when no primary sort column is given.
            cql.SortKeys = cqlSortKeys.ToArray();
            return cql;
        }

        /// <summary>
        /// Formats one parameter value for a Cql term according to the index type reported by
        /// fieldsHelper. Values that match no case fall back to their ToString text, which is null
        /// for a null value.
        /// </summary>
        static string GetClauseValue(FtsFieldsHelper fieldsHelper, string index, object value)
        {
            // The null-conditional call is needed, because ToString is called before the type
            // switch and would throw on a null value.
            string str = value?.ToString();
            // The custom formats use ":" as the time separator, which depends on culture; a fixed
            // en-US format info keeps the output the same on any host.
            var formatInfo = CultureInfo.GetCultureInfo("en-US").DateTimeFormat;
            switch (fieldsHelper.GetIndexType(index))
            {
                case UnionIndexType.ItemId:
                    // A byte array becomes uppercase hex with a "0x" prefix: {0x0A, 0xFF} gives
                    // "0x0AFF", because BitConverter writes "0A-FF" and the dashes are removed.
                    if (value is byte[] bs1)
                    {
                        return "0x" + BitConverter.ToString(bs1).Replace("-", string.Empty);
                    }
                    break;
                case UnionIndexType.Date:
                    // In this format the trailing "Z" is a literal. A DateTime value is written as
                    // it stands, while a parsed string is first converted to universal time.
                    if (value is DateTime vt1)
                    {
                        return vt1.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", formatInfo);
                    }
                    if (DateTime.TryParse(str, out DateTime dt))
                    {
                        var utc = dt.ToUniversalTime();
                        return utc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", formatInfo);
                    }
                    break;
                case UnionIndexType.DateTime:
                    // A DateTimeOffset keeps its own offset through "zzz", e.g. "+02:00"; a parsed
                    // string is converted to universal time first, so its offset prints as
                    // "+00:00".
                    if (value is DateTimeOffset vt2)
                    {
                        return vt2.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", formatInfo);
                    }
                    if (value is DateTime dt1)
                    {
                        return dt1.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", formatInfo);
                    }
                    if (DateTimeOffset.TryParse(str, out DateTimeOffset dt2))
                    {
                        var utc = dt2.ToUniversalTime();
                        return utc.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", formatInfo);
                    }
                    break;
                case UnionIndexType.Blob:
                    if (value is byte[] bs2)
                    {
                        return "0x" + BitConverter.ToString(bs2).Replace("-", string.Empty);
                    }
                    break;
            }
            // A value that cannot be parsed for its date type also falls through to here and is
            // passed on as its raw text.
            return str;
        }

        //This function implements the IN operator by grouping errornum filters into an aggregated errornum filter or a boolean filter
        static IEnumerable<CqlClause> GetErrorCodeFilterOfOperatorIN(params string[] values)
        {
            // A null or empty list yields no clauses, which makes the seedless Aggregate in
            // GetClause throw InvalidOperationException.
            if (values == null || values.Length == 0)
            {
                yield break;
            }
            // A set, so repeated codes are only listed once in the "in" term.
            HashSet<int> errorNums = new();
            foreach (string item in values)
            {
                // Boolean items are turned into clauses right away and yielded in input order;
                // items that parse as neither bool nor int are skipped.
                if (bool.TryParse(item, out var b))
                {
                    var s = new CqlClause
                    {
                        SimpleClause = new CqlSimpleClause
                        {
                            Index = "errorCode",
                            Relation = new CqlRelation() { Name = "<>" },
                            Terms = "0"
                        }
                    };
                    // For true, the "errorCode <> 0" clause is placed under a "not" node with an
                    // empty left side; for false, it is yielded as it is.
                    if (b)
                    {
                        yield return new CqlClause
                        {
                            ComplexClause = new CqlComplexClause
                            {
                                Left = new CqlClause(),
                                Right = s,
                                Operator = new CqlBoolean() { Name = "not" }
                            }
                        };
                    }
                    else
                    {
                        yield return s;
                    }
                }
                else if (int.TryParse(item, out var e))
                {
                    errorNums.Add(e);
                }
            }
            // The numeric codes produce one clause, which comes after every boolean clause.
            if (errorNums.Count > 0)
            {
                // A lone 0 needs its own shape, because the general branch drops zeros and would
                // leave an empty term.
                if (errorNums.Count == 1 && errorNums.First() == 0)
                {
                    yield return new CqlClause
                    {
                        ComplexClause = new CqlComplexClause
                        {
                            Left = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "errorCode",
                                    Relation = new CqlRelation() { Name = "in" },
                                    Terms = "0"
                                }

                            },
                            Right = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "errorCode",
                                    Relation = new CqlRelation() { Name = "in" },
                                    Terms = "0"
                                }
                            },
                            Operator = new CqlBoolean() { Name = "not" }
                        }
                    };
                }
                else
                {
                    // Zero is left out of the term: values "5","0","7" give errorCode in "5|7".
                    yield return new CqlClause
                    {
                        SimpleClause = new CqlSimpleClause
                        {
                            Index = "errorCode",
                            Relation = new CqlRelation() { Name = "in" },
                            Terms = string.Join("|", errorNums.Where(it => it != 0))
                        }
                    };
                }
            }
        }
        /// <summary>
        /// Parses one condition string whose "?" placeholders line up with values in order, and
        /// returns a clause tree. The checks run in a fixed order: NOT IN, IN, AND-only, OR-only,
        /// single value, then a split at the first OR or AND. It throws WarnQueryNotSupported when
        /// no form fits, and returns null for a single-value expression that lacks three tokens.
        /// </summary>
        internal CqlClause GetClause(FtsFieldsHelper fieldsHelper, string expression, params object[] values)
        {
            var exp = expression;
            bool isNegative = false;
            // Drops the "OR field IS NULL" alternative so the negation can be handled by the
            // single-value path below.
            exp = negativeExp.Replace(expression, m => "(NOT (" + m.Groups["exp"].Value +"))");
            // This must come before the IN test, because " NOT IN " also contains " IN ". The
            // index is always taken as the expression's first token.
            if (exp.Contains(" NOT IN "))
            {
                string index = exp.Split(new[] { ' ' }, 2).First();
                var clauseValues = values.Select(item => GetClauseValue(fieldsHelper, index, item));
                // For example, "errorCode NOT IN (?,?)" with 5 and 7 gives not-in "5|7|0". A list
                // that already holds "0" is left unchanged.
                if (index == "errorCode" && !clauseValues.Any(it => it == "0"))
                {
                    //The success condition is errorCode = 0 or succeeded = true
                    //if the filter doesn't include the success condition, add it.
                    clauseValues = clauseValues.Append("0").ToArray();
                }
                return new CqlClause
                {
                    SimpleClause = new CqlSimpleClause
                    {
                        Index = index,
                        Relation = new CqlRelation() { Name = "not-in" },
                        Terms = string.Join("|", clauseValues ?? Array.Empty<string>())
                    }
                };
            }
            // The IN test looks at the whole expression, so any expression containing " IN " is
            // handled here before the AND and OR splits.
            if (exp.Contains(" IN "))
            {
                string index = exp.Split(new[] { ' ' }, 2).First();
                if (index == "errorCode")
                {
                    // Each clause from the error-code helper is folded into a left-nested "or"
                    // chain, e.g. (c1 or c2) or c3.
                    return GetErrorCodeFilterOfOperatorIN(values?.Select(v => v?.ToString())?.ToArray()).Aggregate((acc, cur) => acc == null ? cur : new CqlClause { ComplexClause = new CqlComplexClause { Left = acc, Right = cur, Operator = new CqlBoolean() { Name = "or" } } });
                }
                return new CqlClause
                {
                    SimpleClause = new CqlSimpleClause
                    {
                        Index = index,
                        Relation = new CqlRelation() { Name = "in" },
                        Terms = string.Join("|", values.Select(item => GetClauseValue(fieldsHelper, index, item)))
                    }
                };
            }
            // Each part split off at " AND " gets exactly one value, so "a = ? AND b > ?" with [1,
            // 2] becomes and(a == 1, b > 2). A count mismatch throws.
            if (values.Length >= 2 && exp.Contains(" AND ") && !exp.Contains(" OR "))
            {
                var exps = exp.Split(new string[] { " AND " }, StringSplitOptions.RemoveEmptyEntries);
                if (exps.Length != values.Length)
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(WarnQueryNotSupported, expression), LogHelper.BuildAttributes("expression", expression));
                var clauses = new List<CqlClause>();
                for (int i = 0; i < exps.Length; i++)
                    clauses.Add(GetClause(fieldsHelper, exps[i], values[i]));
                return CqlClause.BuildComplexClause(clauses, "and");
            }
            // This mirrors the AND-only case with "or". Expressions that mix AND and OR go on to
            // the split further down.
            if (values.Length >= 2 && exp.Contains(" OR ") && !exp.Contains(" AND "))
            {
                var exps = exp.Split(new string[] { " OR " }, StringSplitOptions.RemoveEmptyEntries);
                var clauses = new List<CqlClause>();
                if (exps.Length != values.Length)
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(WarnQueryNotSupported, expression), LogHelper.BuildAttributes("expression", expression));
                for (int i = 0; i < exps.Length; i++)
                    clauses.Add(GetClause(fieldsHelper, exps[i], values[i]));
                return CqlClause.BuildComplexClause(clauses, "or");
            }
            // An optional outer pair of brackets, then an optional "NOT " prefix and another pair
            // of brackets, are peeled off. "(NOT (user LIKE ?))" ends up as "user LIKE ?" with
            // isNegative set.
            if (values.Length == 1)
            {
                if (exp.StartsWith("(") && exp.EndsWith(")"))
                    exp = exp.Substring(1, exp.Length - 2).Trim();
                if (exp.StartsWith("NOT ", StringComparison.OrdinalIgnoreCase))
                {
                    isNegative = true;
                    exp = exp.Substring(4);
                    if (exp.StartsWith("(") && exp.EndsWith(")"))
                        exp = exp.Substring(1, exp.Length - 2).Trim();
                }
                // Splits into at most three tokens: index, operator, and the rest. The third token
                // is only needed to exist; the value always comes from values.
                var headerStr = exp.Split(new[] { ' ' }, 3);
                var val = values.First();
                // A null here produces no search index in BuildClause, so that condition is left
                // out of the query.
                if (headerStr.Length != 3)
                {
                    return null;
                }
                var clause = new CqlSimpleClause
                {
                    Index = headerStr.First(),
                    Terms = GetClauseValue(fieldsHelper, headerStr.First(), val)
                };
                // The operator is matched without regard to case, but the default branch below
                // keeps the token's original text.
                switch (headerStr[1].ToUpperInvariant())
                {
                    case "=":
                    case "==":
                        // A negated equality becomes "<>" with the document-based modifier rather
                        // than a not-node.
                        if(isNegative)
                        {
                            clause.Relation = new CqlRelation()
                            {
                                Name = "<>",
                                Modifiers = new[] { new CqlModifier { Name = "document-based" } }
                            };
                        }
                        else
                        {
                            clause.Relation = new CqlRelation() { Name = "==" };
                        }
                        break;
                    case "LIKE":
                        if (isNegative)
                        {
                            // With LikeOperator "=", the stripped expression is parsed again
                            // without NOT. That call takes the positive LIKE path with relation
                            // "=", and its result is then wrapped with an exist clause.
                            switch (Options.LikeOperator)
                            {
                                case "=":
                                    return BuildNotAndNotNullClause(GetClause(fieldsHelper, exp, val));
                                case "==":
                                    clause.Relation = new CqlRelation()
                                    {
                                        Name = "<>",
                                        Modifiers = new[] { new CqlModifier { Name = "document-based" } }
                                    };
                                    break;
                                default:
                                    clause.Relation = new CqlRelation()
                                    {
                                        Name = "not-like",
                                        Modifiers = new[] { new CqlModifier { Name = "document-based" } }
                                    };
                                    break;
                            }
                        }
                        else
                        {
                            // When LikeOperator is unset, "like" is used. An "aa-phrase-" prefix
                            // quotes the term and is removed from the relation name: with
                            // "aa-phrase-=" and value abc, the relation is "=" and the term is
                            // "\"abc\"".
                            clause.Relation = new CqlRelation() { Name = Options.LikeOperator?? "like" };
                            if (Options.LikeOperator != null && Options.LikeOperator.StartsWith("aa-phrase-"))
                            {
                                clause.Terms = "\"" + clause.Terms + "\"";
                                clause.Relation.Name = clause.Relation.Name.Substring("aa-phrase-".Length);
                            }
                        }
                        break;
                    case "CONTAINS":
                        if (isNegative)
                        {
                            // The recursive call sees the expression without NOT, so it returns a
                            // positive "=" clause, which is then wrapped with an exist clause.
                            return BuildNotAndNotNullClause(GetClause(fieldsHelper, exp, val));
                        }
                        else
                        {
                            clause.Relation = new CqlRelation() { Name = "=" };
                        }
                        break;
                    case "BEGINWITH":
                        // Negation is expressed by a "not-" prefix on the relation name, e.g.
                        // "not-begin-with".
                        clause.Relation = new CqlRelation() { Name = (isNegative ? "not-" : string.Empty) + "begin-with" };
                        break;
                    case "ENDWITH":
                        clause.Relation = new CqlRelation() { Name = (isNegative ? "not-" : string.Empty) + "end-with" };
                        break;
                    case "BIT-ALL":
                        clause.Relation = new CqlRelation()
                        {
                            Name = "=",
                            Modifiers = new[] { new CqlModifier { Name = "all" } }
                        };
                        break;
                    case "BIT-ANY":
                        clause.Relation = new CqlRelation()
                        {
                            Name = "=",
                            Modifiers = new[] { new CqlModifier { Name = "any" } }
                        };
                        break;
                    case "BIT-NONE":
                        // The value moves into a mask modifier and the term becomes "0": a value
                        // of 6 gives relation "=" with modifiers all and mask=6, and Terms "0".
                        clause.Relation = new CqlRelation()
                        {
                            Name = "=",
                            Modifiers = new[] { new CqlModifier { Name = "all" }, new CqlModifier { Name = "mask", Comparitor = CqlComparitorEnum.None, Value = clause.Terms } }
                        };
                        clause.Terms = "0";
                        break;
                    default:
                        // Any other operator, such as ">", is passed through as the relation name.
                        clause.Relation = new CqlRelation() { Name = headerStr[1] };
                        break;
                }

                // For example, "errorCode = ?" with 5 gives (errorCode == 5) and (errorCode <> 0).
                if (clause.Index == "errorCode")
                {
                    //errorCode == xxx => (errorCode == xxx) and (errorCode <> 0)
                    return new CqlClause
                    {
                        ComplexClause = new CqlComplexClause
                        {
                            Left = new CqlClause { SimpleClause = clause },
                            Right = new CqlClause
                            {
                                SimpleClause = new CqlSimpleClause
                                {
                                    Index = "errorCode",
                                    Relation = new CqlRelation() { Name = "<>" },
                                    Terms = "0"
                                }
                            },
                            Operator = new CqlBoolean() { Name = "and" }
                        }
                    };
                }
                else
                {
                    return new CqlClause { SimpleClause = clause };
                }
            }
            // Only bracket-free expressions are split here, and the split is made at the first OR
            // before any AND, so AND binds more tightly. "a = ? AND b = ? OR c = ?" with [1,2,3]
            // gives a left side "a = ? AND b = ?" with [1,2] and a right side "c = ?" with [3].
            if (!exp.Contains("("))
            {
                if (exp.Contains(" OR "))
                {
                    var exps = exp.Split(new string[] { " OR " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (exps.Length == 2)
                    {
                        // The number of "?" in the left part decides how many values go left; the
                        // rest go right.
                        int count = exps.First().Count(item => item == '?');
                        return new CqlClause
                        {
                            ComplexClause = new CqlComplexClause
                            {
                                Operator = new CqlBoolean() { Name = "or" },
                                Left = GetClause(fieldsHelper, exps.First(), values.Take(count).ToArray()),
                                Right = GetClause(fieldsHelper, exps.Last(), values.Skip(count).ToArray())
                            }
                        };
                    }
                }
                else if (exp.Contains(" AND "))
                {
                    var exps = exp.Split(new string[] { " AND " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (exps.Length == 2)
                    {
                        int count = exps.First().Count(item => item == '?');
                        return new CqlClause
                        {
                            ComplexClause = new CqlComplexClause
                            {
                                Operator = new CqlBoolean() { Name = "and" },
                                Left = GetClause(fieldsHelper, exps.First(), values.Take(count).ToArray()),
                                Right = GetClause(fieldsHelper, exps.Last(), values.Skip(count).ToArray())
                            }
                        };
                    }
                }
            }
            // Bracketed expressions that mix operators, and every other unmatched form, end here.
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(WarnQueryNotSupported, expression), LogHelper.BuildAttributes("expression", expression));
        }
        /// <summary>
        /// Returns the index of the leftmost simple clause, searching depth-first. An empty left
        /// node yields null, so the search moves right: not(empty, errorCode &lt;&gt; 0) gives
        /// "errorCode".
        /// </summary>
        static string GetSearchIndex(CqlClause clause)
        {
            if (clause == null)
                return null;
            if (clause.SimpleClause != null)
                return clause.SimpleClause.Index;
            if (clause.ComplexClause != null)
                return GetSearchIndex(clause.ComplexClause.Left) ?? GetSearchIndex(clause.ComplexClause.Right);
            return null;
        }
        /// <summary>
        /// Builds one "and" clause from a list of conditions. The parameter values are drawn in
        /// order from a single enumerator shared by all conditions, and the resulting clauses are
        /// grouped by index and by audit-object alias.
        /// </summary>
        CqlClause BuildClause(DataSourceProfile profile, RemotableOverallReportParams param, List<string> definedConditions, Dictionary<string, object> queryStringParameters)
        {
            var conditionCount = definedConditions.Count;
            // This only checks that there are at least as many parameters as conditions, not as
            // many as placeholders; a shortfall in placeholders just leaves later conditions with
            // fewer values.
            if (conditionCount > queryStringParameters.Count)
            {
                throw LogHelper.LogWhenThrow(
                    AuditResourceHelper.CreateException(ErrorExceptionInvalidQuery),
                    param.GetLogAttributes().Append("expression", string.Join(",", definedConditions)));
            }
            Dictionary<string, CqlClause> projectionDictionary = new();
            // Values are taken in the dictionary's enumeration order, so conditions ["a = ?", "b
            // IN (?,?)"] with values 1, 2, 3 receive [1] and [2, 3].
            var queryStringEnumerator = queryStringParameters.Values.GetEnumerator();
            FtsFieldsHelper helper = new(profile.SearchCatalog);
            for (int i = 0; i < conditionCount; i++)
            {
                var definedCondition = definedConditions[i];
                List<object> vals = new();
                int count = definedCondition.ToArray().Count(c => c == '?');
                // Once the enumerator runs out, further placeholders get no value and vals stays
                // shorter than the count.
                while (count-- > 0)
                {
                    if (queryStringEnumerator.MoveNext())
                    {
                        vals.Add(queryStringEnumerator.Current);
                    }
                }
                var clause = GetClause(helper, definedCondition, vals.ToArray());
                var searchIndex = GetSearchIndex(clause);
                // Clauses with no index, including a null from GetClause, are dropped. A repeated
                // index is merged with "and" into the entry already stored.
                if (!string.IsNullOrEmpty(searchIndex))
                {
                    if (projectionDictionary.ContainsKey(searchIndex))
                    {
                        projectionDictionary[searchIndex] = CqlClause.Combine(projectionDictionary[searchIndex], clause, "and");
                    }
                    else
                    {
                        projectionDictionary[searchIndex] = clause;
                    }
                }
            }
            // For each alias, the entries of its object ids that are present are combined with
            // "and" under the alias key and removed one by one. This only happens when at least
            // two of the ids are present; a single id keeps its own key.
            var aliasMapping = profile.GetAuditObjects();
            foreach (var alias in aliasMapping.Keys)
            {
                var aliasGrp = aliasMapping[alias].Select(it => it.Id).ToArray();
                List<string> metaExps = new();
                foreach (string ag in aliasGrp)
                {
                    if (projectionDictionary.ContainsKey(ag))
                        metaExps.Add(ag);
                }
                if (metaExps.Count > 1)
                {
                    var clauses = projectionDictionary[metaExps.First()];
                    projectionDictionary.Remove(metaExps.First());
                    for (int i = 1; i < metaExps.Count; i++)
                    {
                        clauses = new CqlClause
                        {
                            ComplexClause = new CqlComplexClause
                            {
                                Operator = BuildCqlBoolean(param, "and"),
                                Left = clauses,
                                Right = projectionDictionary[metaExps[i]]
                            }
                        };
                        projectionDictionary.Remove(metaExps[i]);
                    }
                    projectionDictionary[alias] = clauses;
                }
            }
            // Null entries are filtered out before the remaining clauses are joined with "and".
            return CqlClause.BuildComplexClause(projectionDictionary.Values.Where(item => item != null), "and");
        }
        /// <summary>
        /// Build a <see cref="CqlBoolean"/> with the given operator.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="boolOpt"></param>
        /// <returns></returns>
        static CqlBoolean BuildCqlBoolean(RemotableOverallReportParams param, string boolOpt = "and")
        {
            return new CqlBoolean() { Name = boolOpt };
        }
        /// <summary>
        /// Build a clause that replace a negative clause.
        /// </summary>
        /// <param name="clause"></param>
        /// <returns></returns>
        static CqlClause BuildNotAndNotNullClause(CqlClause clause)
        {
            //For FTS Option "Assume SearchNull on all searches = No", A search of "User_txt is not "X"" matches those user fields that are not "X", but not the NULL ones.
            //For FTS Option "Assume SearchNull on all searches = Yes", A search of "User_txt is not "X"" matches any user that is not "X", including the NULL ones.
            var nullClause = new CqlClause() { SimpleClause = new CqlSimpleClause() { Index = clause.SimpleClause.Index, Relation = new CqlRelation() { Name = "exist" } } };
            // The clause must have SimpleClause set, because its index names the exist clause. The
            // exist clause comes first and the given clause second, joined by "not".
            return CqlClause.BuildComplexClause(new[] { nullClause, clause }, "not");
        }
    }
}
