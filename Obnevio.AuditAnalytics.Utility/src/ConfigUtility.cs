using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obnevio.AuditAnalytics.Utility;

internal static class ConfigUtility
{
    private static readonly Regex slashRegex = new Regex(Regex.Escape("\\"));
    private static readonly Regex escapedSlashRegex = new Regex(Regex.Escape("\\:"));

    /// <summary>
    /// Convert configuration namespace to segments (dimension 0). Convert escaped configuration namespace to segments (dimension 0).
    /// </summary>
    /// <param name="configNs">The ToString result of configuration namespace.</param>
    /// <returns>Configuration namespace segments.</returns>
    public static string[] SplitNamespace(string configNs)
    {
        // Backslash is only valid as the escape in "\:"; "appSettings:a\:b" splits into
        // "appSettings" and "a:b".
        var escaped = configNs.Contains('\\');

        if (escaped)
        {
            // Validate configNs: every '\' must be followed by ':'.
            var regexSlashMatches = slashRegex.Matches(configNs);
            var regexEscapedSlashMatches = escapedSlashRegex.Matches(configNs);

            // Every '\' must start a "\:" pair, so the counts of the two patterns must be equal.
            if (regexSlashMatches.Count != regexEscapedSlashMatches.Count)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidConfigurationNamespace, configNs));
            }

            // Turn each escaped ':' into '\' so it is kept by the split, 'ns1\:ns2' to 'ns1\ns2'.
            configNs = configNs.Replace("\\:", "\\");
        }

        // Split the ns after replacement.
        return configNs
            .Split(':')
            .Select((section) => escaped ? section.Replace('\\', ':') : section)
            .ToArray();
    }
}
