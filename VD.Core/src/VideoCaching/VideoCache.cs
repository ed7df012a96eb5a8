using System;
using System.Collections.Generic;
using VD.Core.FileGarbage;
using VD.Core.Video;

namespace VD.Core.VideoCaching
{
    /// <summary>
    /// What the handlers found for a video page.
    /// </summary>
    public class VideoCacheItem
    {
        public string Caption { get; set; }

        public InitialResourceInfo Info { get; set; }
    }

    /// <summary>
    /// The session's cache of read video pages (by page address and quality), and the folder of
    /// unfinished downloads.
    /// </summary>
    public class VideoCache
    {
        private static readonly VideoCache instance = new VideoCache();
        private readonly Dictionary<string, VideoCacheItem> items = new Dictionary<string, VideoCacheItem>();

        public static VideoCache Instance
        {
            get { return instance; }
        }

        public VideoCacheItem GetCacheItem(string url, VideoQuality quality)
        {
            lock (items)
            {
                VideoCacheItem item;
                return items.TryGetValue(Key(url, quality), out item) ? item : null;
            }
        }

        internal void Add(string url, VideoQuality quality, InitialResourceInfo info)
        {
            lock (items)
                items[Key(url, quality)] = new VideoCacheItem { Caption = info.Title, Info = info };
        }

        private static string Key(string url, VideoQuality quality)
        {
            return (int)quality + " " + url;
        }

        /// <summary>
        /// Deletes the data of unfinished downloads (GarbageFileManager's folder holds it).
        /// </summary>
        public static void DeleteTempFiles()
        {
            GarbageFileManager.Instance.Dispose();
        }
    }
}
