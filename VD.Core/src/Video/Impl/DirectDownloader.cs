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
                StreamType = VideoDownloadExtension.GetStreamType(Path.GetExtension(path)) ?? VideoStreamTypes.MP4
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
    }
}
