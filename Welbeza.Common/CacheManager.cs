using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Caching;

namespace Welbeza
{
    /// <summary>
    /// Process-wide cache of parsed configuration and lookup data, keyed by string. An item added
    /// with a dependency file is dropped as soon as that file changes, so the next reader parses
    /// the file again.
    /// </summary>
    public static class CacheManager
    {
        private static readonly MemoryCache m_Cache = new MemoryCache("WelbezaCache");

        public static bool IsCached(string Key)
        {
            return m_Cache.Contains(Key);
        }

        public static void AddCacheItem(string Key, object Item)
        {
            m_Cache.Set(Key, Item, new CacheItemPolicy());
        }

        public static void AddCacheItem(string Key, object Item, string DependencyFilePath)
        {
            CacheItemPolicy objPolicy = new CacheItemPolicy();
            if (!String.IsNullOrEmpty(DependencyFilePath))
            {
                objPolicy.ChangeMonitors.Add(new HostFileChangeMonitor(new List<string> { Path.GetFullPath(DependencyFilePath) }));
            }
            m_Cache.Set(Key, Item, objPolicy);
        }

        /// <summary>
        /// Returns the cached item, or null when nothing is cached under the key.
        /// </summary>
        public static object GetCacheItem(string Key)
        {
            return m_Cache.Get(Key);
        }

        public static void RemoveCacheItem(string Key)
        {
            m_Cache.Remove(Key);
        }
    }
}
