/*
 * Plain serializable data holding trustee name and type fields; Trustee extends it with user and
 * domain flags and a display name.
 */
using System;

namespace WebAuditReport
{
    [Serializable]
    public class ClientTrusteeInfoObj
    {
        public string TrusteeName;
        public string TrusteeFullName;
        public string TrusteeTypeText;
        public string TrusteeType;
    }

    /// <summary>
    /// Trustee inherits all four string fields, so it can be passed wherever a ClientTrusteeInfoObj
    /// is expected.
    /// </summary>
    [Serializable]
    public class Trustee : ClientTrusteeInfoObj
    {
        public bool IsUser;
        public bool IsDomain;
        public string DisplayName;
    }
}
