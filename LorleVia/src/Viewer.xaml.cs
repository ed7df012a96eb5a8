/*
 * Hosts a window that turns a page URL into playable streams off the UI thread, then points an
 * embedded WebBrowser at a player page built from them. It also defines a slider whose drag
 * tooltip shows volume relative to a normal level. On Loaded the window shows a base64 loading
 * image and starts a BackgroundWorker. The worker either resolves mirrors through the download
 * handler that matches the URL, or, for input without an http prefix, splits it into a playlist
 * URL and a site name. The completion handler then runs on the UI thread and reads the fields the
 * worker filled: the title, the mirrors and the flags. From these it picks one branch (playlist
 * page, error page, a live-stream page or a single-video page), and each branch ends by navigating
 * the browser.
 */
using System;
using System.ComponentModel;
using VD.Core.Instrumentation;
using VD.Core;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Windows.Resources;
using System.Windows.Interop;
using VD.Core.Video;
using VD.Core.VideoCaching;
using System.Windows.Controls;
using VD.Core.Video.Impl;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using System.IO;
using ResourceLocation = VD.Core.ResourceLocation;

namespace LorleVia
{
    /// <summary>
    /// VolumeToolTip
    /// </summary>
    public class VolumeToolTip : Slider
    {
        /// <summary>
        /// Cached reference to the tooltip that the base Slider shows while the thumb is dragged;
        /// it is filled lazily by AutoToolTip.
        /// </summary>
        ToolTip _autoToolTip;

        protected override void OnThumbDragStarted(System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // The base call runs first, so the text set below replaces whatever content the base
            // Slider put in its tooltip for the new Value.
            base.OnThumbDragStarted(e);
            FormatAutoToolTipContent();
        }

        protected override void OnThumbDragDelta(System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);
            FormatAutoToolTipContent();
        }

        /// <summary>
        /// Shows the offset from NormalValue as a percentage of NormalValue. For example, with
        /// NormalValue 100, a Value of 150 gives "+50%" and a Value of 50 gives "-50%". A Value
        /// exactly equal to NormalValue shows the localized NormalVolumeLevel string instead.
        /// </summary>
        private void FormatAutoToolTipContent()
        {
            if (this.Value == this.NormalValue)
            {
                AutoToolTip.Content = WPFLocalization.LocExtension.GetString("NormalVolumeLevel");
            }
            else if (this.Value > this.NormalValue)
            {
                // The "+" is added by hand because only negative numbers get a sign when
                // formatted; the else branch relies on the minus sign that formatting already
                // produces.
                AutoToolTip.Content = "+" + ((this.Value - this.NormalValue) * 100.0 / (this.NormalValue)) + "%";
            }
            else
            {
                AutoToolTip.Content = ((this.Value - this.NormalValue) * 100.0 / (this.NormalValue)) + "%";
            }

        }

        private ToolTip AutoToolTip
        {
            get
            {
                // Slider keeps its drag tooltip in a private field, so it is read by reflection.
                // If the base has not created the tooltip yet, the value is null and the lookup is
                // repeated on the next access.
                if (this._autoToolTip == null)
                {
                    FieldInfo fi = typeof(Slider).GetField("_autoToolTip", BindingFlags.Instance | BindingFlags.NonPublic);
                    this._autoToolTip = fi.GetValue(this) as ToolTip;
                }
                return this._autoToolTip;
            }

            set
            {
                this._autoToolTip = value;
            }
        }

