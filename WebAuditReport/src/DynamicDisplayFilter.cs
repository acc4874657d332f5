/*
 * Wraps a per-key customization and picks how its values are shown. When the customization names
 * no values provider, its Type string selects one of the built-in property-type filters. Otherwise
 * the provider is loaded by type name through reflection. If an inner filter exists, every format
 * call is forwarded to it and the wrapper's filter type follows it. Without one, CSV output
 * applies the customization's enum or bitmap value mappings, and report and chart output use the
 * base behavior.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Linq;

namespace WebAuditReport
{
    using System.Collections.Generic;
    using Resources;

    /// <summary>
    /// <see cref="DisplayFilter"/> decorator (pattern.decorator)
    /// </summary>
    internal class DynamicDisplayFilter : DisplayFilter
    {
        /// <summary>
        /// Indicate customization setting
        /// </summary>
        public KeyCustomization Customization { get; }

        /// <summary>
        /// Actual impl instance
        /// </summary>
        public IDisplayFilter InnerFilter { get; }

        public DynamicDisplayFilter(KeyCustomization customization) : base(DisplayFilterType.DYNAMIC)
        {
            Customization = customization;
            // Example: Type "timestamp" uses the DATE_TIME filter and "sid" uses the STRING
            // filter. Other types, such as "enum" or "bitmap", leave InnerFilter null so the
            // mappings in FormatForCSV apply.
            if (string.IsNullOrEmpty(customization.ValuesProvider))
            {
                InnerFilter = Customization.Type switch
                {
                    "datetime" or "timestamp" => DisplayFilter.GetFilter(PropertyType.DATE_TIME),
                    "sid" => DisplayFilter.GetFilter(PropertyType.STRING),
                    "int" or "integer" or "double" => DisplayFilter.GetFilter(PropertyType.INTEGER),
                    "binary" => DisplayFilter.GetFilter(PropertyType.BINARY),
                    "bool" or "boolean" => DisplayFilter.GetFilter(PropertyType.BOOLEAN),
                    _ => null,// string display as default...
                };
            }
            else
            {
                // A name that Type.GetType cannot resolve throws ArgumentException with the
                // localized not-defined message. A resolved type that is not an IDisplayFilter
                // gives a null InnerFilter through the as cast.
                var filterType = Type.GetType(customization.ValuesProvider);
                if (filterType is null)
                {
                    throw new ArgumentException(string.Format(LocalizeStrings.STR_EXCEPTION_FILTER_NOT_DEFINED, customization.ValuesProvider), nameof(customization.ValuesProvider));
                }
                InnerFilter = Activator.CreateInstance(filterType) as IDisplayFilter;
            }
            if (InnerFilter != null)
            {
                type = InnerFilter.type;
            }
        }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (InnerFilter != null)
            {
                return InnerFilter.FormatForReport(param, data, fieldId);
            }
            return base.FormatForReport(param, data, fieldId);
        }

        public override string FormatForCSV(OverallReportParams param, dynamic data, string fieldId = null)
        {
            if (data == null)
            {
                // Null returns null here, not an empty string as in most other filters.
                return null;
            }
            if (InnerFilter != null)
            {
                return InnerFilter.FormatForCSV(param, data, fieldId);
            }

            string str = data.ToString();
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            if (Customization.Type == "enum")
            {
                // Example: "1;3" with mapping {"1": "Read"} gives "Read, 3". Unmapped codes are
                // kept as written.
                var names = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select((s => Customization.ValueMapping.TryGetValue(s, out string name) ? name : s));
                return string.Join(", ", names);
            }

            if (Customization.Type == "bitmap")
            {
                // Mapping keys are read as decimal numbers, while the value is read as hex. Each
                // mapping whose bits are all set in the value is listed in the dictionary's
                // enumeration order, so a key of 0 always matches. Example: value "5" with keys 1,
                // 2 and 4 lists the names for 1 and 4.
                var dict = Customization.ValueMapping.ToDictionary(kv => Convert.ToInt64(kv.Key), kv => kv.Value);
                var value = Convert.ToInt64(str, 16);
                List<string> names = [];
                foreach (var mapping in dict)
                {
                    if ((value & mapping.Key) == mapping.Key)
                    {
                        names.Add(mapping.Value);
                    }
                }
                return string.Join(", ", names);
            }

            return str;
        }

        public override object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            if (InnerFilter != null)
            {
                return InnerFilter.FormatForChart(param, data, fieldId);
            }
            return base.FormatForChart(param, data, fieldId);
        }
    }
}
