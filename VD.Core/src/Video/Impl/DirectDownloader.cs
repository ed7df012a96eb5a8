using System;
using System.IO;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// A link straight to a media file: the link is the one stream, its file name the title.
    /// </summary>
    public class DirectDownloader : BaseVideoDownloader
    {
        protected override InitialResourceInfo ReadResourceInfo(ResourceLocation location)
        {
            string path = new Uri(location.URL).AbsolutePath;
            var stream = new ResourceLocation(location.URL)
            {
                ProtocolProviderType = GetType().AssemblyQualifiedName,
                StreamType = StreamTypeOf(Path.GetExtension(path))
            };
            stream.AudioOnly = stream.StreamType == VideoStreamTypes.MP3 || path.EndsWith(".m4a", StringComparison.OrdinalIgnoreCase);
            var info = new InitialResourceInfo
            {
                MappedUrl = stream,
                Title = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(path))
            };
            info.Mirrors.Add(stream);
            return info;
        }

        private static VideoStreamTypes StreamTypeOf(string extension)
        {
            switch (extension.ToLowerInvariant())
            {
                case ".flv": return VideoStreamTypes.FLV;
                case ".webm": return VideoStreamTypes.WebM;
                case ".3gp": return VideoStreamTypes.Mobile;
                case ".mp3": return VideoStreamTypes.MP3;
                default: return VideoStreamTypes.MP4;
            }
        }
    }
}
