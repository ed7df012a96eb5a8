/*
 * Event handlers and helpers for the main window: they turn search results into saved feed
 * subscriptions, pause and resume downloads as the internet connection drops and returns, drive
 * the broadcast developer menu and the language and location menus, switch the explorer view mode
 * across every work area, start downloads for RSS items and raise tray balloons for new log
 * entries. Connection handling shares three fields: `_internetConnectionUnavailableMessageShown`
 * and `_internetConnectionUnavailableMessageHidden`, guarded by `_locker`, and a timer that clears
 * the shown flag so the offline message can appear again. Settings come from the
 * `ApplicationSettings` singleton, and feed changes are saved through `FeedsManager` after each
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using VD.Core;
using VD.Core.Common;
using VD.Core.ErrorManagement;
using VD.Core.Feeds;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.VideoConversion;
using LorleVia;
using LorleVia.ViewModel;
using LorleVia.utils;
using ErrorManagerLogItem = VD.Core.ErrorManagement.LogItem;
using Point = System.Windows.Point;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;
using ToolTip = System.Windows.Controls.ToolTip;
using Size = System.Windows.Size;
using MenuItem = System.Windows.Controls.MenuItem;
using Application = System.Windows.Application;
using Timer = System.Timers.Timer;
using VD.Core.Instrumentation;
using RalveVo;
using WPFLocalization;
using WPFMessageBox;
using DataFormats = System.Windows.DataFormats;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;


namespace TelmeLin
{
    public partial class Main
    {
        #region Event handlers

        /// <summary>
        /// Turns the feeds picked in the search panel into `FeedDescription` entries under the
        /// search panel's selected output profile. Nothing is added or saved when that profile
        /// cannot be resolved or the event carries no feed list.
        /// </summary>
        private void panelSearch_AddFeeds(object sender, AddFeedsEventArgs e)
        {
            // add to feeds
            var targetProfile = ConversionProfileManager.Instance.FromProfileGroup(panelSearch.SelectedOutputProfile);
            if (targetProfile != null && e.FeedInfos != null)
            {
                var feedInfo = new FeedDescription();
                ApplicationSettings aSettings = ApplicationSettings.Instance;
                // The save folder is the configured default directory when one is set. Otherwise
                // it is the shell's video folder, falling back to a "My Videos" folder under the
                // user's documents.
                string defLocation = !string.IsNullOrEmpty(aSettings.DefaultDirectory) ? aSettings.DefaultDirectory : ApplicationSettings.ReadShellFolderPath("My Video", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Videos"));

                foreach (FeedInfo feed in e.FeedInfos)
                {
                    // A feed needs both a caption and a URL. Otherwise it is logged as an Error
                    // with `TaskEventType.Unknown`, and it is skipped.
                    if (!String.IsNullOrEmpty(feed.Caption) && !String.IsNullOrEmpty(feed.Url))
                    {
                        string name = null;
                        // For a search subscription, the search name becomes the feed name when it
                        // is not blank. Channels, playlists and any other type keep the feed's own
                        // caption.
                        switch (e.FeedType)
                        {
                            case SubscriptionType.Search:
                                // use search name as caption
                                name = !string.IsNullOrWhiteSpace(e.SearchName) ? e.SearchName : feed.Caption;
                                break;
                            case SubscriptionType.Channel:
                            case SubscriptionType.Playlist:
                            default:
                                name = feed.Caption;
                                break;
                        }
                        // This lookup runs against the live collection, which grows during the
                        // loop. If the same URL appears twice in one batch, the first copy is
                        // added and the second is found here and logged as already existing.
                        var f = FeedsManager.Instance.FeedDescriptions.SingleOrDefault(d => d.Url == feed.Url);
                        // A feed is added only when neither `FeedsManager.FeedExists` nor the
                        // description list knows its URL. A disabled subscription still gets a
                        // description, but with `AutoUpdate` off. `DownloadSince` is set to a
                        // fixed early date, so every item passes the date check in
                        // `ProcessNewRSSDownloads`.
                        if (!FeedsManager.FeedExists(feed.Url) && f == null)
                        {
                            FeedsManager.Instance.FeedDescriptions.Add(new FeedDescription
                            {
                                Name = name,
                                Location = new ResourceLocation(feed.Url),
                                ConversionProfileIdentity = targetProfile.Identity,
                                AutoUpdate = !e.Disabled,
                                AutoDownload = e.AutoDownload,
                                DownloadSince = new DateTime(1970, 1, 1),
                                DefaultLocation = defLocation,
                                FeedType = e.FeedType,
                                ChannelThumbnail = feed.ChannelThumbnail
                            });

                        }
                        else
                            LogManager.Instance.Add(new ErrorManagerLogItem
                            {
                                Type = LogItemType.Warning,
                                Occured = DateTime.Now,
                                TaskEventType = TaskEventType.Unknown,
                                Description = String.Format(LocExtension.GetString("FeedAlreadyExists"), name)
                            });
                    }
                    else
                        LogManager.Instance.Add(new ErrorManagerLogItem
                        {
                            Type = LogItemType.Error,
                            Occured = DateTime.Now,
                            TaskEventType = TaskEventType.Unknown,
                            Description = String.Format(LocExtension.GetString("FeedInvalid"), feed.Caption)
                        });
                }
                // One save covers the whole batch, including when every feed was rejected.
                FeedsManager.Instance.Save();
            }
        }

        /// <summary>
        /// Shows the offline back-message at most once per outage, then auto-pauses running
        /// downloads. Tasks paused here are marked `AutoPaused`, so `InternetConnectionAvailable`
        /// resumes only these and not tasks the user paused.
        /// </summary>
        private void InternetConnectionUnavailable(object sender, EventArgs e)
        {
            // The shown flag stays true until the reset timer fires or the message window is
            // closed. Repeated "unavailable" events in between do not show the message again.
            if (!_internetConnectionUnavailableMessageShown)
            {
                _internetConnectionUnavailableMessage.Title = LocExtension.GetString("InternetConnectionUnavailable");

                // If there is no message handler, the flags are left as they were, so the next
                // event tries to show the message again.
                if (_notificationBackMessageHandler != null)
                {
                    _notificationBackMessageHandler.Show(_internetConnectionUnavailableMessage);
                    lock (_locker)
                    {
                        _internetConnectionUnavailableMessageShown = true;
                        _internetConnectionUnavailableMessageHidden = false;
                    }
                }
            }

            // Only `DownloadTask`s that report `CanBePaused` are touched. Other task types keep
            // running.
            foreach (var t in TaskManager.Instance.Tasks)
            {
                if (t is DownloadTask)
                {
                    var task = t as DownloadTask;
                    if (task.CanBePaused)
                    {
                        task.AutoPaused = true;
                        task.Pause();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the offline message if it is currently showing, notifies the search panel and
        /// resumes downloads that `InternetConnectionUnavailable` auto-paused.
        /// </summary>
        private void InternetConnectionAvailable(object sender, EventArgs e)
        {
            // The message is hidden only while it is shown and not yet hidden. This keeps a second
            // "available" event from hiding it twice.
            if (_internetConnectionUnavailableMessageShown && !_internetConnectionUnavailableMessageHidden)
            {
                _notificationBackMessageHandler.Hide(_internetConnectionUnavailableMessage);

                // The timer clears the shown flag once it elapses, so a later outage shows the
                // message again. It is started only when idle, so overlapping events don't restart
                // it.
                if (!_internetConnectionUnavailableMessageTimer.Enabled)
                {
                    _internetConnectionUnavailableMessageTimer.Start();
                }

                lock (_locker)
                {
                    _internetConnectionUnavailableMessageHidden = true;
                }
            }

            // Any exception from the cast or from the view model call is swallowed, so the
            // download resume below still runs.
            try
            {
                ((SearchPanelViewModel)panelSearch.DataContext).OnConnectionAvailable();
            }
            catch { }

            foreach (var t in TaskManager.Instance.Tasks)
            {
                if (t is DownloadTask)
                {
                    var task = t as DownloadTask;
                    // A task must be resumable and carry the `AutoPaused` mark. Clearing the mark
                    // before resuming keeps it from being picked up again by a later event.
                    if (task.CanBeResumed && task.AutoPaused)
                    {
                        task.AutoPaused = false;
                        TaskManager.Instance.ResumeTask(t);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the reset timer elapses. The timer stops itself, so it fires once per start.
        /// The shown flag is cleared under `_locker` because the connection handlers and the
        /// window-close handler also write it.
        /// </summary>
        private void InternetConnectionUnavailableMessageTimerProc(object sender, ElapsedEventArgs e)
        {
            ((Timer)sender).Stop();

            lock (_locker) { _internetConnectionUnavailableMessageShown = false; }
        }

        /// <summary>
        /// Dismissing the back-message only starts the reset timer. The shown flag is cleared later
        /// by `InternetConnectionUnavailableMessageTimerProc`.
        /// </summary>
        private void OnInternetConnectionUnavailableBackMessageCancelClick(object sender, RoutedEventArgs e)
        {
            _internetConnectionUnavailableMessageTimer.Start();
        }

        /// <summary>
        /// Opens settings on the tab whose name is passed here, the connection tab.
        /// </summary>
        private void OnInternetConnectionUnavailableBackMessageSettingClick(object sender, RoutedEventArgs e)
        {
            OpenSettings("tabConnection");
        }

        /// <summary>
        /// Developer item: shows the current broadcast source in the embedded browser and switches
        /// the work area to it.
        /// </summary>
        private void mnuDevOpenBroadcastsURL_Click(object sender, RoutedEventArgs e)
        {
            _browserTabViewModel.NavigateBrowser(_broadcastMessenger.BroadcastLocation.ToString(), false);
            SetWorkAreaState(UI.WorkAreaState.Browser);
        }

        private void mnuDevForceBroadcastsCheck_Click(object sender, RoutedEventArgs e)
        {
            _broadcastMessenger.Manager.CheckMessages();
        }

        /// <summary>
        /// Developer item: deletes the stored message settings file if it exists, clears the list
        /// of displayed messages, resets the last display time to the default `DateTime`, then asks
        /// the manager to check messages again.
        /// </summary>
        private void mnuDevClearFilesAndCheck_Click(object sender, RoutedEventArgs e)
        {
            if (File.Exists(MessageManager.MessageSettingsLocation))
            {
                File.Delete(MessageManager.MessageSettingsLocation);
            }

            _broadcastMessenger.DisplayedMessages.Clear();
            _broadcastMessenger.LastMessageDisplayTime = new DateTime();
            _broadcastMessenger.Manager.CheckMessages();
        }

        /// <summary>
        /// Makes the language submenu act like a radio group by unchecking every other item. The
        /// clicked item is left as WPF set it.
        /// </summary>
        private void mnuSystemLanguage_Click(object sender, RoutedEventArgs e)
        {
            var clickedItem = (MenuItem)sender;

            // `new CultureInfo` throws for a Tag that is not a valid culture name, so every item
            // needs one. For example, a Tag of "de-DE" yields "de".
            foreach (MenuItem item in mnuSystemLanguage.Items)
            {
                if (item != clickedItem)
                {
                    item.IsChecked = false;
                }
            }

            // The clicked item's Tag holds its language code. Its two-letter ISO code replaces
            // {lang} in the broadcast location.
            _broadcastMessenger.BroadcastLocation = new Uri(TextUtil.EmbedLang(@"http://videoapp.example/xml/broadcasts-{lang}.xml", new CultureInfo(clickedItem.Tag.ToString()).TwoLetterISOLanguageName));
        }

        /// <summary>
        /// Forwards the main button click to whichever action tab is active. When no tab is active,
        /// nothing happens.
        /// </summary>
        private void MainActionButton_Click(object sender, RoutedEventArgs e)
        {
            if (ActiveActionTab != null)
            {
                ActiveActionTab.MainButtonClick_Handler(sender, e);
            }
        }

        /// <summary>
        /// The location menu has two levels: letter submenus built by
        /// `PopulateAutoDetectLocationMenu` and the country items under them. Both levels are
        /// unchecked except the clicked item.
        /// </summary>
        private void mnuAutoDetectLocation_Click(object sender, RoutedEventArgs e)
        {
            var clickedItem = (MenuItem)sender;

            foreach (MenuItem subMenu in mnuAutoDetectLocation.Items)
            {
                if (subMenu != clickedItem)
                {
                    subMenu.IsChecked = false;
                }

                foreach (MenuItem item in subMenu.Items)
                {
                    if (item != clickedItem)
                    {
                        item.IsChecked = false;
                    }
                }
            }

            // The Tag must be a string, or the cast throws. It is lower-cased before use, so a Tag
            // of "US" sets the country to "us".
            _broadcastMessenger.Country = ((string)clickedItem.Tag).ToLower();
        }

        #region Populate menu

        /// <summary>
        /// Groups the given country items into one submenu per letter A to Z, by the first
        /// character of their string Header. Letters with no items get no submenu. Headers that
        /// start with anything other than an uppercase A–Z letter are not added to the menu.
        /// </summary>
        private void PopulateAutoDetectLocationMenu(IEnumerable<MenuItem> menus)
        {
            var alphabets = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

            for (int i = 0; i < alphabets.Length; i++)
            {
                string first = alphabets[i];
                // `mis` is a deferred query, so it is evaluated twice: once by `Count` and again
                // by the foreach.
                var mis = menus.Where(mi => ((string)mi.Header).StartsWith(first));
                if (mis.Count() > 0)
                {
                    var subMenu = new MenuItem { Header = first };

                    foreach (var mi in mis)
                    {
                        subMenu.Items.Add(mi);
                    }

                    mnuAutoDetectLocation.Items.Add(subMenu);
                }
            }
        }

        #endregion

        /// <summary>
        /// Developer item: starts 180 asynchronous pings through `NetworkManager` in a loop,
        /// passing null as the host, without waiting for any of them.
        /// </summary>
        private void mnuDevMassPingTest_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 180; i++)
            {
                NetworkManager.Instance.PingHostAsync(null);
            }
        }

        /// <summary>
        /// Handles the Checked event of the explorer mode menu items. The item's Tag is parsed
        /// case-insensitively into an `ExplorerMode`. A missing or unparsable Tag leaves everything
        /// unchanged.
        /// </summary>
        private void ExplorerMode_Checked(object sender, RoutedEventArgs e)
        {
            var tag = (sender as MenuItem).Tag as string;
            var mode = ExplorerMode.General;

            // The menu state only distinguishes General from TilesOnly, so the other two modes are
            // folded into those. DetailsOnly becomes General and GeneralOnTilesView becomes
            // TilesOnly.
            if (tag != null && Enum.TryParse(tag, true, out mode))
            {
                // mode should be only General or TilesOnly, since it's coming from later menu options
                if (mode == ExplorerMode.DetailsOnly)
                {
                    mode = ExplorerMode.General;
                }
                else if (mode == ExplorerMode.GeneralOnTilesView)
                {
                    mode = ExplorerMode.TilesOnly;
                }

                // When the mode is unchanged, nothing is saved or refreshed. Otherwise the
                // opposite menu item is unchecked, the new mode is stored, and all work areas are
                // refreshed.
                if (ApplicationSettings.Instance.ViewExplorerMode != mode)
                {
                    // change either of General or TilesOnly to other, change other ViewModels
                    switch (mode)
                    {
                        case ExplorerMode.General:
                            mnuTilesView.IsChecked = false;
                            break;
                        case ExplorerMode.TilesOnly:
                            mnuDetailsView.IsChecked = false;
                            break;
                    }

                    ApplicationSettings.Instance.ViewExplorerMode = mode;

                    SetTabViewExplorerMode();
                }
            }
        }

        /// <summary>
        /// Applies the current explorer mode to every work area. The visible area is refreshed
        /// first, on the calling thread, and the rest are queued through
        /// `ChangeViewModeInactiveWorkAreas`.
        /// </summary>
        private void SetTabViewExplorerMode()
        {
            // The cast throws if the "SelectedWorkState" resource is missing or is not a
            // `WorkAreaState`.
            var selectedWorkState = (WorkAreaState)Application.Current.Resources["SelectedWorkState"];

            // For an area outside the five listed, such as the browser, nothing is refreshed here.
            // The default branch of `backgroundWorker_DoWork` then refreshes all five.
            switch (selectedWorkState)
            {
                case WorkAreaState.Downloads:
                    _downloadViewModel.ChangeViewMode();
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
                case WorkAreaState.VideoSearch:
                    _searchPanelViewModel.ChangeViewMode();
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
                case WorkAreaState.RSS:
                    _rssPanelViewModel.ChangeViewMode();
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
                case WorkAreaState.History:
                    _historyViewModel.ChangeViewMode();
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
                case WorkAreaState.Disk:
                    panelDisk.ChangeViewMode();
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
                default:
                    ChangeViewModeInactiveWorkAreas(selectedWorkState);
                    break;
            }

        }

        /// <summary>
        /// Hands the active area to a new `BackgroundWorker` so the inactive areas are refreshed
        /// after this handler returns instead of inside it.
        /// </summary>
        private void ChangeViewModeInactiveWorkAreas(WorkAreaState activeWorkArea)
        {
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);

            backgroundWorker.RunWorkerAsync(activeWorkArea);
        }

        /// <summary>
        /// Runs on the worker thread but immediately marshals to the UI thread with
        /// `Dispatcher.Invoke`, because the view models and `panelDisk` are UI objects. Every
        /// `ChangeViewMode` call therefore runs on the UI thread.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var activeWorkArea = (WorkAreaState)e.Argument;
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Each case refreshes the four areas other than the active one. If any call
                    // throws, the exception is swallowed and the calls after it in that case are
                    // skipped.
                    switch (activeWorkArea)
                    {
                        case WorkAreaState.Downloads:
                            _searchPanelViewModel.ChangeViewMode();
                            _rssPanelViewModel.ChangeViewMode();
                            _historyViewModel.ChangeViewMode();
                            panelDisk.ChangeViewMode();
                            break;
                        case WorkAreaState.VideoSearch:
                            _downloadViewModel.ChangeViewMode();
                            _rssPanelViewModel.ChangeViewMode();
                            _historyViewModel.ChangeViewMode();
                            panelDisk.ChangeViewMode();
                            break;
                        case WorkAreaState.RSS:
                            _downloadViewModel.ChangeViewMode();
                            _searchPanelViewModel.ChangeViewMode();
                            _historyViewModel.ChangeViewMode();
                            panelDisk.ChangeViewMode();
                            break;
                        case WorkAreaState.History:
                            _downloadViewModel.ChangeViewMode();
                            _searchPanelViewModel.ChangeViewMode();
                            _rssPanelViewModel.ChangeViewMode();
                            panelDisk.ChangeViewMode();
                            break;
                        case WorkAreaState.Disk:
                            _downloadViewModel.ChangeViewMode();
                            _searchPanelViewModel.ChangeViewMode();
                            _rssPanelViewModel.ChangeViewMode();
                            _historyViewModel.ChangeViewMode();
                            break;
                        default:
                            _downloadViewModel.ChangeViewMode();
                            _searchPanelViewModel.ChangeViewMode();
                            _rssPanelViewModel.ChangeViewMode();
                            _historyViewModel.ChangeViewMode();
                            panelDisk.ChangeViewMode();
                            break;
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Marking the preview mouse-up as handled on an already checked mode item keeps the click
        /// from reaching it. The item therefore cannot be unchecked by clicking it again.
        /// </summary>
        private void ExplorerMode_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is MenuItem && (sender as MenuItem).IsChecked)
            {
                // save clicks for nothing
                e.Handled = true;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// For each feed with auto-download on, starts downloads for its not-yet-downloaded items
        /// and marks them downloaded and no longer new. It then saves the feeds and optionally
        /// shows one balloon listing the new video names.
        /// </summary>
        private void ProcessRSSAutoDownloads()
        {
            var autoDownloadFeeds = FeedsManager.Instance.FeedDescriptions.Where(f => f.AutoDownload);
            // `Where` never returns null, so only the empty check matters here. With no
            // auto-download feeds, nothing is saved.
            if (autoDownloadFeeds == null || !autoDownloadFeeds.Any())
                return;

            var downloadsCount = 0;
            bool isNew = false;
            var notificationBuilder = new StringBuilder();

            notificationBuilder.AppendLine(LocExtension.GetString("NewRSSDownloadsNotification"));

            foreach (var feed in autoDownloadFeeds)
            {
                // The counter is shared across all feeds, and the check runs before each download.
                // Counts 0, 1 and 2 pass, and after the third download the count is 3, so each
                // call starts at most three downloads.
                if (downloadsCount > 2)
                    break;

                foreach (var feedItem in feed.FeedItems)
                {
                    if (downloadsCount > 2)
                        break;

                    if (!feedItem.Downloaded)
                    {
                        // video conversion profile
                        VideoConversionProfile targetProfile = null;
                        // When no profile matches, `targetProfile` is still null when the try
                        // block ends, and `Download` receives null.
                        try
                        {
                            targetProfile = ConversionProfileManager.Instance.Profiles.FirstOrDefault(i => i.Identity.Equals(feed.ConversionProfileIdentity));
                            targetProfile.FeedFileNameFormat = feed.DownloadFileNameFormat;
                        }
                        catch { }

                        // create a download task
                        Download(feedItem.Url, feedItem.VideoName, false, feed.DefaultLocation, null, targetProfile, false);
                        feedItem.Downloaded = true;
                        feedItem.IsNew = false;
                        isNew = true;
                        downloadsCount++;
                        notificationBuilder.AppendLine(feedItem.VideoName);
                    }
                }
            }

            FeedsManager.Instance.Save();

            // The balloon needs both the setting and at least one started download. The text is
            // the heading line followed by one name per download.
            if (ApplicationSettings.Instance.ShowNotificationNewRSSDownloads & isNew)
            {
                VDApp.DisplayBalloonTip(LocExtension.GetString("ApplicationName"), notificationBuilder.ToString());
            }
        }

        /// <summary>
        /// Handles items reported by the RSS panel. Each item is matched to its feed entry by URL,
        /// created if missing, and downloaded when it has not been downloaded and passes the feed's
        /// date check. Like `ProcessRSSAutoDownloads`, it starts at most three downloads per call.
        /// </summary>
        private void ProcessNewRSSDownloads(IList<FeedItemInfo> tasks)
        {
            bool isNew = false;
            if (tasks != null && tasks.Count > 0)
            {
                var notificationBuilder = new StringBuilder();
                notificationBuilder.AppendLine(LocExtension.GetString("NewRSSDownloadsNotification"));
                int downloadCount = 0;
                foreach (var task in tasks)
                {
                    if (downloadCount > 2)
                        break;

                    DownloadedFeedItems item = null;
                    // An unknown URL is added as a new entry dated today, so it always passes the
                    // date check unless the feed's `DownloadSince` is today or later.
                    var existingItem = task.Feed.FeedItems.FirstOrDefault(f => f.Url == task.LinkUrl);
                    bool newItem = false;
                    if (existingItem == null)
                    {
                        // add
                        var feedItem = new DownloadedFeedItems
                        {
                            Url = task.LinkUrl,
                            VideoName = task.VideoName,
                            Created = DateTime.Now.Date
                        };
                        task.Feed.FeedItems.Add(feedItem);
                        item = feedItem;
                    }
                    else
                    {
                        // return not downloaded item
                        item = task.Feed.FeedItems.FirstOrDefault(f => f.Url == task.LinkUrl && !f.Downloaded);
                        // For a known URL, `item` is the first entry with that URL that is not yet
                        // downloaded. `newItem` becomes true when every matching entry is already
                        // downloaded, and such items are skipped.
                        newItem = (item == null);
                    }

                    if (!newItem)
                    {
                        // The date check downloads when either date is missing, or when the feed's
                        // `DownloadSince` date is strictly earlier than the item's `Created` date.
                        // For example, `DownloadSince` on day 5 with `Created` on day 6 downloads,
                        // while both on day 6 skips.
                        if (item != null)
                        {
                            // item exists, check download since date
                            if (item.Created == null || task.Feed.DownloadSince == null || (task.Feed.DownloadSince.Value.Date < item.Created.Value))
                            {
                                // video conversion profile
                                VideoConversionProfile targetProfile = null;
                                try
                                {
                                    targetProfile = ConversionProfileManager.Instance.Profiles.FirstOrDefault(i => i.Identity.Equals(task.Feed.ConversionProfileIdentity));
                                    targetProfile.FeedFileNameFormat = task.Feed.DownloadFileNameFormat;
                                }
                                catch { }

                                // create a download task
                                Download(task.LinkUrl, task.VideoName, false, task.Feed.DefaultLocation, null, targetProfile, true);
                                // Marking the entry downloaded means a later report of the same
                                // URL falls into the `newItem` branch and is skipped.
                                item.Downloaded = true;
                                item.IsNew = false;
                                isNew = true;
                                ++downloadCount;
                                notificationBuilder.AppendLine(task.VideoName);
                            }
                        }
                    }
                }

                // Saves even when no download started, because new entries may have been added to
                // the feeds.
                FeedsManager.Instance.Save();

                if (ApplicationSettings.Instance.ShowNotificationNewRSSDownloads & isNew)
                {
                    VDApp.DisplayBalloonTip(LocExtension.GetString("ApplicationName"), notificationBuilder.ToString());
                }
            }
        }

        #endregion

        #region _RSSPanel

        /// <summary>
        /// Passes the RSS panel's list of reported items to `ProcessNewRSSDownloads`.
        /// </summary>
        protected void panelRSS_NewDownloadTasks(object sender, VD.Core.Common.EventArgs<IList<FeedItemInfo>> e)
        {
            var tasks = e.Value;
            ProcessNewRSSDownloads(tasks);
        }

        #endregion

        #region _LogManager

        /// <summary>
        /// Reacts only to items added to the log. Errors can play a sound and show an error
        /// balloon. Completed information items can show a completion balloon. Warnings do nothing.
        /// Any exception is logged at debug level and goes no further.
        /// </summary>
        protected void logManager_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            logger.Trace("logManager_CollectionChanged");
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
                {
                    foreach (ErrorManagerLogItem item in e.NewItems)
                    {
                        switch (item.Type)
                        {
                            case LogItemType.Error:
                                // The sound plays only when the setting is on and a sound is
                                // loaded. A failure to play is logged and does not stop the
                                // balloon check below.
                                if (ApplicationSettings.Instance.IsErrorOccurredSoundOn && SoundManager.Instance.ErrorOccurredSound != null)
                                {
                                    try
                                    {
                                        SoundManager.Instance.ErrorOccurredSound.Play();
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.DebugException("Play sound failed", ex);
                                    }
                                }

                                // Errors logged with `TaskEventType.Unknown`, such as the
                                // invalid-feed entries from `panelSearch_AddFeeds`, may play the
                                // sound but never show a balloon.
                                if (ApplicationSettings.Instance.ShowNotificationError && item.TaskEventType != TaskEventType.Unknown)
                                {
                                    VDApp.DisplayBalloonTip(LocExtension.GetString("VideoItemStatusError"), item.Description, ToolTipIcon.Error);
                                }
                                break;

                            case LogItemType.Information:
                                switch (item.TaskEventType)
                                {
                                    case TaskEventType.Completed:
                                        bool showMessage = false;

                                        // Only successful downloads and conversions have a
                                        // setting. Any other status leaves `showMessage` false.
                                        switch (item.LogItemStatus)
                                        {
                                            case LogItemStatus.DownloadingSucceeded:
                                                showMessage = ApplicationSettings.Instance.ShowNotificationDownloadCompletion;
                                                break;

                                            case LogItemStatus.ConversionSucceeded:
                                                showMessage = ApplicationSettings.Instance.ShowNotificationConversionCompletion;
                                                break;
                                        }

                                        if (showMessage)
                                        {
                                            VDApp.DisplayBalloonTip(LocExtension.GetString("ApplicationName"), item.Description);
                                        }
                                        break;
                                }
                                break;

                            case LogItemType.Warning:

                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.DebugException("logManager_CollectionChanged", ex);
            }
        }

        #endregion

        #region _BackMessagePanel

        /// <summary>
        /// Row 2 of the main grid holds the back-message panel. It is 48 units high while the panel
        /// has a message and 0 otherwise.
        /// </summary>
        protected void backMessagePanel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasMessage")
            {
                // collapse message panel if it has no message
                double height = backMessagePanel.HasMessage ? 48 : 0;
                grdMain.RowDefinitions[2].Height = new GridLength(height);
            }
        }

        /// <summary>
        /// Closing the message window clears the shown flag so the next outage can show it again.
        /// It also sets the hidden flag, so `InternetConnectionAvailable` does not try to hide it
        /// or start the timer.
        /// </summary>
        protected void backMessagePanel_WindowClose(object sender, MessageViewerCloseEventArgs e)
        {
            lock (_locker)
            {
                _internetConnectionUnavailableMessageShown = false;
                _internetConnectionUnavailableMessageHidden = true;
            }

            grdMain.RowDefinitions[2].Height = new GridLength(0);
        }

        #endregion

        #region _DownloadPanel, _SearchPanel, _RSSPanel

        /// <summary>
        /// Opens settings on the tab named by the panel's event value.
        /// </summary>
        protected void panel_OpenSettings(object sender, VD.Core.Common.EventArgs<string> e)
        {
            OpenSettings(e.Value);
        }

        #endregion

        #region TaskManager

        /// <summary>
        /// When a scheduler is enabled and the task manager raising the event has become inactive,
        /// this can run a configured program and then shut down, sleep or hibernate the PC. A
        /// failure to start the program is logged as an error and does not stop the power action.
        /// </summary>
        protected void Instance_ActiveStateChanged(object sender, EventArgs e)
        {
            var settings = ApplicationSettings.Instance;
            if (settings.EnableConversionScheduler || settings.EnableDownloadScheduler)
            {
                //Check if scheldure has been turned off
                if (sender != null && sender is TaskManager && !((TaskManager)sender).IsActive)
                {
                    if (settings.RunProgramWhenSchedulerFinished &&
                        !string.IsNullOrEmpty(settings.ProgramWhenSchedulerFinished))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(settings.ProgramWhenSchedulerFinished);
                        }
                        catch (Exception ex)
                        {
                            LogManager.Instance.Add(new ErrorManagerLogItem
                            {
                                Type = LogItemType.Error,
                                Occured = DateTime.Now,
                                Exception = ex,
                                Description = ex.Message
                            });
                        }
                    }

                    // Only the time of day is compared, so the optional From and To bounds act as
                    // a daily window. A bound that rules out the current time returns before any
                    // power action.
                    TimeSpan now = DateTime.Now.TimeOfDay;
                    if (settings.ShutdownWhenSchedulerFinished)
                    {
                        if (settings.ShutdownWhenSchedulerFinishedFrom != null && (settings.ShutdownWhenSchedulerFinishedFrom == null || settings.ShutdownWhenSchedulerFinishedFrom < now))
                        {
                            return;
                        }

                        if (settings.ShutdownWhenSchedulerFinishedTo != null && (settings.ShutdownWhenSchedulerFinishedTo == null || settings.ShutdownWhenSchedulerFinishedTo > now))
                        {
                            return;
                        }

                        // `ShutdownType` holds one value, so at most one of these three calls
                        // runs.
                        if (settings.ShutdownType == VD.Core.Settings.ShutdownType.Shutdown)
                        {
                            Utils.ShutDownPC();
                        }
                        if (settings.ShutdownType == VD.Core.Settings.ShutdownType.Sleep)
                        {
                            Utils.SleepPC();
                        }
                        if (settings.ShutdownType == VD.Core.Settings.ShutdownType.Hibernate)
                        {
                            Utils.HibernatePC();
                        }
                    }
                }
            }
        }

        #endregion

        #region SearchPanel Evets

        /// <summary>
        /// Adds the file named in the event to the disc burner's list.
        /// </summary>
        protected void panel_AddToDVD(object sender, FileEventArgs e)
        {
            _burnerViewModel.AddFile(e.FileName);
        }

        /// <summary>
        /// Shows either a generated player page or the given address in the embedded browser.
        /// Either way, the work area then switches to the browser.
        /// </summary>
        protected void panelSearch_Browse(object sender, UrlEventArgs e)
        {
            if (e.IsHtml)
            {
                string caption;
                string url;
                ResourceLocation[] fallbackUrls;
                // `InitVideoUrl` resolves the event URL into a caption and a playable URL. The
                // fallback URLs it returns are not used here.
                InitVideoUrl(e.Url, out caption, out url, out fallbackUrls);

                // The caption is HTML-encoded before being placed in the title. The video URL is
                // URL-decoded first and then HTML-encoded, so it sits in the src attribute as
                // plain text.
                var html = @"<!doctype html><html><head><meta http-equiv='X-UA-Compatible' content='IE=9'><title>{0}</title><link rel='stylesheet' href='http://releases.flowplayer.org/6.0.5/skin/functional.css'></head><body><div class='flowplayer' data-ratio='0.4167'><video controls autoplay><source type='video/mp4' src='{1}'></video></div></body></html>".Replace("{0}", WebUtility.HtmlEncode(caption)).Replace("{1}", WebUtility.HtmlEncode(WebUtility.UrlDecode(url)));
                // Generated markup is passed with true, and plain addresses with false.
                _browserTabViewModel.NavigateBrowser(html, true);
            }
            else
            {
                _browserTabViewModel.NavigateBrowser(e.Url, false);
            }
            SetWorkAreaState(UI.WorkAreaState.Browser);
        }

        #endregion

        #region tasks icon
        /// <summary>
        /// On each timer tick, runs the non-interactive update check, but only when
        /// `CheckForUpdates` is greater than zero. `updatesItem_Click` runs the interactive check
        /// on request.
        /// </summary>
        protected void tmrUpdate_Tick(object sender, EventArgs e)
        {
            if (ApplicationSettings.Instance.CheckForUpdates > 0)
            {
                AutoUpdate(false);
            }
        }

        protected void exitItem_Click(object sender, EventArgs e)
        {
            logger.Trace("exitItem_Click");
            // `silentClose` is set before `Close` so that it is already set when the window's
            // closing logic runs.
            silentClose = true;
            this.Close();
        }

        protected void maximizeItem_Click(object sender, EventArgs e)
        {
            logger.Trace("maximizeItem_Click");
            ActivateMainForm(WindowState.Maximized);
        }

        /// <summary>
        /// Tray toggle: any window state other than minimized is sent to the tray, and a minimized
        /// window is restored to Normal.
        /// </summary>
        protected void showHideItem_Click(object sender, EventArgs e)
        {
            logger.Trace("showHideItem_Click");
            if (this.WindowState != WindowState.Minimized)
                this.MinimizeToTray();
            else
                this.ActivateMainForm(WindowState.Normal);
        }

        protected void visitSiteItem_Click(object sender, EventArgs e)
        {
            logger.Trace("visitSiteItem_Click");
            Process.Start("http://videoapp.example/");
        }

        protected void updatesItem_Click(object sender, EventArgs e)
        {
            logger.Trace("updatesItem_Click");
            AutoUpdate(true);
        }

        /// <summary>
        /// Only flips the tray item's check mark. No scheduler setting is changed here.
        /// </summary>
        protected void schedulerItem_Click(object sender, EventArgs e)
        {
            logger.Trace("schedulerItem_Click");
            var item = (System.Windows.Forms.MenuItem)sender;
            // toggle
            item.Checked = !item.Checked;
        }
        #endregion
    }
}
