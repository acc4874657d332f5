/*
 * Date range kinds, given both as an enum and as string constants whose text equals each member's
 * name.
 */
namespace WebAuditReport
{
    public enum DateRangeTypes
    { RANGE, BEGINNING, ENDING, BYAGE }
    public static class DateRangeTypeStrings
    {
        public const string RANGE = "RANGE";
        public const string BEGINNING = "BEGINNING";
        public const string ENDING = "ENDING";
        public const string BYAGE = "BYAGE";
    }
}
