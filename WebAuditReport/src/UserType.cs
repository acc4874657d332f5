/*
 * Principal kinds: UNKNOWN at 0, then user and group pairs for two account sources.
 */
namespace WebAuditReport
{
    public enum UserType
    {
        UNKNOWN,
        OBNEVIO_USER,
        OBNEVIO_GROUP,
        DOMAIN_USER,
        DOMAIN_GROUP
    }
}
