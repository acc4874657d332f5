// Stand-in for the full-text search engine client library (Obnevio.SearchUtility, Obnevio.SearchUtility.Pooling): engine faults, their ids, and the client pool.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Obnevio.FTSClient;

namespace Obnevio.SearchUtility
{
    /// <summary>Detail of every engine fault (thrown as FaultException&lt;FtsFaultContract&gt;).</summary>
    public sealed class FtsFaultContract
    {
        public string ErrorId { get; set; }
        public string Message { get; set; }
        public string ErrorSource { get; set; }
        public string Stack { get; set; }
    }

    public static class Constants
    {
        /// <summary>The engine store failed or stayed busy past the client timeout; worth retrying.</summary>
        public const string InternalException = "C0008001";
        public const string ServiceBreakers = "C0008002";
        /// <summary>The operation does not fit the catalog's state (e.g. a swap with a catalog that is not its shadow).</summary>
        public const string IllegalCatalogOperation = "C0008003";
        /// <summary>The engine's store folder cannot be used.</summary>
        public const string EngineIsNotRunning = "C0008004";
    }

    public static class FtsConstants
    {
        public static readonly TimeSpan ExceptionRetryPeriod = TimeSpan.FromSeconds(1);
        public static readonly TimeSpan BreakersTripPeriod = TimeSpan.FromSeconds(5);
    }
}

namespace Obnevio.SearchUtility.Pooling
{
    public sealed record FtsClientStartInfo
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public int ApiVersion { get; set; }
        /// <summary>Milliseconds a call may wait for the engine store.</summary>
        public int Timeout { get; set; }
    }

    /// <summary>Keeps idle clients per start info and lends them out.</summary>
    public sealed class FtsClientPool
    {
        public static FtsClientPool Instance { get; } = new FtsClientPool();

        private readonly ConcurrentDictionary<FtsClientStartInfo, ConcurrentBag<FtsClient>> idle = new();

        public PoolObjectHolder<FtsClient> BorrowObject(FtsClientStartInfo startInfo)
        {
            var key = startInfo with { };
            var bag = idle.GetOrAdd(key, _ => new ConcurrentBag<FtsClient>());
            if (!bag.TryTake(out var client))
            {
                client = new FtsClient(key);
            }
            return new PoolObjectHolder<FtsClient>(client, bag.Add);
        }
    }

    /// <summary>A borrowed object; disposing it gives it back to its pool once.</summary>
    public sealed class PoolObjectHolder<T> : IDisposable
    {
        private Action<T> giveBack;

        internal PoolObjectHolder(T instance, Action<T> giveBack)
        {
            Instance = instance;
            this.giveBack = giveBack;
        }

        public T Instance { get; }

        public void Dispose() => Interlocked.Exchange(ref giveBack, null)?.Invoke(Instance);
    }
}
