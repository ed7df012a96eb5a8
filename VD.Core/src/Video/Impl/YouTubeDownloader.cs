using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// Reads YouTube watch pages: the player settings' fmt_url_map (URL-encoded, one
    /// "format|stream URL" entry per mirror, comma-separated) gives the streams, the title meta
    /// tag the title. The same settings in a video-info answer (a query string) are read by
    /// ParseVideoInfo for the proxy extension.
    /// </summary>
    public class YouTubeDownloader : BaseVideoDownloader, IVideoInfoAnalyzer, IURLNormalizer, IPlaylistDownloader
    {
        private const string WATCH_URL = "http://www.youtube.com/watch?v=";
        private static readonly Regex FmtUrlMapRegex = new Regex("\"fmt_url_map\":\\s*\"(?<value>[^\"\\s]*)\"");

        /// <summary>
        /// YouTube's format numbers: the stream type and picture height of each.
        /// </summary>
        private static readonly Dictionary<int, KeyValuePair<VideoStreamTypes, int>> Formats = new Dictionary<int, KeyValuePair<VideoStreamTypes, int>>
        {
            { 5, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.FLV, 240) },
            { 17, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.Mobile, 144) },
            { 18, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.MP4, 360) },
            { 22, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.MP4, 720) },
            { 34, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.FLV, 360) },
            { 35, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.FLV, 480) },
            { 37, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.MP4, 1080) },
            { 43, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.WebM, 360) },
            { 44, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.WebM, 480) },
            { 45, new KeyValuePair<VideoStreamTypes, int>(VideoStreamTypes.WebM, 720) }
        };

        /// <summary>
        /// One entry of fmt_url_map ("format|stream URL", or the URL alone) as a location. The
        /// player address (jsPlayer) is not needed for these streams.
        /// </summary>
        public static ResourceLocation ParseFmtURL(string fmtUrl, string jsPlayer)
        {
            int bar = fmtUrl.IndexOf('|');
            var location = new ResourceLocation(bar < 0 ? fmtUrl : fmtUrl.Substring(bar + 1))
            {
                ProtocolProviderType = typeof(YouTubeDownloader).AssemblyQualifiedName
            };
            int format;
            KeyValuePair<VideoStreamTypes, int> known;
            if (bar > 0 && int.TryParse(fmtUrl.Substring(0, bar), out format) && Formats.TryGetValue(format, out known))
            {
                location.StreamType = known.Key;
                location.VideoHeight = known.Value;
            }
            return location;
        }

        protected override InitialResourceInfo ReadResourceInfo(ResourceLocation location)
        {
            string page = ReadPage(location.URL);
            Match map = FmtUrlMapRegex.Match(page);
            if (!map.Success || string.IsNullOrEmpty(map.Groups["value"].Value))
                return null;
            string jsPlayer = TextUtil.JustAfter(page, "swfConfig = {\"url\": \"", "\"");
            var info = new InitialResourceInfo
            {
                MappedUrl = new ResourceLocation(location.URL) { ProtocolProviderType = GetType().AssemblyQualifiedName },
                Title = TitleOf(page)
            };
            info.Mirrors.AddRange(WebUtility.UrlDecode(map.Groups["value"].Value).Split(',').Select(m => ParseFmtURL(m, jsPlayer)));
            return info;
        }

        /// <summary>
        /// Reads a video-info answer (a query string with fmt_url_map, title and video_id).
        /// </summary>
        public VideoInfo ParseVideoInfo(string data)
        {
            var values = (data ?? string.Empty).Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.First()[1]));
            string map, title, id;
            if (!values.TryGetValue("fmt_url_map", out map) || string.IsNullOrEmpty(map))
                throw new VideoServerException("The video info gives no video streams");
            values.TryGetValue("title", out title);
            return new VideoInfo
            {
                Mirrors = map.Split(',').Select(m => ParseFmtURL(m, null)).ToArray(),
                MappedURL = values.TryGetValue("video_id", out id) ? new ResourceLocation(WATCH_URL + id) : null,
                Titile = title
            };
        }

        /// <summary>
        /// The watch page of the video that an address names by its video_id (or v) value; the
        /// location itself when it names none.
        /// </summary>
        public ResourceLocation NormalizeURL(ResourceLocation location)
        {
            Match id = Regex.Match(location.URL ?? string.Empty, @"[?&](?:video_id|v)=(?<id>[\w-]+)");
            return id.Success ? new ResourceLocation(WATCH_URL + id.Groups["id"].Value) : location;
        }

        /// <summary>
        /// The watch pages that the playlist page links to, in page order; relative links are read
        /// against the page's address.
        /// </summary>
        public IList<string> GetPlaylistItems(string url)
        {
            var pageUri = new Uri(url);
            string page = Regex.Replace(ReadPage(url), "href=\"(?<link>[^\"]*)\"", m =>
            {
                Uri link;
                return Uri.TryCreate(pageUri, m.Groups["link"].Value, out link) ? "href=\"" + link + "\"" : m.Value;
            });
            return Regex.Matches(page, VideoDownloadExtension.YOUTUBE_VIDEO_EXP).Cast<Match>()
                .Select(m => WATCH_URL + m.Groups["vid"].Value).Distinct().ToList();
        }
    }
}
