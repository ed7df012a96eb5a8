using System;
using System.Collections.Generic;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// Reads YouTube watch pages: the player settings' fmt_url_map gives the streams, the title
    /// meta tag the title.
    /// </summary>
    public class YouTubeDownloader : BaseVideoDownloader, IVideoInfoAnalyzer, IURLNormalizer, IPlaylistDownloader
    {
        /// <summary>
        /// One entry of fmt_url_map ("format|stream URL") as a location.
        /// </summary>
        public static ResourceLocation ParseFmtURL(string fmtUrl, string jsPlayer)
        {
            throw new NotImplementedException();
        }

        public VideoInfo ParseVideoInfo(string data)
        {
            throw new NotImplementedException();
        }

        public ResourceLocation NormalizeURL(ResourceLocation location)
        {
            throw new NotImplementedException();
        }

        public IList<string> GetPlaylistItems(string url)
        {
            throw new NotImplementedException();
        }
    }
}
