/*
 * Standalone string helpers for escaping text into JavaScript string literals and into LIKE
 * patterns with bracket or Oracle-style escapes, for decoding length-prefixed field data, for
 * reading loose yes/no flags and for cleaning file names. The methods share no state except a
 * lazily built regex of the characters that Path reports as invalid in file names.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace WebAuditReport
{
	public static class StringUtil
	{
		/// <summary>
		/// A default escape character that callers can pass to OracleEscape.
		/// </summary>
		public static char EscapeCharacter
		{
			get { return '`'; }
		}

		/// <summary>
		/// Swaps each '/' with '\' and each '\' with '/' in one pass, so "a/b\c" becomes "a\b/c".
		/// </summary>
		public static string SwapSlashes(string s)
		{
			var b = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '/')
					b.Append('\\');
				else if (c == '\\')
					b.Append('/');
				else
					b.Append(c);
			}

			return b.ToString();
		}
		public static string JsEscape(string s)
		{
			if (string.IsNullOrEmpty(s))
				return "";

			var r = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\') r.Append("\\\\");
				else if (c == '\n') r.Append("\\n");
				else if (c == '\r') r.Append("\\r");
				else if (c == '\'') r.Append("\\\'");
				else if (c == '\"') r.Append("\\\"");
				else if ((int)c > 128 || c == '/') r.Append(@"\u" + ((int)c).ToString("x4")); // Encode Unicode Characters
				else r.Append(c);
			}
			return r.ToString();
		}

		public static string SQLEscape(string s)
		{
			if (string.IsNullOrEmpty(s))
				return "";

			var r = new StringBuilder();
			foreach (char c in s)
			{
				// Wrapping each wildcard character in brackets makes it match literally, so "a_b%"
				// becomes "a[_]b[%]".
				if (c == '[') r.Append("[[]");
				else if (c == '_') r.Append("[_]");
				else if (c == '%') r.Append("[%]");
				else r.Append(c);
			}
			return r.ToString();
		}

		public static string SQLUnEscape(string s)
		{
			if (string.IsNullOrEmpty(s))
				return "";

			// Reverses SQLEscape by replacing each bracketed form with its character.
			return s.Replace("[[]", "[").Replace("[_]", "_").Replace("[%]", "%");
		}

		public static string OracleEscape(string s, char escapeChar)
		{
			if (string.IsNullOrEmpty(s))
				return "";

			var r = new StringBuilder();
			foreach (var c in s)
			{
				// Each wildcard is prefixed with escapeChar, so with '`' the text "50%" becomes
				// "50`%". The query needs a matching ESCAPE clause.
				if (c == '%' || c == '_')
				{
					r.Append(escapeChar.ToString() + c.ToString());
				}
				else
					r.Append(c);
			}
			return r.ToString();
		}

		public static string ExtractSerializedFieldData(string data)
		{
            bool hasLengthSpecifier;
            return ExtractSerializedFieldData(data, out hasLengthSpecifier);
		}

        /// <summary>
        /// Decodes "len:text" segments separated by one character: "3:abc;2:de" yields "abc;de"
        /// with hasLengthSpecifier true. If any segment lacks a numeric prefix, the original data
        /// is returned with false, even after earlier segments decoded. Null or empty data gives ""
        /// with true. A declared length longer than the remaining text makes Substring throw.
        /// </summary>
        public static string ExtractSerializedFieldData(string data, out bool hasLengthSpecifier)
        {
            string remainderOfString = string.Copy((null == data) ? "" : data);
            string extractedString = "";
            int indexOfColon = 0;

            while (remainderOfString.Length > 0)
            {
                indexOfColon = remainderOfString.IndexOf(':');
                // A colon at index 0 or no colon at all means there is no length prefix.
                if (indexOfColon > 0) // we have a length specifier
                {
                    int length;
                    if (Int32.TryParse(remainderOfString.Substring(0, indexOfColon), out length))
                    {
                        length = Convert.ToInt32(remainderOfString.Substring(0, indexOfColon));
                        remainderOfString = remainderOfString.Substring(indexOfColon + 1);

                        extractedString += remainderOfString.Substring(0, length);

                        // When the segment ends the string there is nothing more to split.
                        if (remainderOfString.Length <= length)
                            break;

                        extractedString += ";";

                        // Skips the segment and the one separator character after it, whatever
                        // that character is.
                        remainderOfString = remainderOfString.Substring(length + 1);
                    }
                    else
                    {
                        hasLengthSpecifier = false;
                        return data;
                    }
                }
                else // no length specifier
                {
                    hasLengthSpecifier = false;
                    return data;
                }
            }
            hasLengthSpecifier = true;
            return extractedString;
        }

		/// <summary>
		/// Only the first character counts, case-insensitively: "Yes", "true" and "10" give true,
		/// "No" and "0" give false, and anything else gives defVal.
		/// </summary>
		public static bool GetBooleanValue(string value, bool defVal)
		{
			if (string.IsNullOrEmpty(value)) return defVal;
			string boolValue = value.Substring(0, 1);
			boolValue = boolValue.ToLower();
			if (boolValue == "y" || boolValue == "t" || boolValue == "1")
				return true;
			if (boolValue == "n" || boolValue == "f" || boolValue == "0")
				return false;
			return defVal;
		}

		public static string RemoveIllegalFileNameChar(string input)
		{
			// Each invalid file-name character becomes "_".
			return IllegalFileNameCharsExp.Value.Replace(input, "_");
		}

        public static bool IsInvalidFileName(string fileName)
        {
            return fileName.IndexOfAny(Path.GetInvalidFileNameChars()) > -1;
        }

        /// <summary>
        /// An alternation of the escaped invalid characters, built and compiled only on first use.
        /// </summary>
        static readonly Lazy<System.Text.RegularExpressions.Regex> IllegalFileNameCharsExp = new Lazy<System.Text.RegularExpressions.Regex>(() => 
            new System.Text.RegularExpressions.Regex(
            String.Join("|", Path.GetInvalidFileNameChars().Select(c => System.Text.RegularExpressions.Regex.Escape(c.ToString()))),
            System.Text.RegularExpressions.RegexOptions.Compiled));
    }
}
