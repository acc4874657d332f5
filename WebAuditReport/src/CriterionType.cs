/*
 * Comparison operators for filter criteria, covering numbers, strings, flags, date ranges,
 * trustees, names, sets and words.
 */
namespace WebAuditReport
{
    public enum CriterionType
    {
        LESS_THAN, GREATER_THAN, EQUALS, NOT_EQUAL_TO, GREATER_EQUAL, LESS_EQUAL, LIKE, UNLIKE,
        ALL_ON, SOME_ON, ALL_OFF, IN_DATE_RANGE, LIKE_TRUSTEE, UNLIKE_TRUSTEE, LIKE_NAME,
        UNLIKE_NAME, IN, NOT_IN, EQUAL_TO_STRING, NOT_EQUAL_TO_STRING, EQUAL_TO_TRUSTEE,
        NOT_EQUAL_TO_TRUSTEE, CONTAINS_WORD, NOT_CONTAINS_WORD
    }
}
