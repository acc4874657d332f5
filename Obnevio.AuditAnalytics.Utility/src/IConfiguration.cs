using Newtonsoft.Json.Linq;
using System;

namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// One configuration file of the config store, addressed by namespace paths. Internal, so it
    /// never clashes with Microsoft.Extensions.Configuration.IConfiguration.
    /// </summary>
    internal interface IConfiguration : IDisposable
    {
        string FilePath { get; }

        bool ReadOnly { get; }

        void Init();

        void SetConfig(string configNs, JToken value);

        void DeleteConfig(string configNs);

        bool TryGet(string configNs, out JToken valueToken);
    }
}
