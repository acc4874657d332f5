/*
 * Looks up a key in two resource tables in turn and falls back to the key itself when neither has
 * a non-empty value, reporting whether a translation was found.
 */
using System.Web;

namespace WebAuditReport
{
    public static class lString
    {
        public static string localize(string key)
        {
            string localizedString;
            TryLocalize(key, out localizedString);

            return localizedString;
        }

        public static bool TryLocalize(string key, out string localizedString)
        {
            localizedString = Resources.LocalizeStrings.ResourceManager.GetString(key) ?? Resources.auditTableStrings.ResourceManager.GetString(key);
            if (string.IsNullOrEmpty(localizedString))
            {
                localizedString = key;
                return false;
            }

            return true;
        }
    }
}
