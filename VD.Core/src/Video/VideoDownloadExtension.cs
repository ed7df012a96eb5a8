using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using VD.Core.Video.Impl;

namespace VD.Core.Video
{
    /// <summary>
    /// Finds the handler of a URL: the site handler of a video page or media link, of a feed, of
    /// a playlist; GenerateReport writes the supported sites.
    /// </summary>
    public static class VideoDownloadExtension
    {
        /// <summary>
        /// A YouTube watch page (watch, watch_popup, /v/ and the short host), as the IE extension
        /// and the proxy extension recognise it.
        /// </summary>
        internal const string YOUTUBE_VIDEO_EXP = @"(?:[Yy][Oo][Uu][Tt][Uu][Bb][Ee]\.[Cc][Oo][Mm]/((?:(?:(?:watch)|(?:watch_popup))(?:(?:\?|\#|\!|\&)?[\w]*=[\w]*)*(?:\?|\#|\!|\&)?v=(?<vid>-?\w[\w|-]*))|(?:v/(?<vid>-?\w[\w|-]*))))|(?:[Yy][Oo][Uu][Tt][Uu].[Bb][Ee]/(?<vid>-?\w[\w|-]*))";

        /// <summary>
        /// A YouTube playlist page.
        /// </summary>
        internal const string YOUTUBE_PLAYLIST_EXP = @"(?i)youtube\.com/playlist\?(?:[\w]*=[\w-]*&)*list=(?<list>[\w-]+)";

        /// <summary>
        /// A YouTube page that gives a feed: a playlist, a user's or a channel's page.
        /// </summary>
        internal const string YOUTUBE_FEED_EXP = @"(?i)youtube\.com/(?:(?:user|channel)/[\w-]+|playlist\?(?:[\w]*=[\w-]*&)*list=[\w-]+)";

        /// <summary>
        /// A link straight to a media file (by the extension of its path).
        /// </summary>
        internal const string DIRECT_MEDIA_EXP = @"(?i)^(?:https?|ftp)://[^\s?#]+\.(?:mp4|m4v|flv|webm|3gp|mp3|m4a|aac|ogg|avi|mkv|mov|wmv)(?:[?#]\S*)?$";

        private static readonly VideoDownloadHandler[] handlers =
        {
            new VideoDownloadHandler("YouTube", typeof(YouTubeDownloader)),
            new VideoDownloadHandler("Direct", typeof(DirectDownloader))
        };

        private static readonly string[] handlerExpressions = { YOUTUBE_VIDEO_EXP, DIRECT_MEDIA_EXP };

        public static VideoDownloadHandler GetHandlerByURL(this string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            for (int i = 0; i < handlers.Length; i++)
            {
                if (Regex.IsMatch(url, handlerExpressions[i]))
                    return handlers[i];
            }
            return null;
        }

        public static VideoDownloadHandler GetHandlerFeedByURL(this string url)
        {
            return !string.IsNullOrEmpty(url) && Regex.IsMatch(url, YOUTUBE_FEED_EXP) ? handlers[0] : null;
        }

        public static PlaylistDownloadHandler GetPlaylistDownloader(this string url)
        {
            return !string.IsNullOrEmpty(url) && Regex.IsMatch(url, YOUTUBE_PLAYLIST_EXP)
                ? new PlaylistDownloadHandler(typeof(YouTubeDownloader)) : null;
        }

        /// <summary>
        /// Writes the supported sites as CSV: the handler's name, what it downloads (video pages,
        /// feeds, playlists) and the address pattern.
        /// </summary>
        public static void GenerateReport(string fileName)
        {
            var csv = new StringBuilder();
            csv.AppendLine("Site,Downloads,Address pattern");
            csv.AppendLine(Row("YouTube", "video pages", YOUTUBE_VIDEO_EXP));
            csv.AppendLine(Row("YouTube", "feeds", YOUTUBE_FEED_EXP));
            csv.AppendLine(Row("YouTube", "playlists", YOUTUBE_PLAYLIST_EXP));
            csv.AppendLine(Row("Direct", "media links", DIRECT_MEDIA_EXP));
            File.WriteAllText(fileName, csv.ToString(), Encoding.UTF8);
        }

        private static string Row(params string[] fields)
        {
            return string.Join(",", fields.Select(f => "\"" + f.Replace("\"", "\"\"") + "\""));
        }

        /// <summary>
        /// The file extension of a stream type.
        /// </summary>
        internal static string GetExtension(VideoStreamTypes type)
        {
            switch (type)
            {
                case VideoStreamTypes.FLV: return ".flv";
                case VideoStreamTypes.WebM: return ".webm";
                case VideoStreamTypes.Mobile: return ".3gp";
                case VideoStreamTypes.MP3: return ".mp3";
                default: return ".mp4";
            }
        }

        /// <summary>
        /// The stream type whose file extension (GetExtension) is extension; null for the others.
        /// </summary>
        internal static VideoStreamTypes? GetStreamType(string extension)
        {
            foreach (VideoStreamTypes type in Enum.GetValues(typeof(VideoStreamTypes)))
            {
                if (string.Equals(GetExtension(type), extension, StringComparison.OrdinalIgnoreCase))
                    return type;
            }
            return null;
        }
    }
}
