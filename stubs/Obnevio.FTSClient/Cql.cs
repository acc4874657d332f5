// Stand-in for the full-text search engine client library (Obnevio.FTSClient): the CQL query tree and search options the callers build.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Obnevio.FTSClient
{
    public sealed class Cql
    {
        public CqlClause Query { get; set; }
        public CqlSort[] SortKeys { get; set; }
    }

    /// <summary>One node of the tree: a simple clause, a complex clause, or neither (matches every document).</summary>
    public sealed class CqlClause
    {
        public CqlSimpleClause SimpleClause { get; set; }
        public CqlComplexClause ComplexClause { get; set; }

        /// <summary>Joins the non-null clauses from the left with the operator; null when there are none.</summary>
        public static CqlClause BuildComplexClause(IEnumerable<CqlClause> clauses, string op)
        {
            return clauses.Where(c => c != null).Aggregate((CqlClause)null, (acc, c) => Combine(acc, c, op));
        }

        public static CqlClause Combine(CqlClause left, CqlClause right, string op)
        {
            if (left == null) return right;
            if (right == null) return left;
            return new CqlClause { ComplexClause = new CqlComplexClause { Left = left, Right = right, Operator = new CqlBoolean { Name = op } } };
        }

        /// <summary>Drops clauses that match everything where that keeps the meaning ("x and all" is x, "x or all" is all).</summary>
        public CqlClause Optimize()
        {
            if (ComplexClause == null) return this;
            var left = ComplexClause.Left?.Optimize();
            var right = ComplexClause.Right?.Optimize();
            switch (ComplexClause.Operator?.Name?.ToLowerInvariant())
            {
                case "and":
                    if (left == null || left.MatchesAll) return right ?? new CqlClause();
                    if (right == null || right.MatchesAll) return left;
                    break;
                case "or":
                    if (left == null || left.MatchesAll || right == null || right.MatchesAll) return new CqlClause();
                    break;
            }
            return new CqlClause { ComplexClause = new CqlComplexClause { Left = left, Right = right, Operator = ComplexClause.Operator } };
        }

        [JsonIgnore]
        internal bool MatchesAll => SimpleClause == null && ComplexClause == null;
    }

    public sealed class CqlSimpleClause
    {
        public string Index { get; set; }
        public CqlRelation Relation { get; set; }
        public string Terms { get; set; }
    }

    public sealed class CqlComplexClause
    {
        public CqlBoolean Operator { get; set; }
        public CqlClause Left { get; set; }
        public CqlClause Right { get; set; }
    }

    public sealed class CqlRelation
    {
        public string Name { get; set; }
        public CqlModifier[] Modifiers { get; set; }
    }

    public sealed class CqlBoolean
    {
        public string Name { get; set; }
    }

    public sealed class CqlModifier
    {
        public string Name { get; set; }
        public CqlComparitorEnum Comparitor { get; set; }
        public string Value { get; set; }
    }

    public enum CqlComparitorEnum
    {
        None,
    }

    public sealed class CqlSort
    {
        public string Index { get; set; }
        public CqlModifier[] Modifiers { get; set; }
    }

    public sealed class FtsQuery : ICloneable
    {
        public Cql CqlQuery { get; set; }
        public SearchOption Option { get; set; }

        /// <summary>A deep copy, so the copy's tree can be rewritten without touching this one.</summary>
        public object Clone() => JsonConvert.DeserializeObject<FtsQuery>(JsonConvert.SerializeObject(this));
    }

    public sealed class SearchOption
    {
        public CqlOption CqlOption { get; set; }
        public bool IsEnableStopWord { get; set; }
        public SortingOption SortBy { get; set; }
    }

    public sealed class CqlOption
    {
        public CqlIndexExpansion[] IndexExpansions { get; set; }
    }

    /// <summary>A clause on OriginalIndex matches when it matches on any of ReplacementIndexes.</summary>
    public sealed class CqlIndexExpansion
    {
        public string OriginalIndex { get; set; }
        public string[] ReplacementIndexes { get; set; }
    }

    public sealed class SortingOption
    {
        public SortingType Type { get; set; }
    }

    /// <summary>Without sort keys, both order the hits by document id.</summary>
    public enum SortingType
    {
        Document,
        DocId,
    }
}
