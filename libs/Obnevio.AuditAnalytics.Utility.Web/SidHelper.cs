using System;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    /// <summary>
    /// Security identifiers in their three written forms: "S-1-5-...", hex of the binary form, and
    /// base64 of the binary form.
    /// </summary>
    public static class SidHelper
    {
        private static readonly Regex Hex = new Regex("^([0-9a-fA-F]{2})+$", RegexOptions.Compiled);

        public static SecurityIdentifier GetFromBytes(byte[] binary) => new SecurityIdentifier(binary, 0);

        /// <summary>The binary form of "S-1-5-..." in base64; throws when the text is no SID.</summary>
        public static string ToBase64(string sid)
        {
            var identifier = new SecurityIdentifier(sid);
            var binary = new byte[identifier.BinaryLength];
            identifier.GetBinaryForm(binary, 0);
            return Convert.ToBase64String(binary);
        }

        /// <summary>The value itself when it is a "S-1-..." SID, else null.</summary>
        public static string GetSidFromString(string value) =>
            value.StartsWith("S-1-", StringComparison.OrdinalIgnoreCase) ? Try(() => new SecurityIdentifier(value).Value) : null;

        /// <summary>The SID of a hex-written binary form, else null.</summary>
        public static string GetSidFromBinary(string value) =>
            Hex.IsMatch(value) ? Try(() => GetFromBytes(Enumerable.Range(0, value.Length / 2).Select(i => Convert.ToByte(value.Substring(i * 2, 2), 16)).ToArray()).Value) : null;

        /// <summary>The SID of a base64-written binary form, else null.</summary>
        public static string GetSidFromBase64(string value) => Try(() => GetFromBytes(Convert.FromBase64String(value)).Value);

        private static string Try(Func<string> parse)
        {
            try
            {
                return parse();
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                return null;
            }
        }
    }

    public static class TitleHelper
    {
        /// <summary>An id as a title: "eventTime" gives "Event Time", "user.userName" gives "User User Name".</summary>
        public static string ToTitle(this string id) =>
            string.Join(" ", Regex.Split(id, @"(?<=[a-z0-9])(?=[A-Z])|[._\s]+").Where(w => w.Length > 0).Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1)));
    }
}
