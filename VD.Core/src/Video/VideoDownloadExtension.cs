using System;

namespace VD.Core.Video
{
    /// <summary>
    /// Finds the handler of a URL: the site handler of a video page or media link, of a feed, of
    /// a playlist; GenerateReport writes the supported sites.
    /// </summary>
    public static class VideoDownloadExtension
    {
        public static VideoDownloadHandler GetHandlerByURL(this string url)
        {
            throw new NotImplementedException();
        }

        public static VideoDownloadHandler GetHandlerFeedByURL(this string url)
        {
            throw new NotImplementedException();
        }

        public static PlaylistDownloadHandler GetPlaylistDownloader(this string url)
        {
            throw new NotImplementedException();
        }

        public static void GenerateReport(string fileName)
        {
            throw new NotImplementedException();
        }
    }
}
