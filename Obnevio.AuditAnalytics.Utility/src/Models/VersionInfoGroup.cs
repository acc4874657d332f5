/*
 * Collects VersionInfo entries in a dictionary keyed by name and version, storing what SafeClone
 * returns for each one. Add and AddRange insert, GetVersionInfos returns a name-ordered array
 * snapshot, and Clone builds a new group with its own dictionary. Each of these locks on the
 * dictionary itself, so concurrent callers see consistent contents. The nested comparer compares
 * two groups through their ordered snapshots.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.Utility.Models
{
    /// <summary>
    /// A collection of version infos which represents the version for each specific module/assembly/package of a service.
    /// </summary>
    [DataContract(Namespace = "http://schemas.example/namespaces/audit-analytics/v1")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", MessageId = "Microsoft.Troubleshooting.TraceLog.CSharp.XFeaturePublicAPIContract", Justification = "As designed.")]
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", MessageId = "Microsoft.Troubleshooting.TraceLog.CSharp.XFeaturePublicAPIContract", Justification = "As designed.")]
    public class VersionInfoGroup : ICloneable
    {
        /// <summary>
        /// Default Full comparer.
        /// Make sure <see cref="VersionInfoGroup"/> has override implementation even we do not prefer to use it as dictionary key.
        /// </summary>
        private class FullEqualityComparer : IEqualityComparer<VersionInfoGroup>
        {
            /// <summary>
            /// Groups are equal when their name-ordered snapshot arrays match element by element
            /// under SafeSequenceEqual.
            /// </summary>
            public bool Equals(VersionInfoGroup x, VersionInfoGroup y)
            {
                if (object.ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }
                return x.GetVersionInfos().SafeSequenceEqual(y.GetVersionInfos());
            }

            /// <summary>
            /// A null group hashes to 0; other groups defer to the SafeGetHashCode helper.
            /// </summary>
            public int GetHashCode(VersionInfoGroup obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                return obj.SafeGetHashCode();
            }
        }

        /// <summary>
        /// A public instance field, so each group carries its own comparer object.
        /// </summary>
        public IEqualityComparer<VersionInfoGroup> DefaulrComparer = new FullEqualityComparer();

        [DataMember]
        private Dictionary<string, VersionInfo> VersionInfos = new Dictionary<string, VersionInfo>();

        public VersionInfoGroup AddRange(IEnumerable<VersionInfo> infos)
        {
            // Null or empty input leaves the group unchanged; returning this lets calls be
            // chained.
            if (infos == null || infos.Count() == 0)
            {
                return this;
            }
            foreach (var info in infos)
            {
                Add(info);
            }
            return this;
        }

        /// <summary>
        /// Example: Name "Core" and Version "2.1" give the key "Core 2.1", so one name can hold
        /// several versions. The dictionary uses its default case-sensitive comparer, unlike
        /// VersionInfo.DefaultComparer.
        /// </summary>
        private string GetKey(VersionInfo info)
        {
            return info.Name + " " + info.Version;
        }

        public VersionInfoGroup Add(VersionInfo info)
        {
            // A null info is ignored and the group is returned as is.
            if (info == null)
            {
                return this;
            }

            lock (VersionInfos)
            {
                // When the key already exists the first entry is kept and the new one is dropped
                // without error.
                if (!VersionInfos.ContainsKey(GetKey(info)))
                {
                    VersionInfos.Add(GetKey(info), info.SafeClone());
                }
                return this;
            }
        }

        public VersionInfo[] GetVersionInfos()
        {
            lock (VersionInfos)
            {
                // ToArray runs inside the lock, so callers get a snapshot they can enumerate
                // without holding it.
                return VersionInfos.Values.OrderBy(version => version.Name).ToArray();
            }
        }

        public object Clone()
        {
            // The dictionary is copied under the lock that Add uses.
            lock (VersionInfos)
            {
                // The clone gets a new dictionary, and therefore its own lock object, with each
                // value passed through SafeClone.
                return new VersionInfoGroup()
                {
                    VersionInfos = this.VersionInfos.ToDictionary(versionInfo => versionInfo.Key, versionInfo => versionInfo.Value.SafeClone())
                };
            }
        }

        /// <summary>
        /// Reads Count without taking the lock that Add uses.
        /// </summary>
        public bool IsEmpty => VersionInfos == null || VersionInfos.Count == 0;
    }
}
