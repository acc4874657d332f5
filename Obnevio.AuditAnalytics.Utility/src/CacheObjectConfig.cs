/*
 * Holds constructor settings for CacheObject, whose constructor supplies defaults for a null Cache
 * or Policy.
 */
using System.Runtime.Caching;

namespace Obnevio.AuditAnalytics.Utility;
public class CacheObjectConfig
{
    public string KeyPrefix { get; set; }
    public ObjectCache Cache { get; set; }

    public CacheItemPolicy Policy { get; set; }
}
