/*
 * Stores values of type T in a shared ObjectCache under keys built as prefix, dash, sub-key, so
 * several instances can share one cache. Callers only see sub-keys: GetKey adds the prefix on the
 * way in and TryGetSubKey strips it on the way out. Add, Set and AddOrGetExisting all write
 * through EffectivPolicy. EnableAutoRefresh installs a removal callback that rebuilds expired
 * entries in the background from a caller-supplied generator.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Threading;

namespace Obnevio.AuditAnalytics.Utility;
public class CacheObject<T> where T : class
{
    private string KeyPrefix { get; }
    private ObjectCache Cache { get; }

    public TimeSpan AbsoluteExpiration { get; set; } = TimeSpan.Zero;

    public CacheItemPolicy Policy { get; set; }

    /// <summary>
    /// Without an absolute expiration, Policy is used as is. Otherwise the deadline is stamped onto
    /// that same Policy at write time, so 5 minutes means 5 minutes after this getter runs.
    /// </summary>
    private CacheItemPolicy EffectivPolicy
    {
        get
        {
            if (AbsoluteExpiration == TimeSpan.Zero)
            {
                return Policy;
            }
            var policy = Policy;
            policy.AbsoluteExpiration = DateTimeOffset.UtcNow.Add(AbsoluteExpiration);
            return policy;
        }
    }

    public CacheObject(CacheObjectConfig config)
    {
        KeyPrefix = config.KeyPrefix;
        Cache = config.Cache ?? MemoryCache.Default;
        Policy = config.Policy ?? new CacheItemPolicy();
    }

    /// <summary>
    /// Affects only entries written after the call. NotRemovable stops trimming under memory
    /// pressure. Sliding expiration is cleared because MemoryCache rejects it alongside an absolute
    /// expiration.
    /// </summary>
    public void EnableAutoRefresh(Func<string, KeyValuePair<bool, T>> objectGenerator, TimeSpan absoluteExpiration)
    {
        Policy.Priority = CacheItemPriority.NotRemovable;
        Policy.SlidingExpiration = ObjectCache.NoSlidingExpiration;
        AbsoluteExpiration = absoluteExpiration;
        Policy.RemovedCallback = (arg) =>
        {
            if (arg.RemovedReason != CacheEntryRemovedReason.Expired)
            {
                return;
            }
            if (!TryGetSubKey(arg.CacheItem.Key, out var subKey))
            {
                return;
            }
            // Only expired entries are rebuilt, and the work runs on the thread pool. A generator
            // result with Key false skips the re-add, and errors are logged. Add keeps any value
            // that another caller stored in the meantime.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                try
                {
                    var res = objectGenerator.Invoke(subKey);
                    if (res.Key)
                    {
                        Add(subKey, res.Value);
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Log(e);
                }
            });
        };
    }

    private string GetKey(string subKey)
    {
        return KeyPrefix + "-" + subKey;
    }

    /// <summary>
    /// With prefix "users", key "users-42" gives sub-key "42"; keys with other prefixes return
    /// false.
    /// </summary>
    private bool TryGetSubKey(string key, out string subKey)
    {
        if (!key.StartsWith(KeyPrefix + "-"))
        {
            subKey = null;
            return false;
        }
        subKey = key.Remove(0, (KeyPrefix?.Length ?? 0) + 1);
        return true;
    }

    public bool Add(string subKey, T value)
    {
        return Cache.Add(GetKey(subKey), value, EffectivPolicy);
    }

    public T Get(string subKey)
    {
        return ConvertToType(Cache.Get(GetKey(subKey)));
    }

    public void Set(string subKey, T value)
    {
        Cache.Set(GetKey(subKey), value, EffectivPolicy);
    }

    public T Remove(string subKey)
    {
        return ConvertToType(Cache.Remove(GetKey(subKey)));
    }

    public T AddOrGetExisting(string subKey, T value)
    {
        return ConvertToType(Cache.AddOrGetExisting(GetKey(subKey), value, EffectivPolicy));
    }

    /// <summary>
    /// Null passes through; a non-null value that is not of type T throws ArgumentException.
    /// </summary>
    private static T ConvertToType(object value)
    {
        if (value == null)
        {
            return null;
        }
        var result = value as T;
        if (result == null)
        {
            throw new ArgumentException(nameof(value));
        }
        return result;
    }

    public void RemoveAll()
    {
        foreach (var key in Cache.ToArray().Select((pair) => pair.Key).Where((key) => key.StartsWith(GetKey(string.Empty))))
        {
            Cache.Remove(key);
        }
    }

    public IEnumerable<KeyValuePair<string, T>> GetAll()
    {
        foreach (var p in Cache.ToArray())
        {
            if (TryGetSubKey(p.Key, out var subKey))
            {
                yield return new KeyValuePair<string, T>(subKey, ConvertToType(p.Value));
            }
        }
    }
}
