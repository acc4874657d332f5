/*
 * Property type codes. Each member's value is its character's code, so UNKNOWN is the code of '0',
 * not zero.
 */
namespace Obnevio.AuditAnalytics.ImportService.Models
{
    enum PropType
    {
        UNKNOWN = '0',
        PT_STRING = 'S',
        PT_DATE = 'D',
        PT_DATETIME = 'A',
        PT_TIME = 'T',
        PT_NUMBER = 'N',
        PT_BLOB = 'B',
        PT_LIST = 'L',
        PT_SHORTINT = 'H',
        PT_LONGINT = 'I'
    }
}
