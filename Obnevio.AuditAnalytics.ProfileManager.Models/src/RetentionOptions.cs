/*
 * Holds data retention settings in seconds: Limitation, DeletionDelay, and a derived index limit
 * one 30-day month longer. Two static comparers are provided. EqualityComparer matches on both
 * stored values. SortComparer orders by Limitation only, treating the legacy value -1, any value
 * at or above MaxLimitation, and null as unlimited.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public sealed class RetentionOptions
    {
        public const int DefaultLimitation = 31104000; //360 days
        public const int DefaultDeletionDelay = 345600; // 4 days
        public const int MaxLimitation = 1555200000; //50 years;
        public const int MaxLimitationForIndex = 1557792000; //50 years + 1 probation
        public const int SecondInAMonth = 2592000; // 30days * 24hours * 3600seconds;

        /// <summary>
        /// Derived rather than stored: the default Limitation of 31104000 reads as 33696000, and
        /// setting 33696000 stores 31104000 back. MaxLimitationForIndex equals MaxLimitation plus
        /// one month.
        /// </summary>
        [JsonIgnore]
        public int LimitationForIndex { get => Limitation + SecondInAMonth; set => Limitation = value - SecondInAMonth; }

        public int Limitation { get; set; } = DefaultLimitation;

        public int DeletionDelay { get; set; } = DefaultDeletionDelay;

        private class DefaultComparer : IEqualityComparer<RetentionOptions>
        {
            public bool Equals(RetentionOptions x, RetentionOptions y)
            {

                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x is null || y is null)
                {
                    return false;
                }

                // Compares the raw values, so -1 and MaxLimitation count as different here even
                // though SortComparer ranks them equal.
                return x.Limitation == y.Limitation
                       && x.DeletionDelay == y.DeletionDelay;
            }

            public int GetHashCode(RetentionOptions obj)
            {
                if (obj is null)
                {
                    return 0;
                }

                return obj.Limitation.GetHashCode() * 17
                    + obj.DeletionDelay.GetHashCode() * 17;

            }
        }

        private class DefaultSorter : IComparer<RetentionOptions>
        {
            public int Compare(RetentionOptions x, RetentionOptions y)
            {
                if (ReferenceEquals(x, y)) { return 0; }

                // This shortcut runs before normalization, and it also makes two null inputs
                // equal.
                if (x?.Limitation == y?.Limitation)
                {
                    return 0;
                }

                // -1 == unlimited in old data model
                int xLimitation = x is null || x.Limitation == -1 || x.Limitation >= MaxLimitation ? MaxLimitation : x.Limitation;
                int yLimitation = y is null || y.Limitation == -1 || y.Limitation >= MaxLimitation ? MaxLimitation : y.Limitation;
                // Both values are capped at MaxLimitation first, so the difference fits in an int.
                // For example, -1 against 31104000 gives 1555200000 - 31104000, a positive result,
                // so unlimited sorts last.
                return xLimitation - yLimitation;
            }
        }

        public static readonly IEqualityComparer<RetentionOptions> EqualityComparer = new DefaultComparer();
        public static readonly IComparer<RetentionOptions> SortComparer = new DefaultSorter();
    }
}
