/*
 * String codes stating why a report name is rejected: it exists, it is reserved, or it is invalid.
 */
namespace WebAuditReport
{
    public static class Constants
    {
        public const string ReportNameExist = "EXISTS";
        public const string ReportNameReserved = "RESERVED";
        public const string ReportNameInvalid = "INVALID";
    }
}
