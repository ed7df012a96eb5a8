/*
 * Routes events from the main window's panels, the tray balloon, the clipboard, the settings
 * window, the file watcher and the updater into download, playback, settings and update actions.
 * Download requests from panels, the clipboard and the file watcher all end in the Download
 * overloads, which pick a conversion profile (the one passed in, else the panel's selected one)
 * and queue a task on downloadViewModel. ApplyUrl and AutoUpdate record what the last tray balloon
 * was about in oldClipboard, rssBaloonClicked, rssHandler and updateNotificationBaloonDisplayed,
 * and notifyIcon_BalloonTipClicked reads those fields to decide what a click does. The update path
 * runs AutoUpdate or IsNewVersionAvailable, then DoUpdate, then UpdateWindow, then
 * updateWindow_UpdateCompleted, which sets VDApp.RunOnExit and closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

using VD.Core.Instrumentation;
using VD.Core.VideoConversion;
using VD.Core.Video;
using VD.Core.Tasks;
using VD.Core.FileCaching;
using VD.Core.Utils;
using VD.Core.Settings;
using VD.Core.Video.RTMP;
using System.Windows.Input;
using WPFLocalization;
using WPFMessageBox;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TelmeLin.Tracking;
using VD.Core.Streaming;
using RalveVo;
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Windows.Controls;
using VD.Core.ErrorManagement;
using VD.Core;
using System.Windows.Documents;
using System.Windows.Interop;
using VD.Core.Browser.Cache;
using VD.Core.AutoUpdate;
using LorleVia;
using System.Threading;
using LorleVia.utils;
using LorleVia.Controls.Facebook;
using LorleVia.Controls.YouTube;
using LorleVia.ViewModel;
using TelmeLin.FileWatcher;
using VD.Core.Video.Impl;


namespace TelmeLin
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Main : Window
    {
        private VD.Core.Browser.Cache.ICache ApplicationFileCache { get; set; }

        #region main panel events handling

        /// <summary>
        /// Handles the BalloonTipClicked event of the nootifyIcon control.
        /// Shows notification to the user if new application version found.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_BalloonTipClicked");
            // A click made with the right mouse button held is ignored; Control.MouseButtons reads
            // the button state at the moment the event is handled.
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
                return;

            // A pending broadcast takes priority over update and RSS handling. The tag is cleared
            // before the message is shown, so a later click cannot replay the same broadcast.
            if (VDApp.NotificationTag is RalveVo.Broadcast)
            {
                var bro = (Broadcast)VDApp.NotificationTag;
                VDApp.NotificationTag = null;
                this.ShowBackMessage(bro);
            }
            else
            {
                // Only AutoUpdate sets this flag to true, when it shows the update balloon, and
                // ApplyUrl resets it when it shows a clipboard balloon. A click therefore starts
                // an update only if the update balloon was the last one shown.
                if (!this.updateNotificationBaloonDisplayed)
                {
                    this.ActivateMainForm(WindowState.Normal);

                    // ApplyUrl sets this when the clipboard held a feed URL. It is reset here, so
                    // a later balloon click does not reopen the RSS settings.
                    if (rssBaloonClicked)
                    {
                        rssBaloonClicked = false;

                        string title = string.Empty;
                        if (rssHandler != null)
                        {
                            // A new downloader instance of the stored handler's type reads the
                            // feed title for oldClipboard, which ApplyUrl saved as the last
                            // accepted clipboard text.
                            title  = ((BaseVideoDownloader)Activator.CreateInstance(rssHandler.Type)).GetRssFeedTitle(oldClipboard);
                        }

                        // If no feed handler is stored, the settings open with an empty title.
                        OpenRssSettingsWithData(oldClipboard, title);
                    }
                }
                else
                    this.DoUpdate(false);
            }
        }

        /// <summary>
        /// Handles the Download event of the panelDownload control.
        /// Performs multiple URLs download or ordinary download according to the settings.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LorleVia.DownloadEventArgs"/> instance containing the event data.</param>
        protected void panel_Download(object sender, DownloadEventArgs e)
        {
            logger.Trace("panel_Download");

            // Only events that carry a single Url are counted; multi-URL events with an empty Url
            // are not tracked.
            if (!string.IsNullOrEmpty(e.Url))
            {
                this.LogDownloadTask(e.Url);
            }
            // There are three paths. RTMP captures go to RtmpDownload. A URL list is either queued
            // one by one (automatic) or handed to DownloadMultipleUrls. A single URL goes to the
            // seven-argument Download.
            if (!e.IsRTMPDownload)
            {
                if (e.Urls != null)
                {
                    // Automatic lists queue each URL with no file dialog and the automatic flag
                    // set. DispatcherHelper.DoEvents is called between items so the window keeps
                    // processing input while a long list is queued.
                    if(e.IsAutomaicDownloadTask)
                    {
                        foreach(string u in e.Urls)
                        {
                            // The `is String` test already rejects null. Any non-string UserData
                            // becomes a null title.
                            string user = (e.UserData is String && e.UserData != null) ? (string)e.UserData : null;
                            // A null or empty DefaultFolder is passed as string.Empty. For
                            // example, a null DefaultFolder becomes "". On this path
                            // SilentDownload is ignored and no dialog is shown.
                            this.Download(u, user, false, !string.IsNullOrEmpty(e.DefaultFolder) ? e.DefaultFolder : string.Empty, e.DownloadStartNotification, e.ConversionProfile, true);
                            DispatcherHelper.DoEvents();
                        }
                    }
                    else
                    {
                        this.DownloadMultipleUrls(e.Urls);
                    }
                }
                else
                {
                    string user = (e.UserData is String && e.UserData != null) ? (string)e.UserData : null;
                    // The file dialog is shown unless the event asks for a silent download.
                    this.Download(e.Url, user, !e.SilentDownload, !string.IsNullOrEmpty(e.DefaultFolder) ? e.DefaultFolder : string.Empty, e.DownloadStartNotification, e.ConversionProfile, e.IsAutomaicDownloadTask);
                }

            }
            else
            {
                // For RTMP events, UserData must hold an RtmpCapturedData, because the direct cast
                // throws for any other type.
                RtmpCapturedData data = (RtmpCapturedData)e.UserData;
                this.RtmpDownload(e.Url, data, false, string.Empty);
            }
        }

        /// <summary>
        /// Sends a "Download task" activity event. The label is the matched handler's name, or its
        /// SiteName when the name equals "videoplex" ignoring case; for example, Name "VideoPlex"
        /// with SiteName "abc" logs "abc". Unmatched URLs log "Unknown".
        /// </summary>
        private void LogDownloadTask(string url)
        {
            VideoDownloadHandler handler = url.GetHandlerByURL();
            if (handler != null)
            {
                string tmp = handler.Name.ToLower() == "videoplex" ? handler.SiteName : handler.Name;
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Activity", "Download task", tmp);
            }
            else
            {
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Activity", "Download task", "Unknown");
            }
        }

        /// <summary>
        /// Handles the Redownload event of the panelDownload control.
        /// Calls own Downloading procedure.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LorleVia.RedownloadEventArgs"/> instance containing the event data.</param>
        protected void panelDownload_Redownload(object sender, RedownloadEventArgs e)
        {
            // An event without a task does nothing.
            if (e.Task != null)
            {
                DownloadTask curTask = e.Task;
                // A canceled task is queued again as a new download of its page URL, with its old
                // file name as the title and the file dialog shown. Tasks in any other status are
                // restarted in place with the new profile.
                if (curTask.Status == VD.Core.Tasks.TaskStatus.Canceled)
                {
                    this.Download(curTask.VideoPageUrl, e.Task.FileName, true, string.Empty, null, e.ConversionProfile, false);
                    return;
                }
                TaskManager.Instance.RestartTask(e.Task, e.ConversionProfile);
            }
        }

        /// <summary>
        /// Handles the Download event of the panelSearch control. Performs
        /// download of some url.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LorleVia.DownloadEventArgs"/> instance containing the event data.</param>
        protected void panelDownload_Download(object sender, DownloadEventArgs e)
        {
            logger.Trace("panelDownload_Download");
            
            // Same string-or-null rule for UserData as in panel_Download.
            string userData = (e.UserData is String && e.UserData != null) ? (string)e.UserData : null;
            this.Download(e.Url, userData, !e.SilentDownload, !string.IsNullOrEmpty(e.DefaultFolder) ? e.DefaultFolder : string.Empty, e.DownloadStartNotification, e.ConversionProfile, e.IsAutomaicDownloadTask);
        }

        /// <summary>
        /// Handles the Play event of the panelSearch control.
        /// Opens video player window to play URL or playlist
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LorleVia.UrlEventArgs"/> instance containing the event data.</param>
        protected void panelSearch_Play(object sender, UrlEventArgs e)
        {
            // Only one Viewer may be open at a time; while one exists, play requests are dropped.
            if (Application.Current.Windows.OfType<Viewer>().Any())
            {
                return;
            }

            Window v = new Window(); 
            // A null or empty playlist name opens a single-video Viewer; otherwise a
            // ViewerPlaylist receives the URL, the name, the video count and the movies.
            if (string.IsNullOrEmpty(e.PlaylistName))
            {
                v = new Viewer(e.Url);
            }
            else
            {
                v= new ViewerPlaylist(e.Url, e.PlaylistName, e.VideosNumber, e.Movies);
            }
            // Setting the owner keeps the viewer above the main window and closes it together with
            // the main window.
            v.Owner = this;
            v.Show();
        }


        /// <summary>
        /// Resolves a page URL to something playable and reports how through the return value. 0
        /// means no handler matched or nothing was resolved; title then stays "Play video",
        /// videoUrl stays the input and mirrors is null. 2 means a downloader mapped the URL, and
        /// videoUrl holds it escaped. 3 means a cached file exists, and videoUrl is its local path.
        /// Any exception is rethrown as TelmeLinException carrying only the original message.
        /// </summary>
        private static int InitVideoUrl(string url, out string title, out string videoUrl, out VD.Core.ResourceLocation[] mirrors)
        {
            title = "Play video";
            videoUrl = url;
            mirrors = null;
            int res = 0;
            try
            {
                VideoDownloadHandler vHandler = url.GetHandlerByURL();
                if (vHandler != null)
                {
                    var resLocation = new VD.Core.ResourceLocation(url) { ProtocolProviderType = vHandler.Type.AssemblyQualifiedName };
                    // The video cache is checked before any network resolution; a hit skips
                    // creating a downloader.
                    var cacheItem = VD.Core.VideoCaching.VideoCache.Instance.GetCacheItem(resLocation.URL, (VD.Core.VideoQuality)resLocation.VideoStreamQuality);
                    if (cacheItem == null)
                    {
                        var loader = (BaseVideoDownloader)Activator.CreateInstance(vHandler.Type);
                        InitialResourceInfo initialInfo = loader.GetInitialResourceInfo(resLocation, false, false, false, false);
                        // The mapped URL must exist and not be blank; otherwise res stays 0 and
                        // the defaults are returned.
                        if (initialInfo != null && initialInfo.MappedUrl != null && !string.IsNullOrWhiteSpace(initialInfo.MappedUrl.URL))
                        {
                            title = initialInfo.Title;
                            // The three branches all return 2 with an escaped URL. Only the last
                            // branch, reached for mapped locations that are neither F4M nor RTMP,
                            // can also fill mirrors.
                            if (initialInfo.MappedUrl is VD.Core.F4MResourceLocation)
                            {
                                res = 2;
                                videoUrl = Uri.EscapeDataString(initialInfo.MappedUrl.URL);
                            }
                            else if (initialInfo.MappedUrl is VD.Core.RtmpResourceLocation)
                            {
                                res = 2;
                                videoUrl = Uri.EscapeDataString(initialInfo.MappedUrl.URL);
                            }
                            else if (initialInfo.MappedUrl != null)
                            {
                                res = 2;
                                videoUrl = Uri.EscapeDataString(initialInfo.MappedUrl.URL); ;

                                if (loader is VD.Core.Video.Impl.YouTubeDownloader)
                                {
                                    // For YouTubeDownloader results, only mirrors whose URL
                                    // contains "video/mp4" and that are not video-only are kept.
                                    mirrors = initialInfo.Mirrors.Where(m => m.URL.Contains("video/mp4") && !m.VideoOnly).ToArray();
                                }
                            }
                        }
                    }
                    else
                    {
                        title = cacheItem.Caption;
                        videoUrl = cacheItem.LocalFile;
                        // Unlike the result-2 paths, the local file path is returned unescaped.
                        res = 3;
                    }
                }
                else
                {
                    logger.Trace("Invalid URL");
                    // An unmatched URL adds an Info entry to the application log with the
                    // localized InvalidURL text and the current time; the method then returns 0.
                    VD.Core.ErrorManagement.LogManager.Instance.Add(new LogItem() { Type = LogItemType.Info, Description = LocExtension.GetString("InvalidURL"), Occured = DateTime.Now });
                }
            }
            catch (Exception ex)
            {
                throw new TelmeLinException(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Opens the settings window on the RSS tab, prefilled with the specified feed data.
        /// </summary>
        /// <param name="url">The feed URL.</param>
        /// <param name="title">The feed title.</param>
        protected void OpenRssSettingsWithData(string url, string title)
        {
            // Same setup as OpenSettings, but it opens on the "tabRss" tab and pre-fills the feed
            // through SetPreData. It has no wait cursor, no exception catch and no task refresh
            // after closing.
            logger.Trace("OpenSettings");
            GAMeasurement.ApplicationTrackManager.Instance.LogScreen("Settings", (int)this.Width, (int)this.Height);

            WindowSettings wSettings = new WindowSettings("tabRss");
            // Each call creates a new window and view model, so handlers attach to that fresh
            // instance, and _settingsViewModel always refers to the most recently opened settings.
            // WindowSettings must supply a SettingsViewModel as its DataContext, because the `as`
            // cast yields null otherwise and the next line would throw.
            _settingsViewModel = wSettings.DataContext as SettingsViewModel;
            wSettings.Owner = this;
            _settingsViewModel.LanguageChanged += new EventHandler(_settingsViewModel_LanguageChanged);
            _settingsViewModel.HistoryCatcherSettingsChanged += new EventHandler(wSettings_HistoryCatcherSettingsChanged);
            _settingsViewModel.YoutubeTokenReceived += new EventHandler(wSettings_YoutubeTokenReceived);
            _settingsViewModel.FacebookTokenReceived += new EventHandler(_settingsViewModel_FacebookTokenReceived);
            _settingsViewModel.YoutubeTokenRevoked += new EventHandler(wSettings_YoutubeTokenRevoked);
            _settingsViewModel.SetPreData(url, title);

            // ShowDialog blocks until the window closes; the language and token events fire while
            // it is still open.
            wSettings.ShowDialog();
        }

        /// <summary>
        /// Handles the TokenReceived event of the settings view model.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _settingsViewModel_FacebookTokenReceived(object sender, EventArgs e)
        {

        }

        void FacebookCookiesWorker_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        void YouTubeCookiesWorker_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        /// <summary>
        /// Handles the LanguageChanged event of the settings view model.
        /// Restarts the application to apply changes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _settingsViewModel_LanguageChanged(object sender, EventArgs e)
        {
            // The button Tag carries the choice: 0 means restart now and 1 means OK. The chosen
            // button comes back in cmb.Result.
            Button restartBtn = new Button() { Tag = (int)0, Content = LocExtension.GetString("RestartNow") };
            Button okBtn = new Button() { Tag = (int)1, Content = LocExtension.GetString("Ok") };
            CustomMessageBox cmb = new CustomMessageBox(LocExtension.GetString("LanguageChange"), new Button[] { restartBtn, okBtn });
            cmb.ShowDialog();
            // A null Result, where no button was chosen, leaves the application running just as OK
            // does.
            if (cmb.Result != null)
            {
                int res = (int)cmb.Result.Tag;
                if (res == (int)0)
                {
                    // RelaunchAllowed is saved to settings before the restart, so the flag is
                    // already persisted when the new process starts.
                    ApplicationSettings.Instance.RelaunchAllowed = true;
                    ApplicationSettings.Instance.Save();

                    // Application.Restart starts a new process. The WPF Shutdown call that follows
                    // ends this one, because the Windows Forms restart only closes Windows Forms
                    // windows.
                    System.Windows.Forms.Application.Restart();
                    Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Opens the settings window and makes it's layout according to the specified tab.
        /// </summary>
        /// <param name="tabName">Name of the tab item which should be initially displayed.</param>
        protected void OpenSettings(string tabName)
        {
            // The wait cursor is restored in the finally block on every path. The empty catch
            // swallows any failure while building or showing the settings window.
            this.Cursor = Cursors.Wait;
            try
            {
                logger.Trace("OpenSettings");
                GAMeasurement.ApplicationTrackManager.Instance.LogScreen("Settings", (int)this.Width, (int)this.Height);

                WindowSettings wSettings = new WindowSettings(tabName);
                _settingsViewModel = wSettings.DataContext as SettingsViewModel;
                wSettings.Owner = this;
                _settingsViewModel.LanguageChanged +=new EventHandler(_settingsViewModel_LanguageChanged);
                _settingsViewModel.HistoryCatcherSettingsChanged += new EventHandler(wSettings_HistoryCatcherSettingsChanged);
                _settingsViewModel.YoutubeTokenReceived += new EventHandler(wSettings_YoutubeTokenReceived);
                _settingsViewModel.YoutubeTokenRevoked += new EventHandler(wSettings_YoutubeTokenRevoked);
                _settingsViewModel.FacebookTokenReceived += new EventHandler(_settingsViewModel_FacebookTokenReceived);

                wSettings.ShowDialog();

                // Runs only after the modal dialog returns. It assigns the same StatusInfo string
                // to every task in VMDownloadTab, so any logic in the StatusInfo setter runs once
                // per task.
                foreach (DownloadTaskViewModel task in this.VMDownloadTab.Tasks)
                {
                    task.Task.StatusInfo = "dummy";
                }
                
            }
            catch
            {}
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        void wSettings_YoutubeTokenReceived(object sender, EventArgs e)
        {
            // Turns YouTube integration on in the search panel when a token arrives; the revoked
            // handler below turns it off.
            _searchPanelViewModel.YoutubeIntegrationChanged(true);
        }

        void wSettings_YoutubeTokenRevoked(object sender, EventArgs e)
        {
            _searchPanelViewModel.YoutubeIntegrationChanged(false);
        }

        /// <summary>
        /// Handles the rss feeds changed event of the wSettings.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void wSettings_FeedsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the history catcher settings changed event of the wSettings.
        /// Applies the new history catcher settings.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void wSettings_HistoryCatcherSettingsChanged(object sender, EventArgs e)
        {
            // Delegates to the App instance; Application.Current must be an App, or the cast
            // throws.
            logger.Trace("wSettings_HistoryCatcherSettingsChanged");
            ((App)Application.Current).ProcessHistoryCatcherSettings();

        }

        


        /// <summary>
        /// Runs only when monitorClipboard is true. Text is accepted only if it differs from
        /// oldClipboard (ignoring case) and parses as an absolute http or https URI. The
        /// video-handler check and the feed-handler check are independent, so one URL can trigger
        /// both. Any exception, such as a clipboard read failure, is swallowed and leaves
        /// oldClipboard unchanged.
        /// </summary>
        private void ApplyUrl(bool monitorClipboard)
        {
            if (monitorClipboard)
            {
                try
                {
                    if (Clipboard.ContainsText()) 
                    {
                        string clipboardText = Clipboard.GetText();

                        bool ok = (clipboardText != null && !clipboardText.Equals(this.oldClipboard, StringComparison.OrdinalIgnoreCase));
                        if (ok)
                        {
                            // validate for good URL
                            Uri tmp;
                            ok = Uri.TryCreate(clipboardText, UriKind.Absolute, out tmp) && (tmp.Scheme == Uri.UriSchemeHttp || tmp.Scheme == Uri.UriSchemeHttps);
                        }

                        if (ok)
                        {
                            VideoDownloadHandler handler = clipboardText.GetHandlerByURL();
                            if (handler != null)
                            {
                                // Settings choose among three modes. Without immediate download,
                                // only a balloon is shown (if enabled). With immediate download
                                // and save confirmation, the main download button click is
                                // simulated. Otherwise the URL is downloaded silently and the
                                // window is restored.
                                if (ApplicationSettings.Instance.DownloadURLImmediately == false)
                                {
                                    logger.Trace(String.Format("ApplyUrl url={0}", clipboardText));
                                    // Reset so that a click on this clipboard balloon is not
                                    // treated as a request to start an update.
                                    this.updateNotificationBaloonDisplayed = false;
                                    if (ApplicationSettings.Instance.ShowNotificationClipboardUrl == true)
                                    {
                                        VDApp.DisplayBalloonTip(LocExtension.GetString("URLToClipboard"),
                                            LocExtension.GetString("ClickToBaloonTip"), System.Windows.Forms.ToolTipIcon.Info);
                                    }
                                }
                                else if (ApplicationSettings.Instance.ShowSaveConfirmation == true)
                                {
                                    this.downloadViewModel.MainButtonClick_Handler(this, new RoutedEventArgs());
                                }
                                else
                                {
                                    this.DownloadSilently(clipboardText);
                                    this.ActivateMainForm(WindowState.Normal);
                                }

                                var newItem = new LorleVia.ViewModel.DetectedItemViewModel()
                                {
                                    Url = clipboardText
                                };
                                // The URL is inserted at index 0 so the newest detection lists
                                // first; this happens in all three modes.
                                this.downloadViewModel.DetectedUrls.Insert(0, newItem);
                            }

                            // The feed check runs even when a video handler already matched.
                            handler = clipboardText.GetHandlerFeedByURL();
                            if (handler != null)
                            {
                                logger.Trace(String.Format("ApplyUrl feedUrl={0}", clipboardText));
                                this.updateNotificationBaloonDisplayed = false;
                                
                                // The flag is set whether or not the balloon is enabled, so the
                                // next balloon click of any kind opens the RSS settings for
                                // oldClipboard.
                                rssBaloonClicked = true;
                                rssHandler = handler;

                                if (ApplicationSettings.Instance.ShowNotificationClipboardUrl == true)
                                {
                                    VDApp.DisplayBalloonTip(LocExtension.GetString("URLToClipboard"),
                                        LocExtension.GetString("ClickToBaloonFeedTip"), System.Windows.Forms.ToolTipIcon.Info);
                                }
                            }

                            // The URL is remembered as accepted even if neither handler matched,
                            // so copying the same text again is ignored.
                            this.oldClipboard = clipboardText;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles the ActivityChange event of the panelDownload control.
        /// As some &quot;expensive&quot; file operations can be performed it
        /// consumes appropriate commands whenever user has interacted
        /// with the application recently.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void panel_ActivityChange(object sender, EventArgs e)
        {
            // Both panels' activity events end in the same UpdateActivityState call.
            this.UpdateActivityState();
        }

        /// <summary>
        /// Handles the ActivityChange event of the panelDownload control.
        /// As some &quot;expensive&quot; file operations can be performed it
        /// consumes appropriate commands whenever user has interacted
        /// with the application recently.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void panelDownload_ActivityChange(object sender, EventArgs e)
        {
            this.UpdateActivityState();
        }

        /// <summary>
        /// Hooks the window procedure and registers the window as a clipboard format listener.
        /// </summary>
        /// 
        /// <param name="e"></param>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            logger.Trace("OnSourceInitialized");
            base.OnSourceInitialized(e);
            // The window's HwndSource exists only once the source is initialized, which is why the
            // hook is installed here and not in the constructor.
            HwndSource mainWindowSrc = PresentationSource.FromVisual(this) as HwndSource;
            mainWindowSrc.AddHook(WndProc);
            // AddClipboardFormatListener makes Windows post WM_CLIPBOARDUPDATE to this window
            // handle. The message arrives through the WndProc hook added on the line before.
            Win32.AddClipboardFormatListener(mainWindowSrc.Handle);
        }
        #endregion

        #region event messages

        /// <summary>
        /// Sorts the event messages.
        /// </summary>
        /// <param name="column">The column of list view to sort by.</param>
        protected void SortEventMessages(GridViewColumnHeader column)
        {
            logger.Trace("SortEventMessages");
            // The header's Tag names the property to sort by.
            string sortBy = column.Tag as string;

            // Remove arrow from previously sorted header 
            if (curEventSortCol != null)
            {
                // The previous arrow is removed before the new one is added, so only one header
                // shows an arrow. curEventAdorner is always non-null here, because it is assigned
                // together with curEventSortCol below.
                AdornerLayer.GetAdornerLayer(curEventSortCol).Remove(curEventAdorner);
                messagesList.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // The old adorner's direction is read before it is replaced. Clicking the same header
            // toggles the direction, and a new header starts ascending. For example, clicking
            // "Occured" three times sorts ascending, then descending, then ascending.
            if ((curEventSortCol == column) && (curEventAdorner.Direction == newDir))
                newDir = ListSortDirection.Descending;

            curEventSortCol = column;
            curEventAdorner = new SortAdorner(curEventSortCol, newDir);
            AdornerLayer.GetAdornerLayer(curEventSortCol).Add(curEventAdorner);
            messagesList.Items.SortDescriptions.Clear();
            messagesList.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
            // PriorityIndex is the secondary key unless it is already the primary one, which
            // avoids a duplicate sort description.
            if (sortBy != "PriorityIndex")
            {
                messagesList.Items.SortDescriptions.Add(new SortDescription("PriorityIndex", ListSortDirection.Ascending));
            }
        }

        protected void eventListItem_Initialized(object sender, EventArgs e)
        {
            try
            {
                // 30,000,000 ticks of 100 ns each equal 3 seconds, so only rows for log items that
                // occurred within the last 3 seconds play the highlight storyboard. A sender that
                // is not a ListViewItem with a LogItem DataContext throws, and the empty catch
                // swallows it.
                if (DateTime.Now.Ticks - ((LogItem)((ListViewItem)sender).DataContext).Occured.Ticks < 30000000)
                {
                    this.eventItemStoryboard.Begin((FrameworkElement)(ListViewItem)sender);
                }
            }
            catch 
            {
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Downloads the specified URL.
        /// </summary>
        /// <param name="url">The URL to download.</param>
        /// <param name="showFileDialog">if set to <c>true</c> the file destination dialog should be shown to the user.
        /// Otherwise the URL will be downloaded without user interaction.</param>
        /// <param name="path">Destination folder ot let user select one.</param>
        public void Download(string url, bool showFileDialog, string path)
        {
            // Uses only the panel's selected profile, and does nothing when none is selected,
            // unlike the seven-argument overload, which shows a message. The last argument marks
            // the task automatic exactly when no file dialog is shown; title and start
            // notification are null.
            logger.Trace(String.Format("Download url={0} showFileDialog={1} path={2}", url, showFileDialog, path));
            if (this.panelDownload.SelectedOutputProfile != null)
            {
                this.Cursor = Cursors.Wait;
                this.downloadViewModel.AddDownloadTask(url, null, showFileDialog, path, ConversionProfileManager.Instance.FromProfileGroup(this.panelDownload.SelectedOutputProfile), null, !showFileDialog);
                this.Cursor = Cursors.Arrow;
            }            
        }

        /// <summary>
        /// Downloads the specified URL.
        /// </summary>
        /// <param name="url">The URL to download.</param>
        /// <param name="showFileDialog">if set to true the file destination dialog should be shown to the user.
        /// Otherwise the URL will be downloaded without user interaction.</param>
        /// <param name="path">Destination folder ot let user select one.</param>
        public void Download(string url, string title, bool showFileDialog, string path, DownloadStartNotification notificationProcedure, VideoConversionProfile conversionProfile, bool isAutomaticTask)
        {
            // Each cursor change is wrapped in an empty catch, so a cursor failure never stops the
            // download request.
            logger.Trace(String.Format("Download url={0} showFileDialog={1} path={2}", url, showFileDialog, path));
            try
            {
                this.Cursor = Cursors.Wait;
            }
            catch
            { }

            // Automatic tasks never show a file dialog, and their profile's InitTimeline and
            // DurationTimeline are cleared.
            if (isAutomaticTask == true)
            {
                showFileDialog = false;
                if (conversionProfile != null)
                {
                    conversionProfile.InitTimeline = string.Empty;
                    conversionProfile.DurationTimeline = string.Empty;
                }
            }

            if (!isAutomaticTask)
            {
                // Only non-automatic requests are checked for playlists. A playlist URL goes to
                // DownloadPlaylist, which ignores the title, path, profile and notification.
                PlaylistDownloadHandler playlistDownloadHandler = url.GetPlaylistDownloader();
                if (playlistDownloadHandler != null)
                {
                    this.DownloadPlaylist(url, playlistDownloadHandler);
                    try
                    {
                        this.Cursor = Cursors.Arrow;
                    }
                    catch
                    { }
                    return;
                }
            }
            
            // An explicit profile takes priority over the panel's selection. If neither exists, no
            // task is queued and a message is shown instead.
            if (conversionProfile != null)
            {
                this.downloadViewModel.AddDownloadTask(url, title, showFileDialog, path, conversionProfile, notificationProcedure, isAutomaticTask);
            }
            else if (this.panelDownload.SelectedOutputProfile != null)
            {
                this.downloadViewModel.AddDownloadTask(url, title, showFileDialog, path, ConversionProfileManager.Instance.FromProfileGroup(this.panelDownload.SelectedOutputProfile), notificationProcedure, isAutomaticTask);
            }
            else
            {
                try
                {
                    // The cursor is restored before the message box opens, so the wait cursor does
                    // not remain during the dialog.
                    this.Cursor = Cursors.Arrow;
                }
                catch
                { }

                WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("NoConversionProfileSpecified"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
            }
            try
            {
                this.Cursor = Cursors.Arrow;
            }
            catch
            { }
        }

        /// <summary>
        /// Downloads the specified URL.
        /// </summary>
        /// <param name="url">The URL to download.</param>
        public void Download(string url)
        {
            // Shows the file dialog with no preset folder, through the three-argument overload.
            this.Download(url, true, null);
        }

        /// <summary>
        /// Downloads the specified URL without showing file destination dialog.
        /// Use <see cref="Download(string)"/> method when the application
        /// must query where to save the downloaded video file.
        /// </summary>
        /// <param name="url">The URL to download.</param>
        public void DownloadSilently(string url)
        {
            // No file dialog is shown, and the three-argument overload therefore marks the task as
            // automatic.
            this.Download(url, false, null);
        }

        /// <summary>
        /// Downloads the specified RTMP URL.
        /// </summary>
        /// <param name="rtmpdumpParameters">The RTMP URL to download.</param>
        public void RtmpDownload(string rtmpdumpParameters, RtmpCapturedData rtmpCapturedData, bool showFileDialog, string path)
        {
            // Dispatcher.Invoke runs the body synchronously on the window's thread, so the method
            // can be called from any thread. The caller waits until the task is queued or the
            // message box is dismissed.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    if (this.panelDownload.SelectedOutputProfile != null)
                    {
                        this.downloadViewModel.AddCapturedRtmpDownloadTask(rtmpdumpParameters, rtmpCapturedData, showFileDialog, path, ConversionProfileManager.Instance.FromProfileGroup(this.panelDownload.SelectedOutputProfile));
                    }
                    else
                    {
                        WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("NoConversionProfileSpecified"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
                    }
                }
            ));
        }

        /// <summary>
        /// Navigates the browser to the specified URL.
        /// </summary>
        public void Navigate(string url)
        {
            logger.Trace(String.Format("Navigate url={0}", url));
            this._browserTabViewModel.NavigateBrowser(url, false);
            // The work area switches to the browser after navigation starts, so the browser view
            // is shown with the new page.
            this.SetWorkAreaState(WorkAreaState.Browser);
        }
        #endregion

        #region Viewer support
        public void ViewerWindowClose(object sender, MessageViewerCloseEventArgs e)
        {
            // The main window closes only when RunOnExit names an existing file. silentClose is
            // set before Close, and the path is stored in VDApp.RunOnExit.
            if (!string.IsNullOrEmpty(e.RunOnExit) && File.Exists(e.RunOnExit))
            {
                VDApp.RunOnExit = e.RunOnExit;
                this.silentClose = true;
                this.Close();
            }
        }
        #endregion

        #region BackMessages
        public void ShowBackMessage(RalveVo.Broadcast message)
        {
        }

        internal void ShowNotificationMessage(RalveVo.Broadcast message)
        {
            // VDApp.DisplayBalloonTip is passed to the panel as its balloon display callback,
            // together with this window.
            this.backMessagePanel.ShowMessage(message, VDApp.DisplayBalloonTip, this);
        }

        internal void CloseNotificationMessage(RalveVo.Broadcast message)
        {
            this.backMessagePanel.ClosePanel();
        }
        #endregion

        #region Update Methods

        /// <summary>
        /// Filled by whichever ran last: the IsNewVersionAvailable getter or AutoUpdate.
        /// </summary>
        private string LatestAvailableVersion { get; set; }

        /// <summary>
        /// Returns true when new version of the application is available.
        /// </summary>
        /// <value><c>true</c> if new version of the application is available; otherwise, <c>false</c>.</value>
        private bool IsNewVersionAvailable
        {
            get
            {
                // The nullable field caches the check: only the first read while it is null
                // queries AutoUpdateUtility. AutoUpdate overwrites the field on each run, so later
                // reads reuse that result.
                if (this.isNewVersionAvailable == null)
                {
                    string version;
                    this.isNewVersionAvailable = AutoUpdateUtility.UpdateAvailable(WindowAbout.CurrentVersion, out version);
                    this.LatestAvailableVersion = version;
                }

                // A cached null reads as false.
                return this.isNewVersionAvailable.HasValue && this.isNewVersionAvailable.Value == true;
            }
        }

        /// <summary>
        /// Performes update in automatic mode in a background thread.
        /// </summary>
        /// <param name="displayMessages">if set to true, display messages, related to update.</param>
        private void DoUpdate(bool displayMessages, bool forceWindow = false)
        {
            logger.Trace(String.Format("DoUpdate displayMessages={0}", displayMessages));
            // In automatic update mode, or when forceWindow is true, an UpdateWindow downloads the
            // installer. Otherwise the built-in browser navigates to the update page and the
            // window is restored and activated.
            if (ApplicationSettings.Instance.AutomaticUpdateMode || forceWindow)
            {
                try
                {
                    // GetTempFileName creates an empty .tmp file and returns its path. Appending
                    // ".exe" yields a separate path for the installer, such as
                    // "...\tmpA1.tmp.exe".
                    string installerTmpFile = Path.GetTempFileName() + ".exe";
                    UpdateWindow uWindow = new UpdateWindow();
                    // When the window is hidden in the tray, it is restored first, so the owned
                    // update window appears alongside a visible owner.
                    if(this._isHiddenToTray)
                    {
                         ActivateMainForm(WindowState.Normal);
                    }
                    uWindow.Owner = this;
                    uWindow.InstallerTmpFile = installerTmpFile;
                    uWindow.DisplayMessages = displayMessages;
                    // The completion handler is attached before the non-modal Show, so a
                    // completion report cannot be missed.
                    uWindow.UpdateCompleted += this.updateWindow_UpdateCompleted;
                    uWindow.Show();
                }
                catch (Exception ex)
                {
                    // A failure to create or show the update window is always logged as a Trace
                    // entry; the user sees a message only when displayMessages is true.
                    logger.Trace("AutoUpdate exception occured");
                    if (displayMessages)
                    {
                        WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("UpdateError"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);
                    }
                    VD.Core.ErrorManagement.LogManager.Instance.Add(
                        new VD.Core.ErrorManagement.LogItem()
                        {
                            Type = VD.Core.ErrorManagement.LogItemType.Trace,
                            Description = LocExtension.GetString("UpdateError"),
                            Exception = ex
                        }
                    );
                }
            }
            else
            {
                this._browserTabViewModel.NavigateBrowser("http://appvendor.example/update", false);
                this.SetWorkAreaState(WorkAreaState.Browser);
                this.Show();
                this.WindowState = WindowState.Normal;
                this.Activate();
            }
        }

        /// <summary>
        /// Checks for the new version availability.
        /// </summary>
        /// <param name="showMessages">if set to <c>true</c> [show messages].</param>
        protected void AutoUpdate(bool showMessages)
        {
            logger.Trace("AutoUpdate");
            
            // The application data folder is created if missing before the version check runs.
            if (!Directory.Exists(this.ApplicationDataFolder))
            {
                Directory.CreateDirectory(this.ApplicationDataFolder);                
            }

            string curVersion = WindowAbout.CurrentVersion;
            // curVersion serves as both input and output. The current version goes in and the
            // latest available version comes back; for example, "1.0" in and "1.2" out sets
            // LatestAvailableVersion to "1.2".
            this.isNewVersionAvailable = AutoUpdateUtility.UpdateAvailable(curVersion, out curVersion);
            this.LatestAvailableVersion = curVersion;

            // In interactive mode, the user is asked before DoUpdate runs, and "already latest" is
            // logged and shown. In quiet mode, only an update balloon is shown, and the flag set
            // there makes a click on that balloon call DoUpdate(false).
            if (showMessages)
            {
                // Comparing the nullable flag with true is false both for null and for false.
                if (this.isNewVersionAvailable == true)
                {
                    var res = WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), String.Format(LocExtension.GetString("UpdateQuestion"), WindowAbout.CurrentVersion, this.LatestAvailableVersion), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question);
                    if (res == WPFMessageBoxResult.Yes)
                    {
                        this.DoUpdate(showMessages);
                    }
                }
                else
                {
                    LogManager.Instance.Add(new LogItem() { Type = LogItemType.Warning, Description = LocExtension.GetString("LatestVersionAlreadyInstalled") });
                    WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("LatestVersionAlreadyInstalled"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
                }
            }
            else
            {
                if (this.isNewVersionAvailable == true)
                {
                    this.updateNotificationBaloonDisplayed = true;
                    VDApp.DisplayBalloonTip(LocExtension.GetString("ApplicationName"),
                            String.Format(LocExtension.GetString("UpdateQuestion"), WindowAbout.CurrentVersion, this.LatestAvailableVersion), System.Windows.Forms.ToolTipIcon.Info);
                }
            }
        }

        /// <summary>
        /// Handles the UpdateCompleted event of the updateWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LorleVia.utils.UpdateCompleteEventArgs"/> instance containing the event data.</param>
        protected void updateWindow_UpdateCompleted(object sender, UpdateCompleteEventArgs e)
        {
            // sender must be the UpdateWindow that raised the event, because the cast throws
            // otherwise.
            UpdateWindow window = (UpdateWindow)sender;

            if (e.IsSuccessfull)
            {
                //prepare to run on exit
                string autostart = FunctionalityManagementCore.Instance.IsRegistered? " /autostart":"";
                // Placeholders are filled in the order installer path, then options, then folder.
                // When registered, this gives "\"<tmp>.exe\" /SP- /SILENT /SUPPRESSMSGBOXES
                // /autostart /DIR=\"<startup path>\"". When not registered, the null argument
                // formats as empty text and the /autostart suffix is omitted.
                VDApp.RunOnExit = string.Format(
                    "\"{0}\" /SP- {2} /SUPPRESSMSGBOXES" + autostart + " /DIR=\"{1}\""
                    , window.InstallerTmpFile, System.Windows.Forms.Application.StartupPath, FunctionalityManagementCore.Instance.IsRegistered ? "/SILENT" : null);

                logger.Trace("AutoUpdate completed");
                LogManager.Instance.Add(new LogItem() { Type = LogItemType.Info, Description = LocExtension.GetString("LatestVersionDownloaded") });
                WPFMessageBoxResult result = WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("LatestVersionDownloaded"), WPFMessageBoxButtons.OKCancel, WPFMessageBoxImage.Information);
                // OK closes the main window silently. Cancel keeps the application running, but
                // RunOnExit stays set.
                if(result == WPFMessageBoxResult.OK)
                {
                    this.silentClose = true;
                    this.Close();
                }
            }
            else
            {
                // Failure is reported only if the window was opened with DisplayMessages set.
                if (window.DisplayMessages == true)
                {
                    WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("UpdateError"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);
                }
            }
        }

        #endregion

        #region FileWatcher

        private FileWatch fileWatcher;

        /// <summary>
        /// Construction or subscription errors are logged at debug level and swallowed, so the
        /// application starts without file watching.
        /// </summary>
        private void InitFileWatcher()
        {
            try
            {
                fileWatcher = new FileWatch();
                fileWatcher.FileWatchUrlEventsArgs += new EventHandler<FileWatcherEventArgs>(fileWatcher_FileWatchUrlEventsArgs);
            }
            catch(Exception ex)
            {
                logger.DebugException("InitFileWatcher", ex);
            }
        }

        void fileWatcher_FileWatchUrlEventsArgs(object sender, FileWatcherEventArgs e)
        {
            // The handler runs synchronously on the window's dispatcher, so the watcher may raise
            // its event from any thread.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                this.SetWorkAreaState(WorkAreaState.Search);
                this.Show();

                if (this.WindowState == WindowState.Minimized && this.WindowState == WindowState.Minimized)
                    this.WindowState = WindowState.Normal;

                // Appended at the end of DetectedUrls, unlike ApplyUrl, which inserts at the
                // front. Download(string) then queues the page URL with the file dialog shown.
                this.downloadViewModel.DetectedUrls.Add(new LorleVia.ViewModel.DetectedItemViewModel()
                {
                    Url = e.PageUrl
                });

                this.Download(e.PageUrl);
            }
            ));
        }

        #endregion

        private void txtMainTextField_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Text changes are forwarded only when the active action tab implements
            // IActionTextTab; otherwise they are ignored.
            if (ActiveActionTab != null && ActiveActionTab is IActionTextTab)
                ((IActionTextTab)ActiveActionTab).TextFieldChanged_Handler(sender, e);
        }

    }
}
