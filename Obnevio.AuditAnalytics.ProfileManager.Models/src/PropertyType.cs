/*
 * Int-backed value kinds numbered implicitly from zero; trailing names reuse earlier values.
 */
namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public enum PropertyType : int
    {
        /// <summary>
        /// Each member is one more than the last, so DATETIME is 2 and DICT is 33.
        /// </summary>
        NUMERIC,
        DECIMAL,
        DATETIME,
        BITMAP,
        BOOLEAN,
        SID,
        BINARY,
        GUID,
        TAG,
        STRING,
        ENUM,
        OBJECT,
        ARRAY,
        OTHER,
        VIRTUAL,
        DYNAMIC,
        CHANGES,
        Double,
        Currency,
        Short,
        Blob,
        Pages,
        List,
        Int,
        Long,
        TimeSpan,
        Uri,
        BINT,
        HEX,
        BIN,
        INT32,
        EnumString,
        TagField,
        DICT,

        // Other names of the kinds above, used by other parts; each has the value of its kind.
        Integer = NUMERIC,
        /// <summary>
        /// Equals NUMERIC, 0, not Long, 24; ToString on a shared value may return any of its names.
        /// </summary>
        INT64 = NUMERIC,
        INTEGER = NUMERIC,
        Timestamp = DATETIME,
        DATE_TIME = DATETIME,
        Boolean = BOOLEAN,
        String = STRING,
        Array = ARRAY,
        Object = OBJECT,
        UUID = GUID
    }
}
