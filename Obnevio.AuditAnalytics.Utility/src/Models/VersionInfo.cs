/*
 * Serializable name and version pair with a shared case-insensitive equality comparer and a
 * shallow clone. The comparer treats two infos as the same entry when both strings match ignoring
 * case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    [DataContract(Namespace = "http://schemas.example/namespaces/audit-analytics/v1")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", MessageId = "Microsoft.Troubleshooting.TraceLog.CSharp.XFeaturePublicAPIContract", Justification = "As designed.")]
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", MessageId = "Microsoft.Troubleshooting.TraceLog.CSharp.XFeaturePublicAPIContract", Justification = "As designed.")]
    public class VersionInfo : ICloneable
    {
        /// <summary>
        /// Two infos are equal when Name and Version both match under ordinal ignore-case; the same
        /// reference, including two nulls, is equal, while exactly one null is not.
        /// </summary>
        private class FullEqualityComparer : IEqualityComparer<VersionInfo>
        {
            public bool Equals(VersionInfo x, VersionInfo y)
            {
                if (object.ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }
                return string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(x.Version, y.Version, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// A null object hashes to 0; otherwise the name and version hashes are combined with
            /// XOR, so equal objects give equal hashes.
            /// </summary>
            public int GetHashCode(VersionInfo obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                // The hash ignores case like Equals, so names differing only in case hash the
                // same.
                return obj.Name.SafeGetHashCode(StringComparer.OrdinalIgnoreCase) ^ obj.Version.SafeGetHashCode(StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Static and shared by all callers, which works because the comparer holds no state.
        /// </summary>
        public static readonly IEqualityComparer<VersionInfo> DefaultComparer = new FullEqualityComparer();

        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public string Name { get; set; }

        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public string Version { get; set; }

        /// <summary>
        /// MemberwiseClone copies the two string references, which gives an independent copy
        /// because strings are immutable.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone() as VersionInfo;
        }
    }
}
