namespace VD.Core
{
    /// <summary>
    /// The output format of one identity of the profile tree: the container (FileFormat, the
    /// target file's extension), the picture size and, for sound, the bit rate. An empty
    /// FileFormat keeps the file as downloaded. The entries ship with VD.Core
    /// (VideoConversion/ConversionProfiles.txt); ConversionProfileManager hands out one shared
    /// instance per identity.
    /// </summary>
    public class VideoConversionProfile
    {
        public string Identity { get; set; }

        /// <summary>
        /// The extension of the converted file, with its dot (".mp4"); empty: no conversion.
        /// </summary>
        public string FileFormat { get; set; }

        /// <summary>
        /// The picture size of the converted file; 0 keeps the source's.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// The converted file holds the sound alone.
        /// </summary>
        public bool AudioOnly { get; set; }

        /// <summary>
        /// The sound's bit rate in kbit/s; 0 leaves it to ffmpeg.
        /// </summary>
        public int AudioBitrate { get; set; }

        /// <summary>
        /// A download with this profile is converted once it completes.
        /// </summary>
        public bool RequiresConversion
        {
            get { return !string.IsNullOrEmpty(FileFormat); }
        }

        /// <summary>
        /// The site stream type that is already in the profile's container (mp4, flv, webm, 3gp,
        /// mp3); null for the others.
        /// </summary>
        public VideoStreamTypes? PreferedStreamType
        {
            get { return Video.VideoDownloadExtension.GetStreamType(FileFormat); }
        }

        public override string ToString()
        {
            return Identity;
        }
    }
}
