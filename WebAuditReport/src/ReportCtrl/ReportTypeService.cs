/*
 * Maps a numeric sub-type and an event type name to localized display text, as used by the CSV
 * export for auth_type cells. Each known event type accepts only its own codes. Any other pair
 * falls through every check and yields an empty string; for example, value 2 with the group
 * membership type.
 */
using Obnevio.AuditAnalytics.I18n.Properties;

namespace WebAuditReport.ReportCtrl
{
    public static class ReportTypeService
    {
        public static string GetAuditSubTypeDisplayString(int value, string et)
        {
            // Group membership: 0 is joining and 1 is leaving a group.
            if (et == "AUDITEVT_CHANGE_GROUP_MEMBERSHIP")
            {
                if (value == 0)
                {
                    return Resources.LocalizeStrings.AUDITEVT_CHANGE_GROUP_MEMBERSHIP_JOIN_GRP;
                }
                if (value == 1)
                {
                    return Resources.LocalizeStrings.AUDITEVT_CHANGE_GROUP_MEMBERSHIP_LEAVE_GRP;
                }
            }

            // Account association: codes 4 and 5 select the associate and dissociate text.
            if (et == "AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC")
            {
                if (value == 4)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC_ASSC_WIN_ACCT;
                }
                else if (value == 5)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WIN_ACCT_TRUSTEE_ASSOC_DIS_WIN_ACCT;
                }
            }

            // Authentication: codes 0 to 3 select the grant, deny, revoke-grant and revoke-deny
            // text.
            if (et == "AUDITEVT_WINDOWS_AUTHENTICATION")
            {
                if (value == 0)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_GRANT;
                }
                else if (value == 1)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_DENY;
                }
                else if (value == 2)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_REVOKE_GRANT;
                }
                else if (value == 3)
                {
                    return Resources.LocalizeStrings.AUDITEVT_WINDOWS_AUTHENTICATION_REVOKE_DENY;
                }
            }

            // An unknown event type or code gives an empty string, not null, so callers write an
            // empty cell.
            return string.Empty;
        }
    }
}
