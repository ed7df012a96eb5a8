using System;

namespace VD.Core.Video
{
    /// <summary>
    /// A site the program downloads from: its name and the BaseVideoDownloader type that reads
    /// its pages.
    /// </summary>
    public class VideoDownloadHandler
    {
        public VideoDownloadHandler(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A site whose playlists the program reads: Type is an IPlaylistDownloader.
    /// </summary>
    public class PlaylistDownloadHandler
    {
        public PlaylistDownloadHandler(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
