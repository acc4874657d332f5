/*
 * Turns authentication audit subtype codes into localized text for CSV and chart output. The
 * instance formatters only turn the value into a string. The static FormatForCSVForAuthSubType
 * adds the mapping: it pairs the numeric subtype with its event name and asks
 * GetAuditSubTypeDisplayString for a localized label. It falls back to the raw text when the event
 * name is empty, when the value is not an integer, or when the pair has no label.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Resources;

namespace WebAuditReport
{
    /// <summary>
    /// Display filter for authentication event subtype
    /// </summary>
    internal class AuthenticationEventSubTypeFilter : DisplayFilter
    {
        public AuthenticationEventSubTypeFilter() : base(DisplayFilterType.AUTH_EVENT_SUBTYPE)
        {
        }

        public AuthenticationEventSubTypeFilter(DisplayFilterType type) : base(type)
        {
        }

        public override object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            // Charts get the same plain string as CSV output.
            return this.FormatForCSV(param, data, fieldId);
        }

        public override string FormatForCSV(OverallReportParams param, dynamic data, string fieldId = null)
        {
            return ConvertToString(param, data);
        }

        /// <summary>
        /// Null data gives an empty string; the instance FormatForCSV passes null straight through.
        /// </summary>
        private static string ConvertToString(OverallReportParams param, object data)
        {
            return data == null ? string.Empty : data.ToString();
        }
        public static string FormatForCSVForAuthSubType(OverallReportParams param, object data, string eventValue)
        {
            if (data == null)
            {
                return string.Empty;
            }

            string strValue = data.ToString();
            // Without an event name there is nothing to map against, so non-empty data is returned
            // as text.
            if (string.IsNullOrEmpty(eventValue))
            {
                if (string.IsNullOrEmpty(strValue))
                {
                    return string.Empty;
                }
                // event value empty but data not, return directly
                return ConvertToString(param, data);
            }
            // event type and data
            string ev;
            int value;
            // A value that int.Parse rejects, for example "abc" or a number beyond the int range,
            // falls back to the raw text.
            try
            {
                ev = eventValue;
                value = int.Parse(strValue);
            }
            catch
            {
                return ConvertToString(param, data);
            }

            // Example: event "AUDITEVT_WINDOWS_AUTHENTICATION" with data "2" gives the
            // revoke-grant label. Data "7" finds no label and is returned as "7".
            string displayResult = GetAuditSubTypeDisplayString(value, ev);
            if (!string.IsNullOrEmpty(displayResult))
            {
                return displayResult;
            }

            return ConvertToString(param, data);
        }

        /// <summary>
        /// Only three event names have labels, each for fixed codes: group membership 0 and 1,
        /// trustee association 4 and 5, and Windows authentication 0 to 3. Every other combination
        /// returns an empty string, which the caller treats as having no label.
        /// </summary>
        private static string GetAuditSubTypeDisplayString(int value, string et)
        {
            if (et == "AUDITEVT_CHANGE_GROUP_MEMBERSHIP")
            {
                if (value == 0)
                {
                    return LocalizeStrings.AUDITEVT_CHANGE_GROUP_MEMBERSHIP_JOIN_GRP;
                }
                else if (value == 1)
                {
                    return LocalizeStrings.AUDITEVT_CHANGE_GROUP_MEMBERSHIP_LEAVE_GRP;
                }
            }
            else if (et == "AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC")
            {
                if (value == 4)
                {
                    return LocalizeStrings.AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC_ASSC_WIN_ACCT;
                }
                else if (value == 5)
                {
                    return LocalizeStrings.AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC_DIS_WIN_ACCT;
                }
            }
            else if (et == "AUDITEVT_WINDOWS_AUTHENTICATION")
            {
                if (value == 0)
                {
                    return LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_GRANT;
                }
                else if (value == 1)
                {
                    return LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_DENY;
                }
                else if (value == 2)
                {
                    return LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_REVOKE_GRANT;
                }
                else if (value == 3)
                {
                    return LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_REVOKE_DENY;
                }
            }
            return string.Empty;
        }
    }
}
