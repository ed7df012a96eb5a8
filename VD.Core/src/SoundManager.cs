using System.Media;

namespace VD.Core
{
    /// <summary>
    /// The sounds played when a download or a conversion completes and when an error occurs
    /// (made from the sound settings by the main window).
    /// </summary>
    public class SoundManager
    {
        private static readonly SoundManager instance = new SoundManager();

        public static SoundManager Instance
        {
            get { return instance; }
        }

        public SoundPlayer DownloadCompletedSound { get; set; }

        public SoundPlayer ConversionCompletedSound { get; set; }

        public SoundPlayer ErrorOccurredSound { get; set; }
    }
}
