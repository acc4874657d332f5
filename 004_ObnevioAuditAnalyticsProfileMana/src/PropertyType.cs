namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Values are implicit and start at NUMERIC as 0, so STRING is 9 and CHANGES is 16; append new
    /// kinds at the end.
    /// </summary>
    public enum PropertyType : int
    {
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
        Integer,
        Boolean,
        Timestamp,
        Currency,
        Short,
        Blob,
        Pages,
        List,
        Int,
        Long,
        Array,
        Object,
        TimeSpan,
        String,
        Uri,
        BINT,
        HEX,
        DATE_TIME,
        BIN,
        INT32,
        INT64,
        UUID,
        INTEGER,
        EnumString,
        TagField,
        DICT
    }
}
