/*
 * Keeps up to Capacity entries with a time-to-live, using a dictionary for lookup and a doubly
 * linked list ordered from most recently used at head to least recently used at tail. Reads and
 * writes move an entry to the head, and a Set of a new key into a full cache evicts the tail.
 * Every public operation locks the dictionary, so the list and dictionary change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obnevio.AuditAnalytics.Utility
{
    public sealed class LRUCache<TKey, TValue>
    {
        private class Node
        {
            public TKey Key { get; set; }
            public TValue Value { get; set; }
            public DateTime UpdatedTime { get; set; }
            public Node Next { get; set; }
            public Node Previous { get; set; }
        }
        private Dictionary<TKey, Node> caches;
        private Node head;
        private Node tail;
        /// <summary>
        /// Duration to live.
        /// </summary>
        public TimeSpan Timeout { get; private set; }
        public int Capacity { get; private set; }

		/// <summary>
		/// A null comparer uses the key type's default equality; capacity must be at least one.
		/// </summary>
		public LRUCache(IEqualityComparer<TKey> comparer, TimeSpan timeout, int capacity = 100)
        {
            if (capacity <= 0)
            {
                throw new ArgumentOutOfRangeException("capacity", "Capacity should be greater than zero");
            }

            this.Timeout = timeout;
            this.Capacity = capacity;
            if (comparer != null)
            {
                this.caches = new Dictionary<TKey, Node>(comparer);
            }
            else
            {
                this.caches = new Dictionary<TKey, Node>();
            }

            this.head = null;
            this.tail = null;
        }
		public bool TryGetValue(TKey key, out TValue value)
        {
            Node cache;
            lock (this.caches)
            {
                // Expired entries are reported as missing but stay in the cache until evicted or
                // overwritten by Set; a hit moves the entry to the head without renewing
                // UpdatedTime, so lifetime counts from the last Set, not the last read.
                if (!this.caches.TryGetValue(key, out cache) || DateTime.Now - cache.UpdatedTime > this.Timeout)
                {
                    value = default(TValue);
                    return false;
                }

                this.MoveToHead(cache);
                value = cache.Value;
            }

            return true;
        }
        /// <summary>
        /// Unlinks the node, puts it in front of head and fixes tail: in A, B, C moving C gives C,
        /// A, B with tail now B. A new node has null links, so it is simply pushed in front.
        /// </summary>
        private void MoveToHead(Node cache)
        {
            if (cache == this.head || cache == null)
            {
                return;
            }

            var next = cache.Next;
            var previous = cache.Previous;
            if (next != null)
            {
                next.Previous = previous;
            }
            if (previous != null)
            {
                previous.Next = next;
            }

            cache.Previous = null;
            cache.Next = this.head;
            if (this.head != null)
            {
                this.head.Previous = cache;
            }
            this.head = cache;
            if (this.tail == cache)
            {
                this.tail = previous;
            }
            if (this.tail == null)
            {
                this.tail = this.head;
            }
        }
        public void Set(TKey key, TValue value)
        {
            lock (this.caches)
            {
                Node cache;
                if (!this.caches.TryGetValue(key, out cache))
                {
                    cache = new Node
                    {
                        Key = key,
                        Value = value,
                        UpdatedTime = DateTime.Now
                    };

                    // Eviction drops the tail before adding; with capacity 1 the list empties,
                    // head is cleared, and MoveToHead below makes the new node both head and tail.
                    if (this.caches.Count == this.Capacity)
                    {
                        this.caches.Remove(tail.Key);
                        this.tail = this.tail.Previous;
                        if (this.tail != null)
                        {
                            this.tail.Next = null;
                        }
                        else
                        {
                            this.head = null;
                        }
                    }
                    this.caches.Add(key, cache);
                }
                else
                {
                    cache.Value = value;
                    cache.UpdatedTime = DateTime.Now;
                }

                this.MoveToHead(cache);
            }
        }
        /// <summary>
        /// Works like lazy evaluation. You should still protected the elements are not removed
        /// </summary>
        /// <param name="predicate"></param>
        public void SetInvalid(Func<TKey, bool> predicate)
        {
            lock (this.caches)
            {
                var keys = this.caches.Keys.Where(key => predicate(key));
                foreach (var key in keys)
                {
                    Node node;
                    if (this.caches.TryGetValue(key, out node))
                    {
                        // MinValue makes the next TryGetValue see the entry as expired for any
                        // ordinary Timeout; the entry itself stays and still counts toward
                        // Capacity.
                        node.UpdatedTime = DateTime.MinValue;
                    }
                }
            }
        }
    }
}
