using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using TelmeLin.Proxy.Utils;
using VD.Core;
using VD.Core.Instrumentation;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// The cache of the history catcher, kept in cache.xml under its folder: every change of the
    /// item list is written there, and a new cache on the same folder reads it back. Its extenders
    /// are the ICacheExtender classes of the proxy extensions installed beside this assembly
    /// (TelmeLinProxyExtenstion*.dll), each created with this cache.
    /// </summary>
    public class TelmeLinCache : ICache
    {
        private const string CACHE_FILE = "cache.xml";
        private const string EXTENSION_FILES = "TelmeLinProxyExtenstion*.dll";
        private static Logger logger = Logger.Instance;

        private readonly string cacheFile;
        private readonly object sync = new object();
        private readonly UrlComparer<string> urlComparer = new UrlComparer<string>();
        private IList<ICacheExtender> extenders;

        public TelmeLinCache(string cacheLocation)
        {
            Directory.CreateDirectory(cacheLocation);
            cacheFile = Path.Combine(cacheLocation, CACHE_FILE);
            CachedItems = new ObservableCollection<CacheItem>(Load());
        }

        /// <summary>
        /// The recorded videos. Changes are made under a lock on the collection itself, the lock
        /// that the History panel synchronizes its list with.
        /// </summary>
        public ObservableCollection<CacheItem> CachedItems { get; private set; }

        public IList<ICacheExtender> Extenders
        {
            get
            {
                lock (sync)
                {
                    return extenders ?? (extenders = LoadExtenders());
                }
            }
        }

        public CacheItem GetCachedItem(string url)
        {
            lock (CachedItems)
            {
                return CachedItems.FirstOrDefault(item => item.ItemLocations.Contains(url, urlComparer));
            }
        }

        public void AppendItemToCache(CacheItem item)
        {
            lock (CachedItems)
            {
                CachedItems.Add(item);
                Save();
            }
        }

        public void DestroyCacheItem(string url)
        {
            lock (CachedItems)
            {
                foreach (CacheItem item in CachedItems.Where(i => urlComparer.Equals(i.RefererURL, url)
                    || i.ItemLocations.Contains(url, urlComparer)).ToList())
                {
                    CachedItems.Remove(item);
                }
                Save();
            }
        }

        private List<CacheItem> Load()
        {
            if (!File.Exists(cacheFile))
                return new List<CacheItem>();
            try
            {
                using (var stream = File.OpenRead(cacheFile))
                {
                    return (SerializableList<CacheItem>)new XmlSerializer(typeof(SerializableList<CacheItem>)).Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                logger.DebugException("Unable to read the cache " + cacheFile, ex);
                return new List<CacheItem>();
            }
        }

        private void Save()
        {
            var items = new SerializableList<CacheItem>();
            items.AddRange(CachedItems);
            using (var stream = File.Create(cacheFile))
            {
                new XmlSerializer(typeof(SerializableList<CacheItem>)).Serialize(stream, items);
            }
        }

        private IList<ICacheExtender> LoadExtenders()
        {
            var result = new List<ICacheExtender>();
            // CodeBase, not Location: a test runner may run a shadow copy of this assembly.
            string folder = Path.GetDirectoryName(new Uri(typeof(TelmeLinCache).Assembly.CodeBase).LocalPath);
            foreach (string file in Directory.GetFiles(folder, EXTENSION_FILES))
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                    {
                        if (typeof(ICacheExtender).IsAssignableFrom(type) && !type.IsAbstract
                            && type.GetConstructor(new[] { typeof(ICache) }) != null)
                        {
                            logger.Trace("Cache extender " + type.FullName);
                            result.Add((ICacheExtender)Activator.CreateInstance(type, this));
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.DebugException("Unable to load the proxy extension " + file, ex);
                }
            }
            return result;
        }
    }
}
