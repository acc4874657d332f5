/*
 * Converts between a Guid and a 22-character URL-friendly string. The Guid's 16 bytes encode to 24
 * Base64 characters, the last two of which are always "==" padding; those are dropped, and "/" and
 * "+" are replaced with "_" and "-". ToGuid reverses the substitutions, re-appends the padding and
 * rebuilds the Guid. Input that is empty, not 22 characters long, or fails to decode throws
 * InvalidCastException.
 */
using System;

namespace Obnevio.AuditAnalytics.Utility
{
    public static class ShortGuidHelper
    {
        public static string New()
        {
            String encoded = Convert.ToBase64String(Guid.NewGuid().ToByteArray());

            return encoded.Substring(0, 22).Replace("/", "_").Replace("+", "-");
        }

        public static string ToShortGuid(Guid guid)
        {
            string encoded = Convert.ToBase64String(guid.ToByteArray());
            return encoded.Substring(0, 22).Replace("/", "_").Replace("+", "-");
        }

        public static Guid ToGuid(string shortGuid)
        {
            if (String.IsNullOrEmpty(shortGuid) || shortGuid.Length != 22)
            {
                throw new InvalidCastException("Failed to convert short Guid to Guid. Input is: " + shortGuid);
            }

            try
            {
                var bytes = Convert.FromBase64String(shortGuid.Replace("-", "+").Replace("_", "/") + "==");
                return new Guid(bytes);
            }
            catch
            {
                throw new InvalidCastException("Failed to convert short Guid to Guid. Input is: " + shortGuid);
            }
        }
    }
}
