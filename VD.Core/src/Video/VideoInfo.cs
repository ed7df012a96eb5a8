using System;
using System.Collections.Generic;

namespace VD.Core.Video
{
    /// <summary>
    /// What a site says about a video: its streams (mirrors), the page they belong to and its
    /// title (the proxy extension's view).
    /// </summary>
    public class VideoInfo
    {
        public ResourceLocation[] Mirrors { get; set; }

        public ResourceLocation MappedURL { get; set; }

        public string Titile { get; set; }
    }

    /// <summary>
    /// What a handler finds on a video page: the page (MappedUrl), its title and duration
    /// ("h:m:s") and the streams (Mirrors).
    /// </summary>
    public class InitialResourceInfo
    {
        public InitialResourceInfo()
        {
            Mirrors = new List<ResourceLocation>();
        }

        public ResourceLocation MappedUrl { get; set; }

        public string Title { get; set; }

        public string Duration { get; set; }

        public List<ResourceLocation> Mirrors { get; set; }
    }

    /// <summary>
    /// Reads the answer of a site's video-info request.
    /// </summary>
    public interface IVideoInfoAnalyzer
    {
        VideoInfo ParseVideoInfo(string data);
    }

    /// <summary>
    /// Gives the page address of a video from another address of it (e.g. an info request).
    /// </summary>
    public interface IURLNormalizer
    {
        ResourceLocation NormalizeURL(ResourceLocation location);
    }

    /// <summary>
    /// Gives the video page addresses of a playlist.
    /// </summary>
    public interface IPlaylistDownloader
    {
        IList<string> GetPlaylistItems(string url);
    }
}
