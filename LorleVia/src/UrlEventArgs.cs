using System;
using VD.Core;

namespace LorleVia
{
    /// <summary>
    /// Names the page or video a panel asks the main window to play, browse or forget.
    /// </summary>
    public class UrlEventArgs : EventArgs
    {
        public UrlEventArgs()
        {
        }

        public UrlEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; set; }
    }

    /// <summary>
    /// A download that a panel asks the main window to start. UserData holds the title, or the
    /// captured RTMP data when IsRTMPDownload is set.
    /// </summary>
    public class DownloadEventArgs : UrlEventArgs
    {
        public object UserData { get; set; }
        public bool SilentDownload { get; set; }
        public string DefaultFolder { get; set; }
        public DownloadStartNotification DownloadStartNotification { get; set; }
        public VideoConversionProfile ConversionProfile { get; set; }
        public bool IsAutomaicDownloadTask { get; set; }
        public bool IsRTMPDownload { get; set; }
    }
}
