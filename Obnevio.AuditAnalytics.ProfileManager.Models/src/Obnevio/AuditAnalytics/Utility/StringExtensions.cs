/*
 * Turns names into file-safe text and into short ids, cutting long names to a prefix plus a
 * hash-based suffix so they fit a maximum length.
 */
using System;
using System.IO;
using System.Linq;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.Utility;
public static class StringExtensions
{
    private const int SuffixLength = 4;

    public static string? ToFileName(this string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return source;
        }

        return string.Join("_", source.Split(Path.GetInvalidFileNameChars()));
    }

    public static string? GetIdFromName(this string name, int maxLength = 20)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name;
        }

        var processedName= name.ToFileName()!;
        if (processedName.Length <= maxLength)
        {
            return processedName;
        }

        // With the default maxLength of 20, the id is 15 characters, a tilde and 4 hash
        // characters, for exactly 20. Any '+' or '/' in the suffix becomes '-' or '_'.
        return processedName.Substring(0, maxLength - SuffixLength - 1) + "~" + processedName.ToSha256().Substring(0, SuffixLength).Replace('+', '-').Replace('/', '_');
    }

}
