using System;
using System.Collections.Generic;
using VD.Core.FileGarbage;

namespace VD.Core.VideoCaching
{
    /// <summary>
    /// A local copy of a video (not a page read).
    /// </summary>
    public class VideoCacheItem
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// The session's local copies of videos (by page address and quality; the built code keeps
    /// none, so the Viewer reads every page), and the folder of unfinished downloads.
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
