/*
 * Maps a CultureInfo to one of the supported language codes and uses that code to pick localized
 * strings, falling back to caller-supplied defaults for English or when no translation exists.
 * Mapping results are cached per culture name, so later calls for the same name skip the lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public static class CultureInfoExtensionHelper
    {
        public const string DefaultLanguage = "en";
        public static readonly string[] SupportedLanguages = new string[] { "en", "ar", "es", "fr", "pt-BR", "it", "zh-Hans", "zh-Hant" };
        public static readonly string[] ChtAlias = new string[] { "zh-cht", "zh-hk", "zh-tw", "zh-mo", "zh-hant-cn" };
        /// <summary>
        /// The cache is keyed by culture name and is safe for concurrent calls.
        /// </summary>
        private static readonly IDictionary<string, string> Cache = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Exact supported names are checked first, then Chinese cultures walk their Parent chain,
        /// then the two-letter code is tried; anything else maps to en. For example, pt-BR stays
        /// pt-BR, fr-CA becomes fr, and pt-PT becomes en because only pt-BR is listed. A null
        /// culture returns en without touching the cache.
        /// </summary>
        public static string GetLfLang(this CultureInfo culture)
        {
            if (culture == null)
            {
                return DefaultLanguage;
            }

            if (Cache.TryGetValue(culture.Name, out var lang))
            {
                return lang;
            }

            lang = DefaultLanguage;
            if (SupportedLanguages.Contains(culture.Name, StringComparer.OrdinalIgnoreCase))
            {
                lang = culture.Name;
            }
            else if (culture.TwoLetterISOLanguageName.Equals("zh", StringComparison.OrdinalIgnoreCase))
            {
                var node = culture.Parent;
                // The walk stops at the first supported ancestor or at the invariant culture,
                // whose name is empty.
                while (!string.IsNullOrEmpty(node?.Name))
                {
                    if (SupportedLanguages.Contains(node.Name, StringComparer.OrdinalIgnoreCase))
                    {
                        lang = node.Name;
                        break;
                    }

                    node = node.Parent;
                }

                // Default CHS
                if (string.IsNullOrEmpty(node?.Name))
                {
                    lang = "zh-Hans";
                }
            }
            else if (SupportedLanguages.Contains(culture.TwoLetterISOLanguageName, StringComparer.OrdinalIgnoreCase))
            {
                lang = culture.TwoLetterISOLanguageName;
            }

            // An indexer rather than Add: a concurrent miss on the same name stores the same value.
            Cache[culture.Name] = lang;

            return lang;
        }

        public static string GetLocalizedString(this CultureInfo culture, IDictionary<string, string> localization, string defaultVal)
        {
            if (localization == null)
            {
                return defaultVal;
            }

            var lang = GetLfLang(culture);
            // English never consults the dictionary, so any en entry in it is ignored.
            if (lang == null || lang == CultureInfoExtensionHelper.DefaultLanguage)
            {
                return defaultVal;
            }

            if (localization.TryGetValue(lang, out var val) && !string.IsNullOrEmpty(val))
            {
                return val;
            }

            return defaultVal;
        }

        public static IDictionary<string, string> GetLocalizedStrings(this CultureInfo culture, IDictionary<string, IDictionary<string, string>> localization, IDictionary<string, string> defaultVal)
        {
            if (localization == null)
            {
                return defaultVal;
            }

            var lang = GetLfLang(culture);
            if (lang == null || lang == CultureInfoExtensionHelper.DefaultLanguage)
            {
                return defaultVal;
            }

            if (localization.TryGetValue(lang, out var values))
            {
                // Missing keys are copied from defaultVal into the stored dictionary itself, so
                // that language's table is changed in place and later calls see the merged set.
                // defaultVal must be non-null here.
                foreach (var pair in defaultVal)
                {
                    if (!values.ContainsKey(pair.Key))
                    {
                        values[pair.Key] = pair.Value;
                    }
                }

                return values;
            }

            return defaultVal;
        }
    }
}
