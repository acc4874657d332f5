/*
 * Database engine kinds, valued 0 (Oracle) to 3 (PostgreSql).
 */
namespace Obnevio.AuditAnalytics.ImportService.Models
{
    public enum DBMSType
    {
        Oracle,
        Sql,
        SqlExpress,
        PostgreSql
    }
}
