using System;

namespace VD.Core
{
    /// <summary>
    /// A video (or a group of videos: a playlist or a user's channel) found by a search or a feed.
    /// </summary>
    [Serializable]
    public class MovieInfo
    {
        public string VideoName { get; set; }

        public string LinkUrl { get; set; }

        public bool IsGroup { get; set; }

        public bool IsUser { get; set; }
    }

    /// <summary>
    /// Called when a download task that was asked with it starts downloading.
    /// </summary>
    public delegate void DownloadStartNotification(Tasks.DownloadTask task);
}
