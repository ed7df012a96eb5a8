using System;

namespace VD.Core.VideoCaching
{
    /// <summary>
    /// What the handlers found for a video page, kept for the session.
    /// </summary>
    public class VideoCacheItem
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// The session's cache of read video pages, and the folder of unfinished downloads.
    /// </summary>
    public class VideoCache
    {
        private static readonly VideoCache instance = new VideoCache();

        public static VideoCache Instance
        {
            get { return instance; }
        }

        public VideoCacheItem GetCacheItem(string url, VideoQuality quality)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Deletes the files of unfinished downloads.
        /// </summary>
        public static void DeleteTempFiles()
        {
            throw new NotImplementedException();
        }
    }
}
