// Stand-in for the enumeration of the repositories on this machine: they are listed in a JSON file
// (RepositorySource objects), named by the OBNEVIO_REPOSITORIES variable or repositories.json
// beside the program.
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Obnevio.AuditAnalytics.AuditLogAccess
{
    public static class RepositoryEnumerator
    {
        public static RepositorySource[] GetRepositories()
        {
            var file = Environment.GetEnvironmentVariable("OBNEVIO_REPOSITORIES");
            if (string.IsNullOrEmpty(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "repositories.json");
            }
            return File.Exists(file)
                ? JsonConvert.DeserializeObject<RepositorySource[]>(File.ReadAllText(file)) ?? new RepositorySource[0]
                : new RepositorySource[0];
        }
    }
}
