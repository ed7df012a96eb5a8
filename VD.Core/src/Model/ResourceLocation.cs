using System;

namespace VD.Core
{
    /// <summary>
    /// Where a video or one of its streams is found: the address and what the site tells about
    /// the stream.
    /// </summary>
    [Serializable]
    public class ResourceLocation
    {
        public ResourceLocation()
        {
        }

        public ResourceLocation(string url)
        {
            URL = url;
        }

        public string URL { get; set; }

        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// The assembly-qualified name of the handler type that reads this location.
        /// </summary>
        public string ProtocolProviderType { get; set; }

        public VideoStreamTypes StreamType { get; set; }

        public int VideoHeight { get; set; }

        public int VideoStreamQuality { get; set; }

        public bool AudioOnly { get; set; }

        public bool VideoOnly { get; set; }

        /// <summary>The cookies the stream asks, as a Cookie header holds them (001's viewer hands them on).</summary>
        public string RawCookies { get; set; }

        public override string ToString()
        {
            return URL;
        }
    }

    /// <summary>
    /// A stream read by rtmpdump.
    /// </summary>
    [Serializable]
    public class RtmpResourceLocation : ResourceLocation
    {
    }

    /// <summary>
    /// A stream given by an F4M (HTTP dynamic streaming) manifest.
    /// </summary>
    [Serializable]
    public class F4MResourceLocation : ResourceLocation
    {
    }
}
