// Stand-in for the user directory (domain users and groups): answers from a JSON file on this machine.
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.TrusteeService;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace UserDirectory
{
    /// <summary>
    /// Reads the directory file on every call, so edits show at once. The file is a JSON array of
    /// { "Sid", "Name", "DisplayName", "Domain", "IsUser" }; its path is the constructor argument,
    /// else the AUDIT_USER_DIRECTORY environment variable, else users.json in the program folder.
    /// A missing file is an empty directory.
    /// </summary>
    public sealed class FileUserDirectory : ITrusteeService, ITrusteeAutoComplete
    {
        private sealed class Entry : TrusteeInfo
        {
            public string Name { get; set; }
        }

        private string FilePath { get; }

        public FileUserDirectory(string filePath = null)
        {
            FilePath = filePath ?? Environment.GetEnvironmentVariable("AUDIT_USER_DIRECTORY") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.json");
        }

        private Entry[] Read()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Entry[]>(File.ReadAllText(FilePath)) ?? new Entry[0] : new Entry[0];
        }

        private static bool Is(string value, string other) => string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        private static bool StartsWith(string value, string prefix) => value != null && value.StartsWith(prefix ?? string.Empty, StringComparison.OrdinalIgnoreCase);

        private static TrusteeInfo ToTrustee(Entry e) => new TrusteeInfo { Sid = e.Sid, DisplayName = e.DisplayName ?? e.Name, Domain = e.Domain, IsUser = e.IsUser };

        public Task<TrusteeInfo> GetUser(string customerId, string userId, CancellationToken cancellationToken = default)
        {
            var user = Read().FirstOrDefault(e => e.IsUser && (Is(e.Sid, userId) || Is(e.Name, userId) || Is(e.Domain + "\\" + e.Name, userId)));
            return Task.FromResult(user == null ? null : ToTrustee(user));
        }

        public Task<IEnumerable<TrusteeAutoCompleteSuggestion>> AutoComplete(string customerId, TrusteeAutoCompleteInput input, CancellationToken cancellationToken = default)
        {
            var suggestions = Read()
                .Where(e => StartsWith(e.Name, input.Name) || StartsWith(e.DisplayName, input.Name))
                .Select(e => new TrusteeAutoCompleteSuggestion
                {
                    Name = input.IsLfsSchema || string.IsNullOrEmpty(e.Domain) ? e.Name : e.Domain + "\\" + e.Name,
                    DisplayName = e.DisplayName ?? e.Name,
                })
                .ToArray();
            return Task.FromResult<IEnumerable<TrusteeAutoCompleteSuggestion>>(suggestions);
        }

        /// <summary>
        /// Users and/or groups of the domain (all domains when empty) whose name or display name contains the text.
        /// </summary>
        public Task<TrusteeInfo[]> SearchByString(string domain, bool searchUsers, bool searchGroups, string searchString)
        {
            var found = Read()
                .Where(e => (e.IsUser ? searchUsers : searchGroups) && (string.IsNullOrEmpty(domain) || Is(e.Domain, domain)))
                .Where(e => string.IsNullOrEmpty(searchString)
                    || (e.Name ?? string.Empty).IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0
                    || (e.DisplayName ?? string.Empty).IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(ToTrustee)
                .ToArray();
            return Task.FromResult(found);
        }

        public Task<string[]> GetScopeList()
        {
            return Task.FromResult(Read().Select(e => e.Domain).Where(d => !string.IsNullOrEmpty(d)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray());
        }
    }
}
