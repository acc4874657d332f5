/*
 * Describes a service endpoint that can be reached in process through ServiceInstance, over WCF
 * through WcfEndpointAddress, or both, and serializes with both DataContract and Json.NET. The
 * service contract type is loaded from an assembly in the application base directory on first
 * read. DefaultComparer treats two endpoints as equal by id, address, configuration name and
 * instance.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace Obnevio.AuditAnalytics.Utility
{
    [DataContract(Namespace = "http://vendor.example/namespaces/audit-analytics/v1")]
    [JsonObject(MemberSerialization.OptIn)]
    public sealed class ManagedEndpoint
    {
        [DataMember]
        [JsonProperty]
        public Guid ServiceId { get; set; }
        [DataMember]
        [JsonProperty]
        public string ServiceName { get; set; }
        [DataMember]
        [JsonProperty]
        public string AssemblyName { get; set; }

        Lazy<Type> LazyServiceContractType { get; set; }
        public Type ServiceContractType => LazyServiceContractType.Value;
        [DataMember]
        [JsonProperty]
        public string WcfEndpointAddress { get; set; }
        [DataMember]
        [JsonProperty]
        public string EndpointConfigurationName { get; set; } = "search";
        public object ServiceInstance { get; set; }
        public ManagedEndpoint()
        {
            // The lambda reads AssemblyName and ServiceName when first evaluated, so values set
            // after construction or by deserialization are the ones used; Assembly.GetType returns
            // null if the name is not found.
            this.LazyServiceContractType = new Lazy<Type>(() => Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.AssemblyName)).GetType(this.ServiceName));
        }
        /// <summary>
        /// DataContractSerializer creates objects without running the constructor, so the lazy
        /// loader is rebuilt here before members are filled in.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.LazyServiceContractType = new Lazy<Type>(() => Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.AssemblyName)).GetType(this.ServiceName));
        }
        public ManagedServiceType GetServiceType()
        {
            // An instance alone gives InProcess, an address alone Wcf, both Mixed, and neither
            // None; an empty address counts as none.
            var serviceType = ManagedServiceType.None;
            if (this.ServiceInstance != null)
            {
                serviceType = ManagedServiceType.InProcess;
            }
            if (!string.IsNullOrEmpty(this.WcfEndpointAddress))
            {
                if (serviceType == ManagedServiceType.InProcess)
                {
                    serviceType = ManagedServiceType.Mixed;
                }
                else
                {
                    serviceType = ManagedServiceType.Wcf;
                }
            }
            return serviceType;
        }
        public string GetEffectiveEndpointAddress(string subEndpointAddr)
        {
            return this.WcfEndpointAddress.TrimEnd('/') + "/" + subEndpointAddr.TrimStart('/');
        }

        private class DefaultEqualityComparer : IEqualityComparer<ManagedEndpoint>
        {
            public bool Equals(ManagedEndpoint x, ManagedEndpoint y)
            {
                if (x == y)
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }

                // ServiceName and AssemblyName play no part; strings compare case-insensitively
                // and ServiceInstance by reference.
                return x.ServiceId == y.ServiceId
                    && string.Equals(x.WcfEndpointAddress, y.WcfEndpointAddress, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(x.EndpointConfigurationName, y.EndpointConfigurationName, StringComparison.OrdinalIgnoreCase)
                    && x.ServiceInstance == y.ServiceInstance;
            }

            public int GetHashCode(ManagedEndpoint obj)
            {
                if (obj == null)
                {
                    return 0;
                }

                // Hashes the same four fields with case-insensitive string hashing, so endpoints
                // that compare equal hash alike.
                return obj.ServiceId.GetHashCode()
                    ^ obj.WcfEndpointAddress.SafeGetHashCode(StringComparer.OrdinalIgnoreCase)
                    ^ obj.EndpointConfigurationName.SafeGetHashCode(StringComparer.OrdinalIgnoreCase)
                    ^ obj.ServiceInstance.SafeGetHashCode();
            }
        }
        public static IEqualityComparer<ManagedEndpoint> DefaultComparer { get; } = new DefaultEqualityComparer();
    }
}
