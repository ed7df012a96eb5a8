using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// The history catcher's cache: the videos its extenders saw pass, each a CacheItem found by
    /// any of its stream locations.
    /// </summary>
    public interface ICache
    {
        /// <summary>The items, in the order they were recorded (the History panel lists them).</summary>
        ObservableCollection<CacheItem> CachedItems { get; }

        /// <summary>The extenders that the listener hands the HTTP traffic it sees.</summary>
        IList<ICacheExtender> Extenders { get; }

        /// <summary>The item that holds the URL among its locations, or null.</summary>
        CacheItem GetCachedItem(string url);

        void AppendItemToCache(CacheItem item);

        /// <summary>Removes the items that hold the URL as a location or as their referer.</summary>
        void DestroyCacheItem(string url);
    }
}
