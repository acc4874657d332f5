/*
 * Annotation type codes, numbered 0 to 16 in declared order. LFCR_ANN_TYPE_MAX comes last with
 * value 17, which equals the number of members before it.
 */
namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// sync from Annotations.HPP
    /// </summary>
    enum AnnType
    {
        /// <summary>
        /// Later members take implicit values counting up from this explicit 0, so inserting a
        /// member shifts every number after it.
        /// </summary>
        LFCR_ANN_TYPE_IMG_HIGHLIGHT = 0,

        LFCR_ANN_TYPE_TXT_HIGHLIGHT,

        LFCR_ANN_TYPE_IMG_REDACTION,

        LFCR_ANN_TYPE_TXT_REDACTION,

        LFCR_ANN_TYPE_IMG_STRIKEOUT,

        LFCR_ANN_TYPE_TXT_STRIKEOUT,

        LFCR_ANN_TYPE_IMG_UNDERLINE,

        LFCR_ANN_TYPE_TXT_UNDERLINE,

        LFCR_ANN_TYPE_NOTE,

        LFCR_ANN_TYPE_ATTACHMENT,

        LFCR_ANN_TYPE_TEXTBOX,

        LFCR_ANN_TYPE_BITMAP,

        LFCR_ANN_TYPE_LINE,

        LFCR_ANN_TYPE_RECTANGLE,

        LFCR_ANN_TYPE_POLYLINE,

        LFCR_ANN_TYPE_CALLOUT,

        LFCR_ANN_TYPE_STAMP,

        LFCR_ANN_TYPE_MAX
    }
}
