namespace VD.Core
{
    /// <summary>
    /// An RTMP stream seen while the user watched a page: the page and its title, whose download
    /// the main window asks with the stream's rtmpdump parameters.
    /// </summary>
    public class RtmpCapturedData
    {
        public string PageUrl { get; set; }

        public string Title { get; set; }
    }
}