        /// <summary>
        /// Slider value treated as 100% volume; every percentage in the tooltip is computed against
        /// it.
        /// </summary>
        public int NormalValue { get; set; }
    }

    /// <summary>
    /// Interaction logic for Viewer.xaml
    /// </summary>
    public partial class Viewer : Window
    {
        static readonly Logger Logger = Logger.Instance;
        /// <summary>
        /// Page URL to resolve. For playlists it starts as "&lt;url&gt;%&lt;sitename&gt;" and the
        /// worker cuts it down to the URL part.
        /// </summary>
        string sourceUrl = String.Empty;
        string _title = String.Empty;
        /// <summary>
        /// Mirrors found by InitVideoUrl on the worker thread; null until then, or when nothing was
        /// found or the item came from the cache.
        /// </summary>
        ResourceLocation[] _mirrors;
        /// <summary>
        /// Set by InitVideoUrl from the handler's name and read only later in the completion
        /// handler, which rewrites the mirror URL's last segment when it is true.
        /// </summary>
        bool isCC;
        bool isDailyMotion;
        /// <summary>
        /// Set by the worker when sourceUrl does not start with "http"; it routes the completion
        /// handler to the playlist page before any mirror handling.
        /// </summary>
        bool isPlaylist;
        string playlistSiteName = String.Empty;
        /// <summary>
        /// A viewer whose VideoUrl is set after it is shown (the stream lookup starts on Loaded).
        /// </summary>
        public Viewer() : this(String.Empty)
        {
        }

        /// <summary>
        /// Can be set after construction because the URL is only read once the Loaded handler
        /// starts the worker.
        /// </summary>
        public string VideoUrl
        {
            get { return sourceUrl; }
            set { sourceUrl = value; }
        }

        public Viewer(string url)
        {
            Logger.Trace("Init Viewer");

            InitializeComponent();
            sourceUrl = url;
            this.Closing += new System.ComponentModel.CancelEventHandler(Viewer_Closing);
            // Keeps the height tied to the width at a 0.64 ratio minus 35 for the frame. For
            // example, a MinWidth of 800 gives a MinHeight of 477.
            this.MinHeight = (this.MinWidth * 0.64) - 35.0;
            this.Height = (this.Width * 0.64) - 35.0;
            // Called right after InitializeComponent. If the browser's COM object does not exist
            // yet, HideScriptErrors retries on the browser's Loaded event.
            HideScriptErrors(this.browser, true);
        }

        string GetBase64LoadingImage()
        {
            Uri resourceUri = new Uri("pack://application:,,,/TelmeLin4;component/img/gui/preload.png");
            string imageBase64 = String.Empty;

            // Reads the whole embedded PNG into memory so that it can be inlined as a data URI;
            // the browser then needs no file or network access to show the loading image.
            StreamResourceInfo sri = System.Windows.Application.GetResourceStream(resourceUri);
            using (System.IO.BinaryReader binReader = new System.IO.BinaryReader(sri.Stream))
            {
                imageBase64 = Convert.ToBase64String(binReader.ReadBytes((int)sri.Stream.Length));
            }

            return imageBase64;
        }

        private void Viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(this.browser == null)
            {
                return;
            }

            try
            {
                // Passes the new height and width to a doResize function in the current page.
                // Pages that lack this function, such as the loading image page, throw, and that
                // exception is swallowed here.
                this.browser.InvokeScript("doResize", new object[] { e.NewSize.Height, e.NewSize.Width });
            }
            catch (Exception e2)
            {
                string s = e2.Message;
            }
        }

        private void Viewer_Closing(object sender, CancelEventArgs e)
        {
            if (this.browser != null)
            {
                // Replaces the player page with an empty document before the control is disposed,
                // so the player page is unloaded first.
                this.browser.NavigateToString("<html></html>");
                this.browser.Dispose();
            }
        }

        void InitializeMembers(bool pageUrl, string title, string url)
        {
            this.ResizeMode = System.Windows.ResizeMode.CanResize;
            this.Title = "Loading video...";
            this.sourceUrl = url;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string b64Img = GetBase64LoadingImage();
            // Centres the 178x100 image by placing its top-left at 50%/50% and pulling it back by
            // half its size (89 and 50 pixels) with negative margins.
            string htmlImageSrc = "<html style='height:100%;width:100%;margin:0;padding:0;border:0'><head></head><body style='height:100%;width:100%;margin:0;padding:0;border:0'><img style='width:178px;height:100px;position:absolute;top:50%;left:50%;margin-left:-89px;margin-top:-50px;' src = 'data:image/png;base64," + b64Img + "' alt = '' /></body></html>";
            this.browser.NavigateToString(htmlImageSrc);

            // The lookup can hit the network, so it runs in DoWork on a pool thread.
            // RunWorkerCompleted is raised back on the UI thread, where the browser can be
            // touched.
            System.ComponentModel.BackgroundWorker bwo = new BackgroundWorker();
            bwo.DoWork += new DoWorkEventHandler(backgroundVideoUrlRetriever_DoWork);
            bwo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundVideoUrlRetriever_RunWorkerCompleted);
            bwo.WorkerSupportsCancellation = true;
            bwo.WorkerReportsProgress = true;
            bwo.RunWorkerAsync();
        }

        /// <summary>
        /// UTF-8 bytes turned into standard base64; for example, "abc" becomes "YWJj". Used for the
        /// query values that the player pages expect base64-encoded.
        /// </summary>
        string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Prefers a 480-line mirror, then a 360-line one, and otherwise the last mirror in the
        /// array. It is only reached after the completion handler has ruled out a null or empty
        /// array, so the last-element fallback always has an element.
        /// </summary>
        string ChooseTwitchMirror()
        {
            if (this._mirrors == null)
            {
                return String.Empty;
            }

            ResourceLocation rl = _mirrors.FirstOrDefault(m => m.VideoHeight == 480);
            if(rl == null)
            {
                rl = _mirrors.FirstOrDefault(m => m.VideoHeight == 360);
            }

            if(rl == null)
            {
                rl = _mirrors[_mirrors.Length - 1];
            }

            return rl.URL;
        }

        private void BackgroundVideoUrlRetriever_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // _title was filled by the worker, or keeps its initial empty value when the playlist
            // path ran instead.
            this.Title = _title;
            string host = string.Empty;

            try
            {
                Uri myUri = new Uri(this.sourceUrl);
                host = System.Net.WebUtility.UrlEncode(myUri.Host).ToLower().Replace("www.", String.Empty);
            }
            catch (Exception e2)
            {

            }

            // The playlist case is checked before any mirror logic, because the worker never sets
            // _mirrors for playlists.
            if (isPlaylist == true && !String.IsNullOrEmpty(playlistSiteName) && !String.IsNullOrEmpty(sourceUrl))
            {
                string resultScript = "https://videoplayer.example/tabs/search/player/playlist.php?playlist=" + Base64Encode(sourceUrl) + "&sitename=" + Base64Encode(playlistSiteName) + "&host=" + host;
                try
                {
                    this.browser.Navigate(resultScript);
                }
                catch(Exception e3)
                {

                }
                return;
            }

            string errorHtml = string.Empty;
            string url = "https://videoplayer.example/tabs/search/player/single.php?url={0}&mime={1}&thumb={2}";
            string redirectUrl = string.Empty;

            // Reached when resolution failed, when the handler found nothing, or when the item was
            // a cache hit; in each of these cases _mirrors was left null.
            if (this._mirrors == null || this._mirrors.Length == 0)
            {
                errorHtml = "<html style='height:100%;width:100%;margin:0;padding:0;border:0'><head></head><body style='height:100%;width:100%;margin:0;padding:0;border:0'><div style='width:350px;height:100px;font-family:Arial;position:absolute;top:50%;left:50%;margin-left:-189px;margin-top:-50px;' >We are sorry but this video cannot be neither previewed nor downloaded. Please try another video!</div></body></html>";
                this.browser.NavigateToString(errorHtml);
                return;
            }
            else
            {
                ResourceLocation audioRes = this._mirrors.FirstOrDefault(m => m.AudioOnly == true);
                ResourceLocation videoRes = this._mirrors.FirstOrDefault(m => m.AudioOnly == false);
                // When both kinds exist, audio-only mirrors are dropped so that _mirrors[0] is a
                // video stream. A list with only audio-only entries is kept as it is.
                if (audioRes != null && videoRes != null)
                {
                    this._mirrors = this._mirrors.Where(m => m.AudioOnly == false).ToArray();
                }
            }

            // These flags look at _mirrors[0] or at sourceUrl and are tested in a fixed order. The
            // manifest check must come before the general "googlevideo.com/" test further down,
            // which a manifest URL would also match and which leads to the single-video page
            // instead of the live-stream one.
            bool isGoogleVideoStream = this._mirrors[0].URL.Contains("manifest.googlevideo.com");
            bool isPeriscopeStream = this._mirrors[0].URL.Contains("periscope.tv/");
            bool isTwitchStream = this.sourceUrl.Contains("twitch.tv/");
            bool isShowRoomStream = this.sourceUrl.Contains("showroom-live.com/");
            bool isSoundCloud = this.sourceUrl.Contains("cf-media.sndcdn.com/");

            if (isTwitchStream)
            {
                string qM = ChooseTwitchMirror();
                // Uses the mirror picked by ChooseTwitchMirror, but the thumbnail comes from the
                // second mirror.
                string twitchLive = "https://videoplayer.example/tabs/search/player/livestream.php?url=" + System.Net.WebUtility.UrlEncode(qM) + "&sitename=" + Base64Encode("twitch") + "&mime=" + Base64Encode("application/x-mpegURL") + "&thumb=" + System.Net.WebUtility.UrlEncode(_mirrors[1].ThumbnailUrl) + "&host=" + host;
                try
                {
                    this.browser.Navigate(twitchLive);
                }
                catch (Exception e2)
                {

                }
                return;
            }

            if (isGoogleVideoStream)
            {
                string gvLive = "https://videoplayer.example/tabs/search/player/livestream.php?url=" + System.Net.WebUtility.UrlEncode(this.sourceUrl) + "&sitename=" + Base64Encode("youtube") + "&host=" + host;
                try
                {
                    this.browser.Navigate(gvLive);
                }
                catch (Exception e2)
                {

                }
                return;
            }

            if (isPeriscopeStream)
            {
                string pLive = "https://videoplayer.example/tabs/search/player/livestream.php?url=" + System.Net.WebUtility.UrlEncode(this._mirrors[0].URL) + "&sitename=" + Base64Encode("periscope") + "&mime=" + Base64Encode("application/x-mpegURL") + "&thumb=" + System.Net.WebUtility.UrlEncode(_mirrors[0].ThumbnailUrl) + "&host=" + host;
                // Cookies, when the mirror carries any, are passed along base64-encoded as an
                // extra query parameter.
                if (!string.IsNullOrEmpty(_mirrors[0].RawCookies))
                {
                    pLive = pLive + "&cookies=" + Base64Encode(_mirrors[0].RawCookies);
                }
                try
                {
                    this.browser.Navigate(pLive);
                }
                catch (Exception e2)
                {

                }
                return;
            }

            if (isShowRoomStream)
            {
                string showroomLive = "https://videoplayer.example/tabs/search/player/livestream.php?url=" + System.Net.WebUtility.UrlEncode(this._mirrors[0].URL) + "&sitename=" + Base64Encode("showroom") + "&mime=" + Base64Encode("application/x-mpegURL") + "&thumb=" + System.Net.WebUtility.UrlEncode(_mirrors[0].ThumbnailUrl) + "&host=" + host;
                try
                {
                    this.browser.Navigate(showroomLive);
                }
                catch (Exception e2)
                {

                }
                return;
            }

            if (this._mirrors[0].URL.Contains("googlevideo.com/"))
            {
                string gooVid = "https://videoplayer.example/tabs/search/player/single.php?url=" + System.Net.WebUtility.UrlEncode(sourceUrl) + "&sitename=" + Base64Encode("youtube") + "&host=" + host;
                try
                {
                    this.browser.Navigate(gooVid);
                }
                catch (Exception e2)
                {

                }
                return;
            }
            else
            {
                // Default is the first mirror. For the DailyMotion flag the mirror with
                // VideoStreamQuality 1 is preferred, and the last mirror is used if there is none.
                ResourceLocation resourceLoc = this._mirrors[0];
                if (isDailyMotion)
                {
                    resourceLoc = _mirrors.FirstOrDefault(m => m.VideoStreamQuality == 1);
                    if (resourceLoc == null)
                    {
                        resourceLoc = this._mirrors[this._mirrors.Length - 1];
                    }
                }

                string thumbnailPoster = String.Empty;
                if (!string.IsNullOrEmpty(resourceLoc.ThumbnailUrl))
                {
                    thumbnailPoster = Base64Encode(resourceLoc.ThumbnailUrl);
                }

                string mimeTypeVideo = "video/mp4";
                // Rtmp and F4M locations are tested by type before the stream type is used. Stream
                // types not listed in the switch keep the "video/mp4" default, and MP4 becomes
                // "audio/mpeg" when the mirror is audio-only.
                VideoStreamTypes of = resourceLoc.StreamType;
                if (resourceLoc is RtmpResourceLocation)
                {
                    mimeTypeVideo = "rtmp/mp4";
                }
                else if(resourceLoc is F4MResourceLocation)
                {
                    mimeTypeVideo = "application/x-mpegURL";
                }
                else 
                {
                    switch (of)
                    {
                        case VideoStreamTypes.FLV:
                            mimeTypeVideo = "video/x-flv";
                            break;
                        case VideoStreamTypes.WebM:
                            mimeTypeVideo = "video/webm";
                            break;
                        case VideoStreamTypes.Mobile:
                            mimeTypeVideo = "video/3gpp";
                            break;
                        case VideoStreamTypes.MP4:
                            mimeTypeVideo = resourceLoc.AudioOnly == true ? "audio/mpeg" : "video/m4v";
                            break;
                        case VideoStreamTypes.MP3:
                            mimeTypeVideo = "audio/mpeg";
                            break;
                    }

                }

                string mirrorUrl = resourceLoc.URL;

                if (this.isCC)
                {
                    string scheme = TextUtil.JustAfter(mirrorUrl, "//");
                    string domain = TextUtil.JustBefore(mirrorUrl, "//");
                    string[] parts = mirrorUrl.Split(Convert.ToChar("/"));
                    int lastIndex = parts.Length;
                    parts[lastIndex - 1] = "mp4:" + parts[lastIndex - 1];
                    string filePatch = String.Empty;
                    int index = 0;
                    foreach (string part in parts)
                    {
                        if (index > 0)
                        {
                            filePatch += "/" + part;
                        }
                        index++;
                    }
                    mirrorUrl = domain + filePatch;
                }

                // The availability probe is skipped for Rtmp and F4M locations. It checks the
                // mirror's original URL, not the one rewritten above.
                if (!(resourceLoc is RtmpResourceLocation) && !(resourceLoc is F4MResourceLocation) && !BaseVideoDownloader.IsDownloadLinkValid(resourceLoc.URL))
                {
                    errorHtml = "<html style='height:100%;width:100%;margin:0;padding:0;border:0'><head></head><body style='height:100%;width:100%;margin:0;padding:0;border:0'><div style='width:350px;height:100px;font-family:Arial;position:absolute;top:50%;left:50%;margin-left:-189px;margin-top:-50px;' >We are sorry but this video is not available in your region. Please try another video!</div></body></html>";
                    this.browser.NavigateToString(errorHtml);
                    return;
                }

                string encodedUrl = System.Net.WebUtility.UrlEncode(mirrorUrl);
                string encodedMimeType = Base64Encode(mimeTypeVideo);
                string encondedSitename = Base64Encode(TextUtil.JustBefore(host, "."));

                // Fills the single.php template: {0} is the URL-encoded mirror, {1} is the base64
                // MIME type, and {2} is the base64 thumbnail, or empty when the mirror has none.
                redirectUrl = string.Format(url, encodedUrl, encodedMimeType, thumbnailPoster);
                if (isDailyMotion)
                {
                    redirectUrl = redirectUrl + "&sitename=" + Base64Encode("dailymotion") + "&host=" + host;
                }
                else if (isSoundCloud)
                {
                    redirectUrl = redirectUrl + "&sitename=" + Base64Encode("soundcloud") + "&host=" + host;
                }
                else
                {
                    // For every other site, the site name sent is the base64 of the part of the
                    // host that TextUtil.JustBefore returns for ".".
                    redirectUrl = redirectUrl + "&sitename=" + encondedSitename + "&host=" + host;
                }

                try
                {
                    this.browser.Navigate(redirectUrl);
                }
                catch (Exception e2)
                {

                }
                return;
            }
        }

        /// <summary>
        /// Reaches the private ActiveX object behind the WPF WebBrowser by reflection and sets its
        /// Silent property through late binding, which controls whether script error dialogs are
        /// shown. If the field is missing, nothing is done.
        /// </summary>
        void HideScriptErrors(WebBrowser wb, bool hide)
        {
            var fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null) return;
            var objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null)
            {
                // The COM object is created later in the control's lifetime, so the same call is
                // queued for the browser's Loaded event.
                wb.Loaded += (o, s) => HideScriptErrors(wb, hide); //In case we are to early
                return;
            }
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide });
        }

        private void backgroundVideoUrlRetriever_DoWork(object sender, DoWorkEventArgs e)
        {
            //if full url (with http or https OR type number, the second choice is for playlist sites
            if (sourceUrl.StartsWith("http"))
            {
                // Writes _title and _mirrors straight from the worker thread. The completion
                // handler reads them only after DoWork has finished. The returned status is not
                // used.
                InitVideoUrl(this.sourceUrl, out _title, out _mirrors);
            }
            else
            {
                this.isPlaylist = true;
                // Non-http input is expected as "<url>%<sitename>"; the part after the first '%'
                // is lowercased and becomes the site name.
                string[] slices = this.sourceUrl.Split(Convert.ToChar("%"));
                this.sourceUrl = slices[0];
                this.playlistSiteName = slices[1].ToLower();
            }
        }

        private void controlVideo_SourceInitialized(object sender, EventArgs e)
        {
            // SourceInitialized fires once the window handle exists, which is when the
            // aspect-ratio helper can hook the window.
            WindowAspectRatio.Register(sender as System.Windows.Window);
        }

        /// <summary>
        /// Init video url
        /// </summary>
        /// <param name="url"></param>
        /// <param name="title"></param>
        /// <param name="mirrors"></param>
        /// <returns>0 - error
        /// 2 - success
        /// 3 - found in cache</returns>
        int InitVideoUrl(string url, out string title, out ResourceLocation[] mirrors)
        {
            // Defaults that are returned when no handler matches or when any step throws: the
            // title "Play video", null mirrors and status 0.
            title = "Play video";
            mirrors = null;
            int status = 0;

            try
            {
                VideoDownloadHandler del = VideoDownloadExtension.GetHandlerByURL(url);
                if (del != null)
                {
                    // The handler's ToString text is what selects the site-specific flags that the
                    // completion handler uses later.
                    if (del.ToString() == "ComedyCentral" || del.ToString() == "MTV")
                    {
                        this.isCC = true;
                    }
                    else if (del.ToString() == "DailyMotion")
                    {
                        this.isDailyMotion = true;
                    }

                    ResourceLocation rlocation = new ResourceLocation(url);
                    rlocation.ProtocolProviderType = del.Type.AssemblyQualifiedName;
                    // The cache is keyed by the page URL and the quality of a freshly built
                    // location. On a hit only the caption is taken and status becomes 3, while
                    // mirrors stays null.
                    VideoCacheItem vci = VideoCache.Instance.GetCacheItem(rlocation.URL, (VideoQuality)rlocation.VideoStreamQuality);
                    if (vci == null)
                    {
                        VD.Core.Video.Impl.BaseVideoDownloader bvd = (BaseVideoDownloader)Activator.CreateInstance(del.Type);
                        InitialResourceInfo iri = bvd.GetInitialResourceInfo(rlocation, false, false, false, false);
                        // A result only counts as success (status 2) when the downloader returns a
                        // mapped URL that is not blank.
                        if (iri != null && iri.MappedUrl != null && !string.IsNullOrWhiteSpace(iri.MappedUrl.URL))
                        {
                            status = 2;
                            title = iri.Title;

                            if (bvd is YouTubeDownloader)
                            {
                                // For this downloader, only mirrors whose URL contains "video/mp4"
                                // and that are not video-only are kept. If none remain, the single
                                // mapped URL is used instead.
                                mirrors = iri.Mirrors.Where(m => m.URL.Contains("video/mp4") && !m.VideoOnly).ToArray<ResourceLocation>();
                                if (mirrors == null || mirrors.Length == 0)
                                {
                                    mirrors = new ResourceLocation[] { iri.MappedUrl };
                                }
                            }
                            else
                            {
                                // Other downloaders pass their mirror list through unchanged, or
                                // fall back to the mapped URL when the list is null or empty.
                                if (iri.Mirrors == null || iri.Mirrors.Count == 0)
                                {
                                    mirrors = new ResourceLocation[] { iri.MappedUrl };
                                }
                                else
                                {
                                    mirrors = iri.Mirrors.ToArray<ResourceLocation>();
                                }
                            }
                        }
                    }
                    else
                    {
                        title = vci.Caption;
                        status = 3;
                    }
                }
            }
            catch (Exception e2)
            {

            }

            return status;
        }
    }
}
