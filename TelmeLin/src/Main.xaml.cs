using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using VD.Core;
using VD.Core.AutoUpdate;
using VD.Core.Common;
using VD.Core.Feeds;
using VD.Core.Instrumentation;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.Video;
using VD.Core.Video.Impl;
using VD.Core.VideoConversion;
using TelmeLin.FileWatcher;
using TelmeLin.Proxy.Extension;
using TelmeLin.UI;
using LorleVia;
using LorleVia.utils;
using RalveVo;
using ErrorManagement = VD.Core.ErrorManagement;

using LorleVia.Controls;
using System.Timers;

namespace TelmeLin
{
    /// <summary>
    /// Main application window
    /// </summary>
    public partial class Main : Window
    {
        /// <summary>
        /// A WM_COPYDATA payload that starts with this prefix only asks whether a URL has a
        /// download handler. WndProc then returns 1 or 0 as the message result and starts no
        /// download. One separator character sits between the prefix and the URL, because the URL
        /// is cut at the prefix length plus one.
        /// </summary>
        private const string WM_PREFIX_ISSUPPORTED = "IsSupported";
        /// <summary>
        /// The {lang} placeholder is filled by TextUtil.EmbedLang when F1 is pressed in
        /// Window_KeyDown.
        /// </summary>
        private const string URL_TEMPLATE_DOCUMENTATION = "http://video-app.example/{lang}/documentation";
        /// <summary>
        /// WndProc handles this message number by showing and restoring the window and switching to
        /// the Download tab. Any other number except WM_COPYDATA falls through with a zero result.
        /// </summary>
        private const int WM_ACTIVATE_APP = 4232;

        /// <summary>
        /// Instance for logging
        /// </summary>
        private static Logger logger = Logger.Instance;

        /// <summary>
        /// Cast of the running Application object. It throws InvalidCastException if
        /// Application.Current is not an App.
        /// </summary>
        private App VDApp { get { return (App)App.Current; } }

        #region Main Timers
        /// <summary>
        /// Timer for clipboard listening
        /// </summary>
        private System.Windows.Threading.DispatcherTimer tmrClipboard = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Timer for application updates checks
        /// </summary>
        private System.Windows.Threading.DispatcherTimer tmrUpdate = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Timer for checking If there are any downloads that should actually happen 
        /// </summary>
        private System.Windows.Threading.DispatcherTimer tmrAutodownload = new System.Windows.Threading.DispatcherTimer();
        #endregion

        #region Windows Message Handling
        /// <summary>
        /// Clipboard data
        /// </summary>
        private IDataObject _dataObject;
        /// <summary>
        /// Previous clipboard content
        /// </summary>
        private string oldClipboard = string.Empty;
        #endregion

        #region Internal application states        
        /// <summary>
        /// Is the missing close confirmation flag
        /// </summary>
        private bool silentClose = false;
        /// <summary>
        /// Is the last displayed balloon the update notification
        /// </summary>
        private bool updateNotificationBaloonDisplayed;
        /// <summary>
        /// Determines whether it's first time we ever minimized main form to tray
        /// </summary>
        private bool isFirstTimeMinimized = true;
        /// <summary>
        /// Is the link to feed is available in clipboard
        /// </summary>
		private bool rssBaloonClicked;
        /// <summary>
        /// Is new version is available for update, cached result
        /// </summary>
        private bool? isNewVersionAvailable = null;
        /// <summary>
        /// In case when rssBaloonClicked is set to true this parameter value stores
        /// the feed link
        /// </summary>
        private VideoDownloadHandler rssHandler;
        
        /// <summary>
        /// Exposes main cashe
        /// </summary>
        private ICache ApplicationFileCache { get; set; }

        /// <summary>
        /// Latest available version
        /// </summary>
        private string LatestAvailableVersion { get; set; }

        /// <summary>
        /// Is new version is available for update
        /// </summary>
        private bool IsNewVersionAvailable
        {
            get
            {
                // The version check runs lazily on the first read and is cached in
                // isNewVersionAvailable. AutoUpdate overwrites the same cache on every run, so the
                // property reports the most recent check, not only the first.
                if (!isNewVersionAvailable.HasValue)
                {
                    string latest;
                    // The out value is stored next to the flag because
                    // ReportAProblemMenuItem_Click formats LatestAvailableVersion right after
                    // reading this property.
                    isNewVersionAvailable = AutoUpdateUtility.UpdateAvailable(WindowAbout.CurrentVersion, out latest);
                    LatestAvailableVersion = latest;
                }
                // Returns true only when the cached check reported a newer version; no update
                // gives false.
                return isNewVersionAvailable.HasValue && isNewVersionAvailable.Value;
            }
        }

        #endregion

        #region Storyboards
        /// <summary>
        /// Stores storyboard for item selection animation
        /// </summary>
        private Storyboard eventItemStoryboard = new Storyboard();
        #endregion

        #region Button states
        /// <summary>
        /// Stores the selected button state
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage openPanelBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/16x16/panel-show.png"));
        /// <summary>
        /// Stores the deselected button state
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage closePanelBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/16x16/panel-hide.png"));
        /// <summary>
        /// Stores the selected state of the back button
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage historyBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/history.png"));
        /// <summary>
        /// Stores the selected state of the back button but limited
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage historyPlusBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/history-plus.png"));
        /// <summary>
        /// Stores the selected state of the proxy button
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskDriveBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/diskdrive.png"));
        /// <summary>
        /// Stores the selected state of the proxy button but limited
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskDrivePlusBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/disk-plus.png"));
        /// <summary>
        /// Stores the selected state of the rss feeds button
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskRssBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/rss-syndicate.png"));
        /// <summary>
        /// Stores the selected state of the rss feeds button but limited
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskRssPlusBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/rss-syndicate-disabled.png"));
        /// <summary>
        /// Stores the selected state of the burner button
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskBurnerBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/dvd.png"));
        /// <summary>
        /// Stores the selected state of the burner button but limited
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage diskBurnerPlusBitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/dvd-plus.png"));
        #endregion
        
        /// <summary>
        /// Backmessages messenger
        /// </summary>
        private BackMessenger _broadcastMessenger = new BackMessenger();

        #region Handler fields
        /// <summary>
        /// Handler for messages from back
        /// </summary>
        private NotificationMessageHandler _notificationBackMessageHandler;

        /// <summary>
        /// Guards the three connection-notice flags. They are changed both by UI handlers and by
        /// the System.Timers callback, which runs on a pool thread.
        /// </summary>
        private object _locker = new object();
        /// <summary>
        /// 15000 ms = 15 seconds. After the connection-lost notice is hidden or dismissed, this
        /// countdown must elapse before _internetConnectionUnavailableMessageShown is cleared, so a
        /// new outage within those 15 seconds shows no second notice. The Elapsed handler stops the
        /// timer, so each Start gives one tick.
        /// </summary>
        private System.Timers.Timer _internetConnectionUnavailableMessageTimer = new System.Timers.Timer(15000);
        /// <summary>
        /// True from the moment the connection-lost notice is shown until the countdown elapses or
        /// the message panel is closed. InternetConnectionUnavailable shows the notice only while
        /// this is false.
        /// </summary>
        private bool _internetConnectionUnavailableMessageShown;
        /// <summary>
        /// A single Broadcast built once in InitConnectionMonitor and reused for every outage. Only
        /// its Title is refreshed each time it is shown.
        /// </summary>
        private Broadcast _internetConnectionUnavailableMessage;
        /// <summary>
        /// Set once the notice has been hidden, so InternetConnectionAvailable hides it and starts
        /// the countdown only once per outage.
        /// </summary>
        private bool _internetConnectionUnavailableMessageHidden;
        #endregion

        /// <summary>
        /// Application main window constructor
        /// </summary>
        public Main()
        {
            // The window is built in a fixed order: resources, XAML controls, tray events, then
            // panel handlers and the rest inside one try block.
            logger.Trace("Init Main window");

            // Registered before InitializeComponent and before SetWorkAreaState, which later
            // overwrites the key through the indexer. ResourceDictionary.Add throws on a duplicate
            // key, so constructing a second Main in the same run would fail here.
            Application.Current.Resources.Add("SelectedWorkState", WorkAreaState.Download);

            // InitializeComponent creates every named control (panels, tabs,
            // outputProfilesControl, messagesList) that the later steps use. InitTrayIcon has its
            // own try, so tray events are attached even if the steps below fail.
            InitializeComponent();
            InitTrayIcon();

            // Any exception from here on is logged and the constructor returns normally. The
            // window then stays partly set up instead of aborting application start.
            try
            {
                // Later WPFMessageBox dialogs are owned by this window.
                WPFMessageBox.MessageBox.MainWindow = this;
                // Panel events are attached before anything else can raise them, including the
                // startup download queued by HandleStartupParameters.
                InitPanels();
                // Binds the events list to the log collection before SetWindowInitState and the
                // panels start adding items.
                InitLogManager();

                logger.Trace("Init Main window: Set UI state");
                // Restores position, language, starting tab, silent-start tray hiding and the
                // events-list and sidebar layout.
                SetWindowInitState();

                // Completed tasks are kept across restarts unless the user chose to clear finished
                // downloads on restart.
                TaskManager.Instance.PersisCompletedTasks = !ApplicationSettings.Instance.ClearFinishedDownloadsOnRestart;                               

                // BeginInvoke queues work to run on the UI thread after the constructor returns.
                // Calls made at the same priority run in the order queued: activity handlers,
                // proxy cache, play tab, storyboard, and then the startup download.
                Dispatcher.BeginInvoke(new Action(InitActivityHandlers));

                // This try only covers queuing. An exception thrown later inside InitProxyHandler
                // surfaces on the dispatcher, not in this catch.
                try
                {
                    Dispatcher.BeginInvoke(new Action(InitProxyHandler));
                }
                catch (Exception ex)
                {
                    logger.TraceException("PerformOptionalChecks InitProxyHandler failed", ex);
                }

                try
                {
                    // Any failure while queuing the play-tab setup is ignored.
                    Dispatcher.BeginInvoke(new Action(InitPlayTab));
                }
                catch (Exception)
                {
                }

                // Implicit styles keyed by typeof(Window) do not apply to derived window classes
                // in WPF, so the style is looked up and applied explicitly. A missing resource
                // throws and ends construction through the outer catch.
                Style = (Style)FindResource(typeof(Window));

                // The splash screen is hidden only once the main window's controls exist and its
                // layout state is set.
                VDApp.HideCustomSplashScreen();

                // Set before InitExtendedFunctionality, which asks FunctionalityManagementCore
                // about registration and feature availability.
                FunctionalityManagementCore.Instance.HostAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                
                // Must run before HandleStartupParameters, because the startup profile id and the
                // startup conversion files both depend on outputProfilesControl having its items
                // and selection.
                InitProfiles();

                // The highlight storyboard is built on a later dispatcher turn.
                // eventListItem_Initialized calls Begin on it, and until then the storyboard has
                // no animation.
                Dispatcher.BeginInvoke(new Action(InitEventItemStoryboard));

                // Enables or disables the license-dependent menu items. Its own try keeps a
                // licensing failure from ending the constructor.
                InitExtendedFunctionality();                

                // URLs reported by the file watcher are handled through a dispatcher Invoke, so
                // the watcher may raise them from any thread.
                InitFileWatcher();
                // Runs last so that profiles, panels and the file watcher are ready before the
                // startup profile, URL and files are applied.
                HandleStartupParameters(VDApp);
                // Reached only when every step above succeeded; an earlier exception leaves
                // IsMainFormActive unchanged.
                VDApp.IsMainFormActive = true;
            }
            catch (Exception e)
            {
                // Logged at debug level only; no message is shown to the user.
                logger.DebugException("Exception during main window creation", e);
                return;
            }
        }

        /// <summary>
        /// Initialise sound manager
        /// </summary>
        private void InitSoundManager()
        {
            // Each of the three sounds is created only when its setting is non-null. A null
            // setting leaves whatever SoundManager already holds. This runs last in
            // OptionalChecks, so errors logged during the first few seconds have no sound, and
            // logManager_CollectionChanged checks for null before playing.
            if (ApplicationSettings.Instance.DownloadCompletedSound != null)
            {
                SoundManager.Instance.DownloadCompletedSound = ApplicationSettings.Instance.DownloadCompletedSound.Create();
            }

            if (ApplicationSettings.Instance.ConversionCompletedSound != null)
            {
                SoundManager.Instance.ConversionCompletedSound = ApplicationSettings.Instance.ConversionCompletedSound.Create();
            }

            if (ApplicationSettings.Instance.ErrorOccurredSound != null)
            {
                SoundManager.Instance.ErrorOccurredSound = ApplicationSettings.Instance.ErrorOccurredSound.Create();
            }
        }

        /// <summary>
        /// Initialise history catcher
        /// </summary>
        private void InitHistoryCatcher()
        {
            try
            {
                // History catcher settings are applied right away. The capture settings call is
                // pushed to a later dispatcher turn, so an exception from it is not caught by this
                // try.
                App currentApp = (App)App.Current;
                currentApp.ProcessHistoryCatcherSettings();

                Dispatcher.BeginInvoke((Action)(() => { currentApp.IntiWinCapSettings(); }));
            }
            catch (Exception ex)
            {
                // The log text names a different step; the exception is only logged and startup
                // continues.
                logger.DebugException("HideSplashScreen ProcessHistoryCatcherSettings", ex);
            }
        }

        /// <summary>
        /// Initialise proxy handler
        /// </summary>
        private void InitProxyHandler()
        {
            // The cache comes from App.CacheManager. When it is null the history panel gets no
            // items and panelDownload_Delete skips cache removal.
            ApplicationFileCache = ((App)App.Current).CacheManager;
            if (ApplicationFileCache != null)
            {
                panelHistory.SetItems(ApplicationFileCache.CachedItems);
            }
        }

        /// <summary>
        /// Initialise play tab
        /// </summary>
        private void InitPlayTab()
        {
            // The play tab shows the shared completed-operations collection from
            // CompletedOperationsManager.
            panelPlay.SetItems(CompletedOperationsManager.Instance.CompletedOperations);
        }

        /// <summary>
        /// Initialise extended functionality availability
        /// </summary>
        private void InitExtendedFunctionality()
        {
            try
            {
                // Wrapped so that a licensing query that throws during construction is logged
                // instead of ending the constructor.
                SetExtendedFunctionalityAvailability();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:SetExtendedFunctionalityAvailability failed", ex);
            }
        }
        /// <summary>
        /// Create clipboard listener
        /// </summary>
        private void InitClipboardListener()
        {
            logger.Trace("Init Main window: Add clipboard listener");
            // Polls every 100 ms. SetWindowInitState already enabled the timer during
            // construction, but this Tick handler is attached only when OptionalChecks runs about
            // five seconds later, so earlier ticks do nothing. Calling this twice would attach the
            // handler twice.
            tmrClipboard.Interval = new TimeSpan(0, 0, 0, 0, 100);
            tmrClipboard.Tick += new EventHandler(tmrClipboard_Tick);
        }

        /// <summary>
        /// Create update checker timer
        /// </summary>
        private void InitUpdateTimer()
        {
            logger.Trace("Init Main window: Add Updates timer");
            // Six-hour interval. The first check at start is the AutoUpdate(false) call in
            // OptionalChecks; the tick repeats it only when CheckForUpdates is above zero.
            tmrUpdate.Interval = new TimeSpan(6, 0, 0);
            tmrUpdate.Tick += new EventHandler(tmrUpdate_Tick);
            tmrUpdate.IsEnabled = true;
        }

        /// <summary>
        /// Create download checker timer, for Watch later feature purpose
        /// </summary>
        private void InitAutoDownloadTimer()
        {
            logger.Trace("Init Main window: Add Downloads timer");

            // Subscribed before the timer is enabled, so tasks produced by the first
            // CheckDownloads call are not missed.
            WatchLaterDownloadsManager.Instance.NewDownloadTasks += WatchLaterDownloadsManager_NewDownloadTasks;

            // One-minute interval; each tick asks the watch-later manager to look for due
            // downloads.
            tmrAutodownload.Interval = new TimeSpan(0, 1, 0);
            tmrAutodownload.Tick += new EventHandler(tmrAutodownload_Tick);
            tmrAutodownload.IsEnabled = true;
        }

        void WatchLaterDownloadsManager_NewDownloadTasks(object sender, VD.Core.Common.EventArgs<System.Collections.Generic.IList<string>> e)
        {
            // Each reported URL is downloaded with the default conversion profile, not the one
            // selected in the UI, with no file dialog, an empty folder and the automatic flag set.
            // A null or empty list does nothing. If FindById returns null, the seven-argument
            // Download falls back to the profile selected in outputProfilesControl. A URL with a
            // playlist handler opens the batch dialog instead.
            IList<string> urls = e.Value;
            if (urls != null && urls.Count > 0)
            {
                VideoConversionProfile autoDownloadProfile = ConversionProfileManager.Instance.FindById(ConversionProfileManager.DEFAULT_PROFILE_ID);
                foreach (var url in urls)
                {
                    Download(url, null, false, string.Empty, null, autoDownloadProfile, true);
                }
            }
        }        

        /// <summary>
        /// Process auto-download timer event
        /// </summary>        
        void tmrAutodownload_Tick(object sender, EventArgs e)
        {
            // Due downloads are not returned here; they arrive through the NewDownloadTasks event
            // handled above.
            WatchLaterDownloadsManager.Instance.CheckDownloads();            
        }

        /// <summary>
        /// Create location menu
        /// </summary>
        private void InitLocationMenu()
        {
            // Builds the country menu used to choose which country's broadcast messages are
            // fetched. Specific cultures repeat regions, so entries are de-duplicated by
            // two-letter region code.
            var cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
            List<MenuItem> menus = new List<MenuItem>(cultures.Length);
            // The region from Utils.Country becomes a checked item at the top level of
            // mnuAutoDetectLocation, above the letter submenus that PopulateAutoDetectLocationMenu
            // adds.
            System.Globalization.RegionInfo region = new System.Globalization.RegionInfo(Utils.Country);
            MenuItem autoMenuItem = new MenuItem()
            {
                Header = region.EnglishName,
                Tag = region.TwoLetterISORegionName,
                IsCheckable = true,
                IsChecked = true
            };
            autoMenuItem.Click += new RoutedEventHandler(mnuAutoDetectLocation_Click);
            mnuAutoDetectLocation.Items.Add(autoMenuItem);
            foreach (var culture in cultures)
            {
                // The region is derived from each specific culture's name; several cultures can
                // give the same region.
                region = new System.Globalization.RegionInfo(culture.Name);
                var menu = new MenuItem()
                {
                    Header = region.EnglishName,
                    Tag = region.TwoLetterISORegionName,
                    IsCheckable = true                    
                };
                menu.Click += new RoutedEventHandler(mnuAutoDetectLocation_Click);
                // Only the first culture for each region code is kept. For example, en-US and
                // es-US both give "US", so only one United States item remains. Each check scans
                // the list built so far.
                if (menus.FirstOrDefault(mi => Equals(mi.Tag, menu.Tag)) == null)
                {
                    menus.Add(menu);
                }
            }
            // Items are ordered by English region name and then grouped under letter submenus.
            PopulateAutoDetectLocationMenu(menus.OrderBy(mi => mi.Header));

            // The grouped submenus now hold the items, so the temporary list is emptied.
            menus.Clear();
            menus = null;
        }

        /// <summary>
        /// Create system languages menu
        /// </summary>
        private void InitSystemLanguagesMenu()
        {
            // The installed UI culture is added first and checked, but gets no Click handler, so
            // choosing it does not run mnuSystemLanguage_Click.
            mnuSystemLanguage.Items.Add(new MenuItem()
            {
                Header = System.Globalization.CultureInfo.InstalledUICulture.DisplayName,
                Tag = System.Globalization.CultureInfo.InstalledUICulture,
                IsCheckable = true,
                IsChecked = true
            });
            // One item per supported language, each tagged with a CultureInfo. An unknown code
            // throws in the CultureInfo constructor; OptionalChecks catches that in the same try
            // as the location menu.
            foreach (WPFLocalization.SupportedLanguage language in WPFLocalization.SupportedLanguages.Languages)
            {
                var menu = new MenuItem()
                {
                    Header = language.Name,
                    Tag = new System.Globalization.CultureInfo(language.Code),
                    IsCheckable = true                    
                };
                menu.Click += new RoutedEventHandler(mnuSystemLanguage_Click);
                
                mnuSystemLanguage.Items.Add(menu);
            }
        }


        /// <summary>
        /// Initialise for activity handlers
        /// </summary>
        private void InitActivityHandlers() 
        {
            logger.Trace("Init Main window: Handle activity status");
            // Only these four panels report activity. Each change calls UpdateActivityState, which
            // shows or hides the busy animation.
            panelDownload.ActivityChange += new EventHandler(panel_ActivityChange);
            panelBrowser.ActivityChange += new EventHandler(panel_ActivityChange);
            panelSearch.ActivityChange += new EventHandler(panel_ActivityChange);
            panelRSS.ActivityChange += new EventHandler(panel_ActivityChange);

            InitActivityAnimations();
        }     

        /// <summary>
        /// Init connection monitor
        /// </summary>
        private void InitConnectionMonitor()
        {
            // The connection-lost notice is built once. Its first button opens the settings window
            // on the connection tab; its second starts the 15-second countdown.
            _internetConnectionUnavailableMessage = new Broadcast();
            
            _internetConnectionUnavailableMessage.Buttons = new SerializableList<RalveVo.Button>();
            _internetConnectionUnavailableMessage.Urgent = true;
            _internetConnectionUnavailableMessage.Buttons.Add(new RalveVo.Button { 
                Text = "Open Setting",
                Link = "opensetting",
                OnClickHandler = OnInternetConnectionUnavailableBackMessageSettingClick,
            });
            _internetConnectionUnavailableMessage.Buttons.Add(new RalveVo.Button
            {
                Text = "Hide",
                Link = "cancel",
                OnClickHandler = OnInternetConnectionUnavailableBackMessageCancelClick,
            });
            // The countdown handler is attached before the NetworkManager events, so the timer is
            // ready when the first outage arrives. These handlers call
            // _notificationBackMessageHandler, which InitBackMessager creates earlier in
            // OptionalChecks.
            _internetConnectionUnavailableMessageTimer.Elapsed += InternetConnectionUnavailableMessageTimerProc;
            NetworkManager.Instance.InternetConnectionUnavailableEvent += InternetConnectionUnavailable;
            NetworkManager.Instance.InternetConnectionAvailableEvent += InternetConnectionAvailable;
        }

        /// <summary>
        /// Initialise log manager
        /// </summary>
        private void InitLogManager()
        {
            // The log collection is a shared singleton. This window's dispatcher is handed to it
            // before the list binds to it.
            ErrorManagement.LogManager _logManager = ErrorManagement.LogManager.Instance;

            _logManager.CreatorDispatcher = this.Dispatcher;
            // Every new log item goes through logManager_CollectionChanged, which plays sounds and
            // shows balloons.
            _logManager.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(logManager_CollectionChanged);

            // The events list shows all log items, newest first by Occured, until
            // SortEventMessages replaces the sort on a header click.
            messagesList.ItemsSource = _logManager;
            messagesList.Items.SortDescriptions.Add(new SortDescription("Occured", ListSortDirection.Descending));            
        }

        /// <summary>
        /// Register handlers of UI panels
        /// </summary>
        private void InitPanels()
        {
            logger.Trace("Init Main window: Register handlers");
            // Search and RSS share the play, download and browse handlers. Their downloads go
            // through panel_Download, which records analytics and handles RTMP captures. The
            // download panel's own requests go to panelDownload_Download, which does neither.
            panelSearch.Play += new EventHandler<UrlEventArgs>(panelSearch_Play);
            panelSearch.Download += new EventHandler<DownloadEventArgs>(panel_Download);
            panelSearch.Browse += new EventHandler<UrlEventArgs>(panelSearch_Browse);            

            panelRSS.Play += new EventHandler<UrlEventArgs>(panelSearch_Play);
            panelRSS.Download += new EventHandler<DownloadEventArgs>(panel_Download);
            panelRSS.Browse += new EventHandler<UrlEventArgs>(panelSearch_Browse);
			panelRSS.OpenSettings += new EventHandler<VD.Core.Common.EventArgs<string>>(panel_OpenSettings);
            panelRSS.NewDownloadTasks += new EventHandler<VD.Core.Common.EventArgs<IList<MovieInfo>>>(panelRSS_NewDownloadTasks);

            panelDownload.Download += new EventHandler<DownloadEventArgs>(panelDownload_Download);
            panelDownload.Redownload += new EventHandler<RedownloadEventArgs>(panelDownload_Redownload);
            panelDownload.Delete += new EventHandler<UrlEventArgs>(panelDownload_Delete);
            panelDownload.AddToDVD += new EventHandler<VD.Core.Common.FileEventArgs>(panel_AddToDVD);

            panelBrowser.Download += new EventHandler<DownloadEventArgs>(panel_Download);
            panelBrowser.OpenSettings += new EventHandler<VD.Core.Common.EventArgs<string>>(panel_OpenSettings);

            // Both history callbacks are bound to a Download overload chosen by the delegate
            // signature, so navigation from the history panel also starts a download.
            panelHistory.DownloadProc = new HistoryPanel.DownloadFunction(Download);
            panelHistory.NavigateProc = new HistoryPanel.NavigateFunction(Download);            
			panelHistory.AddToDVD += new EventHandler<VD.Core.Common.FileEventArgs>(panel_AddToDVD);
			panelHistory.OpenSettings += new EventHandler<VD.Core.Common.EventArgs<string>>(panel_OpenSettings);

            panelDisk.AddToDVD += new EventHandler<VD.Core.Common.FileEventArgs>(panel_AddToDVD);

            // Closing the message panel resets the connection-notice flags and collapses its row.
            backMessagePanel.WindowClose += new EventHandler<MessageViewerCloseEventArgs>(backMessagePanel_WindowClose);

            // The disk panel can ask the window to switch back to the Download tab.
            panelDisk.SwitchToDownloadPanel += new EventHandler(panelDisk_SwitchToDownloadPanel);            

            // The message panel's HasMessage changes resize the grid row that holds it.
            backMessagePanel.PropertyChanged += new PropertyChangedEventHandler(backMessagePanel_PropertyChanged);            
        }

        /// <summary>
        /// Handler for switching to download tab 
        /// </summary>        
        void panelDisk_SwitchToDownloadPanel(object sender, EventArgs e)
        {
            // Goes through SetWorkAreaState so the tab button, action button and view menu change
            // together.
            SetWorkAreaState(WorkAreaState.Download);
        }

        /// <summary>
        /// Initialise activity storyboard
        /// </summary>
        private void InitActivityAnimations() 
        {
        }

        /// <summary>
        /// Initialise applcaition state operations
        /// </summary>
        private void HandleStartupParameters(App currentApp) 
        {
            // The profile is applied first, so the deferred startup URL and the startup conversion
            // files both use it.
            if (!string.IsNullOrEmpty(currentApp.StartupConversionProfileId))
            {
                SetConversionProfile(currentApp.StartupConversionProfileId);
            }

            if (!string.IsNullOrEmpty(currentApp.StartupDownloadUrl))
            {
                // Once the window has started, as a typed address: a refused one becomes an events-list item.
                Dispatcher.BeginInvoke(new Action(() => Download(currentApp.StartupDownloadUrl)));
            }

            // Conversion files are queued right away, while the startup URL waits on the
            // dispatcher. The profile is the currently selected group converted by
            // FromProfileGroup.
            if (currentApp.StartupConversionPath!=null && currentApp.StartupConversionPath.Count>0)
            {
                TaskManager.Instance.AddConversionTasks(currentApp.StartupConversionPath.ToArray(), 
                    ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem));
            }
        }

        /// <summary>
        /// Create broadcast messenger
        /// </summary>
        private void InitBackMessager()
        {
            // Sets up the broadcast messenger: the notification handler it displays through, a
            // 24-hour display interval, a one-hour update interval and the language-specific
            // broadcast location.
            if (_broadcastMessenger != null)
            {
                _notificationBackMessageHandler = new NotificationMessageHandler(this);
                _broadcastMessenger.MessageBrowser = _notificationBackMessageHandler;
                _broadcastMessenger.MessageDisplayInterval = TimeSpan.FromHours(24);
                _broadcastMessenger.BroadcastLocation = new Uri(TextUtil.EmbedLang("http://video-app.example/xml/broadcasts-{lang}.xml"));
                _broadcastMessenger.UpdateInterval = TimeSpan.FromHours(1);
                // Shares MessageManager's list of displayed messages;
                // mnuDevClearFilesAndCheck_Click clears this same list.
                _broadcastMessenger.DisplayedMessages = MessageManager.Instance.Messages;

                // The developer messages window gets the location as it is now. A later language
                // change in mnuSystemLanguage_Click sets the messenger's location only.
                DevMessagesWindow.Instance.MessagesURL = _broadcastMessenger.BroadcastLocation.ToString();
            }
        }  

        /// <summary>
        /// Perform optinal initialisations
        /// </summary>
        private void PerformOptionalChecks()
        {
            try
            {
                // A pool thread waits 5000 ms and then queues OptionalChecks back onto the UI
                // thread, keeping the first window appearance free of the slower checks. The try
                // only covers queuing the work item.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    Thread.Sleep(5000);
                    Dispatcher.BeginInvoke(new Action(OptionalChecks));
                });
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks failed", ex);
            }
        }

        /// <summary>
        /// Perform optinal initialisations
        /// </summary>
        private void OptionalChecks()
        {
            // Each step has its own try, so one failure is logged and the rest still run. Order
            // matters: InitBackMessager comes before the messenger is started and before
            // InitConnectionMonitor, whose handlers use the notification handler it creates.
            try
            {
                InitUpdateTimer();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks InitUpdateTimer failed", ex);
            }

            try
            {
                InitAutoDownloadTimer();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks InitAutoDownloadTimer failed", ex);
            }

            try
            {
                InitClipboardListener();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks InitClipboardListener failed", ex);
            }

            try
            {
                InitHistoryCatcher();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks InitHistoryCatcher failed", ex);
            }

            try
            {
                UpdateActivityState();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks UpdateActivityState failed", ex);
            }
            try
            {
                // CheckIfUpgradeRequired only queues its prompt. AutoUpdate(false) then checks for
                // a new version and may show a balloon. If the first call throws, AutoUpdate is
                // skipped for this start.
                CheckIfUpgradeRequired();
                AutoUpdate(false);
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:CheckIfUpgradeRequired failed", ex);
            }
            try
            {
                InitBackMessager();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:InitBackMessager failed", ex);
            }

            // Broadcasts are not started on the very first run of the application. The country is
            // filled from Utils.Country only when it is still null, since the location menu is
            // built after this.
            if (!ApplicationSettings.Instance.IsFirstStart && _broadcastMessenger != null)
            {
                try
                {
                    if (_broadcastMessenger.Country == null)
                    {
                        _broadcastMessenger.Country = Utils.Country;
                    }
                    _broadcastMessenger.Start();
                }
                catch (Exception ex)
                {
                    logger.TraceException("PerformOptionalChecks:BroadcastManager start failed", ex);
                }
            }

            try
            {
                InitLocationMenu();
                InitSystemLanguagesMenu();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:InitLocationMenu failed", ex);
            }
            
            // Attached outside any try and before Resume, so state changes caused by resuming
            // tasks already reach the scheduler-finish handler.
            TaskManager.Instance.ActiveStateChanged += new EventHandler(Instance_ActiveStateChanged);

            try
            {
                // Saved tasks resume only after timers, menus and the messenger are set up.
                TaskManager.Instance.Resume();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks TaskManager.Instance.Resume failed", ex);
            }

            try
            {
                // The connection monitor starts after Resume, so a connection lost while tasks
                // restart is reported once its events are attached.
                InitConnectionMonitor();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:InitConnectionMonitor failed", ex);
            }

            try
            {
                // Sounds are loaded last; until then, error items are logged without sound.
                InitSoundManager();
            }
            catch (Exception ex)
            {
                logger.TraceException("PerformOptionalChecks:InitSoundManager failed", ex);
            }
        }

        /// <summary>
        /// Bind upper right corner button handlers to application
        /// </summary>
        private void InitTrayIcon()
        {
            logger.Trace("InitTrayIcon");

            try
            {
                // The application owns the tray icon and raises these events; each one is routed
                // to a window handler here.
                VDApp.NotificationBaloonClick += new EventHandler(notifyIcon_BalloonTipClicked);
                VDApp.NotificationIconUpdatesClick += new EventHandler(updatesItem_Click);
                VDApp.NotificationIconVisitSiteClick += new EventHandler(visitSiteItem_Click);
                VDApp.NotificationIconHideClick += new EventHandler(showHideItem_Click);
                VDApp.NotificationIconMaximizeClick += new EventHandler(maximizeItem_Click);
                VDApp.NotificationIconExitClick += new EventHandler(exitItem_Click);
                VDApp.NotificationIconSchedulerClick+= new EventHandler(schedulerItem_Click); 
                VDApp.NotificationIconClick+= new EventHandler(notifyIcon_Click); 
            }
            catch (Exception ex)
            {
                logger.TraceException("InitTrayIcon failed", ex);
            }
        }
        /// <summary>
        /// Restore window from tray on mouse click
        /// </summary>    
        void notifyIcon_Click(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_Click");
            // The cast assumes the application passes Windows Forms mouse arguments. Only a left
            // click restores the window; other buttons are ignored here.
            System.Windows.Forms.MouseEventArgs mouseEvent = (System.Windows.Forms.MouseEventArgs)e;
            if (mouseEvent.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ActivateMainForm(WindowState.Normal);
            }
        }

        /// <summary>
        /// Initialise item selection storyboard
        /// </summary>
        private void InitEventItemStoryboard()
        {
            // A one-second colour animation from the given RGB colour to white that holds its end
            // value. eventListItem_Initialized begins it on log rows less than three seconds old.
            ColorAnimation animation = new ColorAnimation();
            animation.From = Color.FromRgb(116, 216, 63);
            animation.To = Color.FromRgb(255, 255, 255);            
            animation.Duration = new Duration(new TimeSpan(0, 0, 1));            
            animation.FillBehavior = FillBehavior.HoldEnd;
            animation.RepeatBehavior = new RepeatBehavior(1);
            animation.BeginTime = new TimeSpan(0, 0, 0);
             
            eventItemStoryboard.Children.Add(animation);

            // The target property is Background.Color of whichever element Begin receives, so each
            // list item animates its own background.
            Storyboard.SetTargetProperty(eventItemStoryboard, new PropertyPath("Background.Color"));
        }

        /// <summary>
        /// Entry point to the application, do the initialisation and then handle the windows messages
        /// </summary>
        private void Main_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Trace("Main_Loaded");

            // Adds an info item to the events list for each application start; it is not an error,
            // so no sound or balloon follows.
            ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
            {
                Type = ErrorManagement.LogItemType.Info,
                Description = WPFLocalization.LocExtension.GetString("ApplicationStartedEvent"),
                Occured = DateTime.Now,
            });
           
            string[] args = Environment.GetCommandLineArgs();
            // The /silent switch is read again here because SetWindowInitState keeps only its
            // effect, not the flag.
            bool isSilent = args.Contains("/silent");

            if (WindowState == WindowState.Normal && !isSilent)
            {
                // Setting Topmost true and then false brings the window above others without
                // leaving it always on top.
                Activate();
                Topmost = true;
                Topmost = false;
                Focus();
            }
            
            // Runs once per load; the deferred checks start five seconds from here.
            PerformOptionalChecks();
        }

        /// <summary>
        /// Determines if user should be prompted to contact us to receive new license
        /// </summary>
        private void CheckIfUpgradeRequired()
        {
            // The prompt is queued on the dispatcher so it appears after the current startup work.
            // It shows only while IsOldLicense is true. OK opens the localized license update page
            // and Cancel opens the revert page; either way OldLicenseNotified is then set.
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        if (FunctionalityManagementCore.Instance.IsOldLicense)
                        {
                            if (WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                WPFLocalization.LocExtension.GetString("OldLicense"),
                                WPFMessageBox.WPFMessageBoxButtons.OKCancel,
                                WPFMessageBox.WPFMessageBoxImage.Update
                                ) == WPFMessageBox.WPFMessageBoxResult.OK)
                            {
                                Process.Start(string.Format("http://video-app.example/{0}/update-license",
                                    WPFLocalization.LocalizationManager.UICulture.TwoLetterISOLanguageName));
                            }
                            else
                            {
                                Process.Start(string.Format("http://video-app.example/{0}/revert-update",
                                    WPFLocalization.LocalizationManager.UICulture.TwoLetterISOLanguageName));
                            }

                            ApplicationSettings.Instance.OldLicenseNotified = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.TraceException("CheckIfUpgradeRequired failed", ex);
                    }
                }));
        }

        /// <summary>
        /// Initialise application state, such as location, version, language etc 
        /// </summary>
        private void SetWindowInitState() 
        {
            // Restores the saved layout and state before the window is first shown.
            logger.Trace("SetWindowInitState");

            
            // Bounds are restored before the window state, so a maximized window still has its
            // saved normal bounds to return to.
            RestoreWindowPos();
            lblAppVersion.Text = WindowAbout.DetailedVersion;
            DisplayVersion();
            // An empty language setting means the installed UI culture.
            SetUILanguage(ApplicationSettings.Instance.Language);

            // The window always starts on the Download tab; this also sets the view menu from
            // ActivityExplorerMode.
            SetWorkAreaState(WorkAreaState.Download);

            string[] args = Environment.GetCommandLineArgs();
            bool isSilent = args.Contains("/silent");
           
            // A silent start hides the window, removes it from the taskbar and sends it to the
            // tray, which also sets _isHiddenToTray and shows the first-time tray notice.
            if (isSilent)
            {
                this.Visibility = Visibility.Hidden;
                ShowInTaskbar = false;
                MinimizeToTray();
            }
            else
            {
                this.Visibility = Visibility.Visible;
                // A normal start applies the saved window state, or Normal when position restoring
                // is off.
                RestoreWindowState();
                ShowInTaskbar = true;
            }

            ActivityMonitor.Instance.LogUserAction(UserActions.Init);

            // Enabled here, but the Tick handler is attached only in OptionalChecks, so polling
            // effectively begins a few seconds later.
            tmrClipboard.IsEnabled = true;

            // LargeTiles has no case here. Its menu item was already set by SetViewMenuState
            // through the SetWorkAreaState call above.
            switch(ApplicationSettings.Instance.ActivityExplorerMode)
            {
                case ExplorerMode.Details: mnuDetailsView.IsChecked = true; break;
                case ExplorerMode.Tiles: mnuTilesView.IsChecked = true; break;                
                case ExplorerMode.Content: mnuContentView.IsChecked = true; break;                
            }

            // The saved value is parsed ignoring case, so "opened" gives Opened. An unrecognised
            // string throws ArgumentException, which ends construction through the constructor's
            // catch.
            SetListViewState((EventsListStates)Enum.Parse(typeof(EventsListStates), 
                ApplicationSettings.Instance.LastEventsListViewState, true));

            // The setters also apply the layout. ShowEventsList parses the saved list state again
            // or hides the list, and ShowSidebar sets the sidebar column width.
            ShowEventsList = ApplicationSettings.Instance.DisplayEventsList;
            ShowSidebar = ApplicationSettings.Instance.DisplaySidebar;
        }

        /// <summary>
        /// Write version in the status line.
        /// </summary>
        private void DisplayVersion() 
        {
            // The version label is set from WindowAbout.DetailedVersion.
            lblAppVersion.Text = WindowAbout.DetailedVersion;
        }

        /// <summary>
        /// Set or reset application UI language
        /// </summary>
        private void SetUILanguage(string language) 
        {
            logger.Trace("SetUILanguage");
            // An invalid culture name throws from the CultureInfo constructor; during construction
            // that ends in the constructor's catch.
            if (!string.IsNullOrEmpty(language))
            {                
                WPFLocalization.LocalizationManager.UICulture = new System.Globalization.CultureInfo(language);
            }
            else
            {
                WPFLocalization.LocalizationManager.UICulture = System.Globalization.CultureInfo.InstalledUICulture;
            }
        }

        /// <summary>
        /// Set application main window state and
        /// bring window to foreground
        /// </summary>
        private void ActivateMainForm(WindowState windowState)
        {
            logger.Trace("ActivateMainForm");

            // The window state changes only when the window is minimized, so an already normal or
            // maximized window keeps its size. Every activation also switches to the Download tab
            // and clears _isHiddenToTray.
            ShowInTaskbar = true;
            Show();
            if ( WindowState == WindowState.Minimized ) {
                WindowState = windowState;
            }
            SetWorkAreaState(WorkAreaState.Download);
            Activate();
            _isHiddenToTray = false;
        }

        /// <summary>
        /// Open batch download window
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("MenuItem_Click");

            // Logged to analytics under the "Settings" screen name, with the window size.
            GAMeasurement.ApplicationTrackManager.Instance.LogScreen("Settings",
                (int)this.Width, (int)this.Height);

            // The batch dialog gets the Download method to call for each URL and the selected
            // group. The as-cast gives null when the selection is not a ProfileGroup.
            var batchWin = new BatchDownload(Download, outputProfilesControl.SelectedItem as ProfileGroup) { Owner = this };            
            batchWin.ShowDialog();
        }

        /// <summary>
        /// Perform application exit
        /// </summary>
        private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ExitMenuItem_Click");

            // silentClose skips the close-action question in Window_Closing, but not the
            // active-tasks question.
            silentClose = true;
            Close();
        }

        /// <summary>
        /// Open settings window
        /// </summary>
        private void SettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("SettingsMenuItem_Click");

            // A null tab name is passed through to the settings window.
            OpenSettings(null);
        }

        /// <summary>
        /// Handle update checking click
        /// </summary>
        private void CheckForUpdatesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("CheckForUpdatesMenuItem_Click");

            // With true, AutoUpdate reports the result in a message box whether or not an update
            // exists.
            AutoUpdate(true);            
        }

        /// <summary>
        /// Handle about form display
        /// </summary>
        private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("AboutMenuItem_Click");

            // Shown modally, owned by this window.
            new WindowAbout() { Owner = this }.ShowDialog();            
        }
        /// <summary>
        /// Map state of screen to available functions
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private FunctionalityManagementCore.LimitedFunctions StateToFunctions(WorkAreaState state)
        { 
            // Only four work areas are license-limited. SetWorkAreaState calls CheckAvailability
            // only for these, so Undefined is not passed to it from there.
            switch (state)
            {
                case WorkAreaState.History:
                    return FunctionalityManagementCore.LimitedFunctions.History;
                case WorkAreaState.Rss:
                    return FunctionalityManagementCore.LimitedFunctions.RSS;
                case WorkAreaState.Disk:
                    return FunctionalityManagementCore.LimitedFunctions.Disk;
                case WorkAreaState.Burn:
                    return FunctionalityManagementCore.LimitedFunctions.Burn;
                default:
                    return FunctionalityManagementCore.LimitedFunctions.Undefined;
            }
        }

        /// <summary>
        /// Set by SetPanelState to the visible panel when it is an IActionTab, and cleared at the
        /// start of every SetWorkAreaState. The main button and the main text field forward their
        /// events to it.
        /// </summary>
        protected IActionTab ActiveActionTab { get; set; }

        /// <summary>
        /// Display work area state
        /// </summary>
        private void SetPanelState(object panel, RadioButton relatedButton, bool isEnabled)
        {
            // Anything that is not a UIElement is ignored, including null.
            if (panel == null || !(panel is UIElement)) return;            
            
            UIElement element = (UIElement)panel;
            // Hidden keeps the panel's layout space, unlike Collapsed.
            element.Visibility = isEnabled ? Visibility.Visible : Visibility.Hidden;
            // The related tab button is only ever switched on here, never cleared; it is set to
            // checked when its panel becomes visible.
            if (relatedButton.IsChecked != true)
            {
                relatedButton.IsChecked = element.Visibility == Visibility.Visible;
            }

            if (isEnabled)
            {
                // Action tabs get the main button with their own caption and the profile selector;
                // other panels hide both.
                if (panel is IActionTab)
                {
                    IActionTab actionPanel = (IActionTab)panel;
                    ActiveActionTab = actionPanel;
                    btnMainActionButton.Content = actionPanel.MainButtonCaption;
                    btnMainActionButton.Visibility = System.Windows.Visibility.Visible;
                    outputProfilesControl.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    btnMainActionButton.Visibility = System.Windows.Visibility.Hidden;
                    outputProfilesControl.Visibility = System.Windows.Visibility.Hidden;
                }

                // Text tabs show the shared text field with their caption as tooltip and
                // watermark.
                if (panel is IActionTextTab)
                {
                    txtMainTextField.Visibility = System.Windows.Visibility.Visible;
                    txtMainTextField.ToolTip = ((IActionTextTab)panel).TextFieldCaption;
                    txtMainTextField.Watermark = ((IActionTextTab)panel).TextFieldCaption;
                }
                else
                {
                    txtMainTextField.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Display work area state
        /// </summary>
        private void SetWorkAreaState(WorkAreaState state)
        {
            logger.Trace("SetWorkAreaState");

            // Cleared first, so that ending on a panel that is not an action tab leaves no
            // forwarding target.
            ActiveActionTab = null;
            // Non-limited areas switch at once. The four limited ones switch only when
            // CheckAvailability allows it; the window is passed as its third argument.
            if( !(state==WorkAreaState.History || state==WorkAreaState.Rss || state==WorkAreaState.Disk || state == WorkAreaState.Burn)
                    || 
                FunctionalityManagementCore.Instance.CheckAvailability(StateToFunctions(state), true, this))
            {
                // Each panel is shown only when its state matches, so at most one of the eight is
                // visible.
                SetPanelState(panelSearch, tabSearch, state == WorkAreaState.Search);
                SetPanelState(panelDownload, tabDownload, state == WorkAreaState.Download);
                SetPanelState(panelBrowser, tabBrowser, state == WorkAreaState.Browser);
                SetPanelState(panelHistory, tabHistory, state == WorkAreaState.History);
                SetPanelState(panelDisk, tabDisk, state == WorkAreaState.Disk);
                SetPanelState(panelRSS, tabRss, state == WorkAreaState.Rss);
                SetPanelState(panelDVD, tabBurn, state == WorkAreaState.Burn);
                SetPanelState(panelPlay, tabPlay, state == WorkAreaState.Play);

                // The profile selector is hidden while the Burn tab is checked, whatever
                // SetPanelState decided for it.
                outputProfilesControl.Visibility = tabBurn.IsChecked != true ? System.Windows.Visibility.Visible : Visibility.Hidden;
                if (panelBrowser.Visibility == Visibility.Visible)
                {
                    // The browser and disk panels are activated when they become visible. The wait
                    // cursor covers the disk panel's activation.
                    panelBrowser.Activate();
                }
                if (panelDisk.Visibility == Visibility.Visible)
                {
                    Cursor = Cursors.Wait;

                    panelDisk.Activate();
                    Cursor = Cursors.Arrow;
                }
            }
            else
            {
                //recover
                SetPanelState(panelDownload, tabDownload, panelDownload.Visibility == Visibility.Visible);
                // Together with the call above, this re-applies the current visibility of the
                // download, search and browser panels. That restores ActiveActionTab and the main
                // button, which were cleared at the start.
                SetPanelState(panelSearch, tabSearch, panelSearch.Visibility == Visibility.Visible);
                SetPanelState(panelBrowser, tabBrowser, panelBrowser.Visibility == Visibility.Visible);
            }

            // The resource takes the requested state in both branches.
            Application.Current.Resources["SelectedWorkState"] = state;
            // The view menu shows the stored explorer mode of the new tab. Browser and Burn have
            // no stored mode, so the menu stays as it was.
            if (state == WorkAreaState.Download)
            {
                SetViewMenuState(ApplicationSettings.Instance.ActivityExplorerMode);
            }
            else if (state == WorkAreaState.Search)
            {
                SetViewMenuState(ApplicationSettings.Instance.SearchExplorerMode);
            }
            else if (state == WorkAreaState.Rss)
            {
                SetViewMenuState(ApplicationSettings.Instance.RssExplorerMode);
            }
            else if (state == WorkAreaState.History)
            {
                SetViewMenuState(ApplicationSettings.Instance.HistoryExplorerMode);
            }
            else if (state == WorkAreaState.Disk)
            {
                SetViewMenuState(ApplicationSettings.Instance.DiskExplorerMode);
            }
            else if (state == WorkAreaState.Play)
            {
                SetViewMenuState(ApplicationSettings.Instance.PlayExplorerMode);
            }

            // The analytics screen name is the enum member name, for example "Download", with the
            // window size.
            GAMeasurement.ApplicationTrackManager.Instance.LogScreen(
                Enum.GetName(typeof(WorkAreaState), state),
                (int)this.Width, (int)this.Height);
        }

        /// <summary>
        /// Check the view menu item of the given explorer mode
        /// </summary>
        /// <param name="mode"></param>
        private void SetViewMenuState(ExplorerMode mode)
        {            
            // Exactly one item is checked when the mode is one of the four; any other value
            // unchecks all four.
            mnuDetailsView.IsChecked = mode == ExplorerMode.Details;
            mnuTilesView.IsChecked = mode == ExplorerMode.Tiles;
            mnuLargeTilesView.IsChecked = mode == ExplorerMode.LargeTiles;
            mnuContentView.IsChecked = mode == ExplorerMode.Content;
        }

        /// <summary>
        /// Update application activity animation
        /// </summary>
        private void UpdateActivityState() 
        {
            // Activity is read on the calling thread. Invoke then updates the animation on the UI
            // thread and blocks until done, so this works from the UI thread or any other.
            bool isActive = panelDownload.IsActive
                || panelBrowser.IsActive
                || panelSearch.IsActive
                || panelRSS.IsActive;

            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new ThreadStart(() => {
                if (isActive)
                {
                    animActivity.Show();
                }
                else
                {
                    animActivity.Hide();
                }

                SetActivityAnimationState();                
            }));
        }

        /// <summary>
        /// Set animation state
        /// </summary>
        private void SetActivityAnimationState() 
        {
        }
        /// <summary>
        /// Control download screen from mouse click
        /// </summary>        
        private void tabDownload_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabDownload_Checked");
            // Switches the work area to Download.
            SetWorkAreaState(WorkAreaState.Download);
        }

        /// <summary>
        /// Control search screen from mouse click
        /// </summary>        
        private void tabSearch_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabSearch_Checked");
            // Switches the work area to Search.
            SetWorkAreaState(WorkAreaState.Search);
        }

        /// <summary>
        /// Control browser screen from mouse click
        /// </summary>        
        private void tabBrowser_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabBrowser_Checked");
            // Switches the work area to Browser.
            SetWorkAreaState(WorkAreaState.Browser);
        }

        /// <summary>
        /// Control history screen from mouse click
        /// </summary>        
        private void tabHistory_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabHistory_Checked");
            // History is license-limited, so SetWorkAreaState may refuse it and keep the current
            // panel.
            SetWorkAreaState(WorkAreaState.History);
        }

        /// <summary>
        /// Perform clean up operations after application close
        /// </summary>        
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            logger.Trace("Window_Closing");
            
            // The close is decided in two stages, close action first and then active tasks. With
            // silentClose set, the first stage is skipped. Minimize always cancels and goes to the
            // tray. Default asks the user: No goes to the tray and Yes continues. Any other action
            // continues.
            ApplicationSettings.CloseActions defaultAction = ApplicationSettings.Instance.DefaultCloseAction;
            if (!silentClose)
            {
                if (defaultAction == ApplicationSettings.CloseActions.Minimize
                    ||                    
                    (defaultAction == ApplicationSettings.CloseActions.Default
                        && 
                        WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                            string.Format("{0}\n\n({1})", 
                                WPFLocalization.LocExtension.GetString("ExitPrompt"),
                                WPFLocalization.LocExtension.GetString("CanBeAdjusted")
                                ),
                            WPFMessageBox.WPFMessageBoxButtons.YesNo,
                            WPFMessageBox.WPFMessageBoxImage.Warning) ==
                        WPFMessageBox.WPFMessageBoxResult.No)
                   )
                {
                    e.Cancel = true;
                    MinimizeToTray();
                }
            }

            // Only a close that survived the first stage reaches the task check. If tasks are
            // active and the user answers No, the close is cancelled and the window stays as it
            // is. Otherwise the task manager is disposed and the window, profile and column state
            // are saved.
            if (!e.Cancel)
            {
                if (TaskManager.Instance.IsActive &&
                   WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                WPFLocalization.LocExtension.GetString("ActiveTasksNotification"),
                                                WPFMessageBox.WPFMessageBoxButtons.YesNo,
                                                WPFMessageBox.WPFMessageBoxImage.Warning
                                             ) == WPFMessageBox.WPFMessageBoxResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    TaskManager.Instance.Dispose();
                    SaveWindowState();
                    SaveSelectedProfile();
                    panelDownload.SaveColumnsState();
                }
            }

            // Reset even when the close was cancelled, so the next ordinary close asks again.
            silentClose = false;
            if (!e.Cancel)
            {
                // Explicit shutdown ends the application even if other windows are still open.
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Save window state
        /// </summary>
        private void SaveWindowState() {
            try
            {
                // Bounds are saved only in the Normal state, so a maximized or minimized window
                // does not overwrite the restored bounds. The state itself is always saved,
                // Minimized included, and RestoreWindowState applies it on the next start.
                if (WindowState == WindowState.Normal)
                {
                   ApplicationSettings.Instance.LastWindowPosLeft = Left;
                   ApplicationSettings.Instance.LastWindowPosTop = Top;
                   ApplicationSettings.Instance.LastWindowWidth = Width;
                   ApplicationSettings.Instance.LastWindowHeight = Height;                    
                }
                ApplicationSettings.Instance.LastWindowState = WindowState;
            }
            catch (Exception ex)
            {
                logger.DebugException("Unable to save window state", ex);
            }
        }

        /// <summary>
        /// Restore window state
        /// </summary>
        private void RestoreWindowPos() 
        {
            // With restoring off, the window keeps the size and position from its XAML.
            if (ApplicationSettings.Instance.RestoreDefaultPosition)
            {
                try
                {
                    Left = ApplicationSettings.Instance.LastWindowPosLeft;
                    Top = ApplicationSettings.Instance.LastWindowPosTop;
                    Width = ApplicationSettings.Instance.LastWindowWidth;
                    Height = ApplicationSettings.Instance.LastWindowHeight;
                }
                catch (Exception ex)
                {
                    logger.DebugException("Unable to restore window position", ex);
                }
            }
        }

        /// <summary>
        /// Restore window state
        /// </summary>
        private void RestoreWindowState()
        {
            // With restoring off, the window always starts Normal instead of the saved state.
            if (ApplicationSettings.Instance.RestoreDefaultPosition)
            {
                try
                {
                    WindowState = ApplicationSettings.Instance.LastWindowState;
                }
                catch (Exception ex)
                {
                    logger.DebugException("Unable to restore window state", ex);
                }
            }
            else
            {
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Save last selected conversion profile
        /// </summary>
        private void SaveSelectedProfile() {
            logger.Trace("SaveSelectedProfile");

            // The group's Identity is stored so InitProfiles can select the same group on the next
            // start.
            if (outputProfilesControl.SelectedItem != null)
            {
                ApplicationSettings.Instance.ConversionProfileIdentify =
                    (outputProfilesControl.SelectedItem as ProfileGroup).Identity;
            }
        }

        /// <summary>
        /// Retore last selected conversion profile or default profile
        /// </summary>
        private void InitProfiles() {
            logger.Trace("InitProfiles");

            // The selector lists every profile group from ConversionProfileManager.
            outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;            
           
            logger.Trace("RestoreSelectedProfile");
            // A missing saved id, or one that FindById no longer knows, is replaced by the default
            // id, so the selector always gets an id to search for.
            if (String.IsNullOrEmpty(ApplicationSettings.Instance.ConversionProfileIdentify) || (ConversionProfileManager.Instance.FindById(ApplicationSettings.Instance.ConversionProfileIdentify) == null))
            {
                ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;
            }
            outputProfilesControl.SelectedItem = outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
            // The DataContext follows the selection; SetConversionProfile keeps the same pair.
            outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
        }

        /// <summary>
        /// Move application main window to tray area and hide
        /// </summary>
        private void MinimizeToTray() {

            logger.Trace("MinimizeToTray");            
            // The window is minimized before it is hidden, so showHideItem_Click, which tests for
            // Minimized, can bring it back. The first-time tray notice appears once per run,
            // because isFirstTimeMinimized is not saved.
            WindowState = WindowState.Minimized;
            Hide();
            if (isFirstTimeMinimized)
            {
                VDApp.ShowFirstTimeNotification();
                isFirstTimeMinimized = false;
            }
            _isHiddenToTray = true;
        }       

        /// <summary>
        /// Gets application default folder
        /// </summary>
        private string ApplicationDataFolder {
            get {
                // A "TelmeLin" folder under the local application data folder, logged on every
                // read. AutoUpdate creates it when missing.
                string folder = Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                    "TelmeLin");
                logger.Trace(string.Format("ApplicationDataFolder={0}", folder));
                return folder;
            }
        }

        /// <summary>
        /// Handle windows messages
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Hooked in OnSourceInitialized. It handles WM_COPYDATA payloads and the custom
            // activation message; every other message passes through with handled left false.
            if (msg == Win32.WM_COPYDATA)
            {
                logger.Trace("WndProc WM_COPYDATA");

                // lParam points to the sender's COPYDATASTRUCT; lpData holds the payload and
                // cbData its length.
                Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT) Marshal.PtrToStructure(lParam, typeof (Win32.COPYDATASTRUCT));
                
                string unicodeString = Marshal.PtrToStringUni(cds.lpData, cds.cbData/2);

                try
                {
                    // The payload is read as a null-terminated ANSI string.
                    string strTmp = Marshal.PtrToStringAnsi(cds.lpData);
                    try
                    {
                        // Remove keeps the first cbData characters. When the string is no longer
                        // than cbData, Remove throws and the empty catch keeps the whole string.
                        strTmp = strTmp.Remove(cds.cbData);
                    }
                    catch
                    {
                    }

                    // A leading slash marks command-line style parameters, handled by
                    // HandleMessageCommands.
                    if (strTmp.StartsWith("/"))  //command handler
                    {
                        HandleMessageCommands(strTmp);
                    }
                    else  //store url to the capture and activate the main window
                    {
                        string url;
                        if (!strTmp.StartsWith(WM_PREFIX_ISSUPPORTED))  //store and activate window
                        {
                            // Text before the first newline does not become part of the URL. For
                            // "12\nURL", pos is 2 and the URL is the rest without newlines. With
                            // no newline (-1) or a newline at the start (0), the whole string
                            // minus newlines is the URL.
                            int pos = strTmp.IndexOf("\n");
                            if (pos < 1)
                            {
                                url = strTmp.Replace("\n", String.Empty);
                            }
                            else
                            {
                                url = strTmp.Substring(pos).Replace("\n", String.Empty);
                                string side = strTmp.Substring(0, pos);
                                if (!String.IsNullOrEmpty(side))
                                {
                                    int leftSide = 0;
                                    Int32.TryParse(side, out leftSide);
                                }
                            }

                            // A URL brings the window forward on the Download tab, restores it
                            // from minimized, fills the URL box and starts the download with a
                            // file dialog.
                            SetWorkAreaState(WorkAreaState.Download);
                            Show();

                            if (WindowState == WindowState.Minimized && WindowState == WindowState.Minimized)
                            {
                                WindowState = WindowState.Normal;
                            }
                            
                            panelDownload.Url = url;                            
                            Download(url);
                        } 
                        else if (strTmp.Length > WM_PREFIX_ISSUPPORTED.Length) //check support
                        {
                            // Skips the prefix and one separator. When nothing follows, the URL is
                            // empty and zero is returned. A payload exactly as long as the prefix
                            // skips this branch and only activates the window.
                            url = strTmp.Substring(WM_PREFIX_ISSUPPORTED.Length + 1);
                            if (!string.IsNullOrEmpty(url))
                            {
                                VideoDownloadHandler urlHandler = url.GetHandlerByURL();
                                // The result is 1 when a handler exists and 0 otherwise. Returning
                                // here skips the activation below, so support queries do not bring
                                // the window forward.
                                handled = urlHandler != null;
                                return (urlHandler != null ? new IntPtr(1) : IntPtr.Zero);
                            }
                            else
                            {
                                return IntPtr.Zero;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parsing or download errors are logged, and the window is still activated
                    // below.
                    logger.TraceException("WndProc WM_COPYDATA", ex);
                }

                Activate();
                Focus();
            }
            else if (msg == WM_ACTIVATE_APP)
            {
                logger.Trace("WndProc WM_ACTIVATE_APP");

                // The window is shown, restored from minimized, switched to the Download tab and
                // activated.
                Show();
                if (WindowState == WindowState.Minimized && WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;                    
                }
                SetWorkAreaState(WorkAreaState.Download);
                Activate();                
                Focus();
            }
            
            // Zero with handled left false lets the message continue to default processing.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Handle command line style messages: files to convert and conversion profile
        /// </summary>
        private void HandleMessageCommands(string command)
        {
            // Splitting on '/' gives an empty first element for the leading slash, and each later
            // element begins with its keyword. For example, "/file \"a.mp4\"/profileid X" gives
            // "file \"a.mp4\"" and "profileid X".
            if (string.IsNullOrEmpty(command)) return;

            var parameters = command.Split(new char[] { '/' });
            var app = (App)App.Current;
            
            IList<string> filesToConvert = new List<string>();

            foreach (string parameter in parameters)
            {
                if (parameter.StartsWith("file")) // /file
                {
                    // The text after the keyword is trimmed, and one pair of surrounding double
                    // quotes is removed.
                    string value = parameter.Substring("file".Length);
                    if (!String.IsNullOrEmpty(value))
                    {
                        value = value.Trim();
                        if (!String.IsNullOrEmpty(value))
                        {
                            if (value.StartsWith("\"") && value.EndsWith("\""))
                            {
                                value = value.Substring(1, value.Length - 2);
                            }
                            if (!string.IsNullOrEmpty(value))
                            {
                                filesToConvert.Add(value);
                            }                            
                        }
                    }
                }
                else if (parameter.StartsWith("profileid"))  // /profileid
                {
                    // Tested before "profile", because "profileid" also starts with "profile".
                    string value = parameter.Substring("profileid".Length);
                    if (!string.IsNullOrEmpty(value))
                    {
                        value = value.Trim();
                        if (!string.IsNullOrEmpty(value))
                        {
                            if (value.StartsWith("\"") && value.EndsWith("\""))
                            {
                                value = value.Substring(1, value.Length - 2);
                            }

                            SetConversionProfile(value);
                        }
                    }
                }
                else if (parameter.StartsWith("profile")) // /profile
                {
                    string value = parameter.Substring("profile".Length);
                    if (!String.IsNullOrEmpty(value))
                    {
                        value = value.Trim();
                        if (!String.IsNullOrEmpty(value))
                        {
                            if (value.StartsWith("\"") && value.EndsWith("\""))
                            {
                                value = value.Substring(1, value.Length - 2);
                            }
                            
                            if (!String.IsNullOrEmpty(value))
                            {
                                // Looked up by name and then selected by Identity. An exception
                                // here is caught by WndProc's try.
                                SetConversionProfile(ConversionProfileManager.Instance.Find(value).Identity);
                            }
                        }
                    }
                }
            }

            // Files are queued after every parameter is parsed, so a profile given anywhere in the
            // command applies to them.
            if (filesToConvert.Count > 0)
            {
                TaskManager.Instance.AddConversionTasks(filesToConvert.ToArray(), ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem));
            }
        }

        /// <summary>
        /// Select conversion profile by its identifier
        /// </summary>
        private void SetConversionProfile(string profileId)
        {
            // Search returns the group with this id. If none matches, the selection becomes null,
            // and Download(url, bool, path) then shows NoConversionProfileSpecified.
            outputProfilesControl.SelectedItem = outputProfilesControl.Search(profileId);
            outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
        }

        /// <summary>
        /// Control download screen from mouse click
        /// </summary>        
        private void tabDisk_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabDisk_Checked");
            SetWorkAreaState(WorkAreaState.Disk);
        }

        /// <summary>
        /// Menu handler for application minimizing process
        /// </summary>
        private void MinimizeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("MinimizeMenuItem_Click");

            // A plain minimize keeps the taskbar button, unlike MinimizeToTray.
            WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Menu handler for application minimizing to tray process
        /// </summary>
        private void MinimizeTrayMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("MinimizeTrayMenuItem_Click");

            MinimizeToTray();
        }
        /// <summary>
        /// Testing download actions
        /// </summary>        
        private void TestAllMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("TestAllMenuItem_Click");
            // Reads one URL per line from TestList.txt next to the executable, asks for a target
            // folder and queues every URL with the selected profile on a background thread. Each
            // URL's failure is logged separately.
            if (WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                WPFLocalization.LocExtension.GetString("TestSitesMessage"),
                WPFMessageBox.WPFMessageBoxButtons.OKCancel,
                WPFMessageBox.WPFMessageBoxImage.None
                ) == WPFMessageBox.WPFMessageBoxResult.OK)
            {
                string filePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "TestList.txt");
                if (File.Exists(filePath))
                {
                    string folderPath;
                    string[] videoURLs = File.ReadAllLines(filePath);
                    BrowseButton folderDialog = new BrowseButton();
                    var res = folderDialog.GetFolder(null, out folderPath);
                    if (res == System.Windows.Forms.DialogResult.OK)
                    {
                        // The finally resumes the task manager as soon as the thread has started.
                        // The thread suspends it again itself and resumes it after the last URL.
                        TaskManager.Instance.Suspend();
                        try
                        {
                            VideoConversionProfile profile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem);
                            Thread testThread = new Thread(new ThreadStart(() =>
                            {                                
                                TaskManager.Instance.Suspend();
                                foreach (string videoUrl in videoURLs)
                                {
                                    try
                                    {
                                        panelDownload.AddDownloadTask(videoUrl,
                                                                      null,
                                                                      false,
                                                                      folderPath,
                                                                      profile,
                                                                      null,
                                                                      false);
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                                        {
                                            Type = ErrorManagement.LogItemType.Exception,
                                            Exception = ex,
                                            Occured = DateTime.Now,
                                            Description = "Download test failed",
                                            TaskEventType = ErrorManagement.TaskEventType.None,
                                        });
                                    }
                                }
                                
                                TaskManager.Instance.Resume();
                            }));
                            
                            testThread.Start();
                        }
                        finally
                        {
                            TaskManager.Instance.Resume();
                        }

                    }
                }
                else
                {
                    // A missing list file adds an error item to the events list and queues
                    // nothing.
                    ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                    {
                        Type = ErrorManagement.LogItemType.Error,
                        Description = WPFLocalization.LocExtension.GetString("LatestVersionAlreadyInstalled"),
                    });
                }
            }
        }

        /// <summary>
        /// Handle License dialog click
        /// </summary>
        private void RegisterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("RegisterMenuItem_Click");
            // Menu availability is refreshed after the license dialog closes, in case registration
            // changed.
            new WindowLicense { Owner = this }.ShowDialog();
            SetExtendedFunctionalityAvailability();
        }

        /// <summary>
        /// Set availability of extended functionality such as history logging and so on
        /// </summary>
        private void SetExtendedFunctionalityAvailability()
        {
            logger.Trace("SetExtendedFunctionalityAvailability");

            // Register is enabled only while unregistered and without plus features; PlusSupport
            // is its exact opposite. The history, proxy and scheduler items each need registration
            // and availability of their own feature.
            RegisterMenuItem.IsEnabled = !FunctionalityManagementCore.Instance.IsRegistered && !FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.PlusFeatures, false, null);
            PlusSupport.IsEnabled = FunctionalityManagementCore.Instance.IsRegistered || FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.PlusFeatures, false, null);
            
            EnableHistoryMenuItem.IsEnabled = FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.History, false, null);                                    

            EnableProxyMenuItem.IsEnabled = FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Proxy, false, null);                        

            EnableSchedulerMenuItem.IsEnabled = FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Scheduler, false, null);                                    


            DisplayVersion();
        }

        /// <summary>
        /// Report a problem, offering an update first when a newer version exists
        /// </summary>
        private void ReportAProblemMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ReportAProblemMenuItem_Click");

            // The wait cursor covers the version check and is restored in the finally even if it
            // throws.
            Cursor = Cursors.Wait;
            try
            {
                // Reading the property runs the version check on first use and also fills
                // LatestAvailableVersion for the message.
                bool isNewVersionAvailable = IsNewVersionAvailable;

                // With no newer version the report dialog opens at once. With one, OK starts
                // DoUpdate(true) and Cancel opens the report dialog anyway.
                if (!isNewVersionAvailable || WPFMessageBox.MessageBox.Show(
                    WPFLocalization.LocExtension.GetString("ApplicationName"),
                    string.Format(
                        WPFLocalization.LocExtension.GetString(
                            "BugReportNewVersionNotification"),
                        WindowAbout.ShortVersion, LatestAvailableVersion),
                    WPFMessageBox.WPFMessageBoxButtons.OKCancel,
                    WPFMessageBox.WPFMessageBoxImage.Warning) ==
                WPFMessageBox.WPFMessageBoxResult.Cancel)
                {                    
                    ReportABug();
                }
                else
                {                    
                    DoUpdate(true);                    
                }
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Reporting the problem to user
        /// </summary>
        private void ReportABug()
        {            
            // Shown modally, owned by this window.
            new ReportABug { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Handle hot keys click
        /// </summary>        
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift with P, S or H toggles the proxy, scheduler or history menu item.
            if (((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0) && (e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                switch (e.Key)
                {                    
                    case Key.P:
                        EnableProxyMenuItem.IsChecked = !EnableProxyMenuItem.IsChecked;
                        break;
                    case Key.S:
                        EnableSchedulerMenuItem.IsChecked = !EnableSchedulerMenuItem.IsChecked;
                        break;
                    case Key.H:
                        EnableHistoryMenuItem.IsChecked = !EnableHistoryMenuItem.IsChecked;
                        break;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // Only plain Ctrl matches, since Keyboard.Modifiers must equal Control exactly. R
                // saves a CSV report of supported sites; A, S, W, F, H, D and B switch work areas.
                switch (e.Key)
                {
                    case Key.R:
                        {
                            logger.Trace("Window_KeyDown");
                            System.Windows.Forms.SaveFileDialog saveDlg = new System.Windows.Forms.SaveFileDialog();
                            saveDlg.FileName = "websites.csv";
                            saveDlg.Filter = "CSV files (*.csv)|*.csv";
                            if (saveDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                VideoDownloadExtension.GenerateReport(saveDlg.FileName);
                            }
                        }
                        break;
                    case Key.A:
                        SetWorkAreaState(WorkAreaState.Download);
                        break;
                    case Key.S:
                        SetWorkAreaState(WorkAreaState.Search);
                        break;
                    case Key.W:
                        SetWorkAreaState(WorkAreaState.Browser);
                        break;
                    case Key.F:
                        SetWorkAreaState(WorkAreaState.Rss);
                        break;
                    case Key.H:
                        SetWorkAreaState(WorkAreaState.History);
                        break;
                    case Key.D:
                        SetWorkAreaState(WorkAreaState.Disk);
                        break;
                    case Key.B:
                        SetWorkAreaState(WorkAreaState.Burn);
                        break;
                }
            }

            // F1 opens the localized documentation with or without modifiers.
            if (e.Key == Key.F1)
            {
                Utils.OpenByShell(TextUtil.EmbedLang(URL_TEMPLATE_DOCUMENTATION));
            }
        }

        /// <summary>
        /// Set layout for event lists
        /// </summary>        
        private void SetListViewState(EventsListStates state)
        {
            // The enum's integer value is used directly as the row height in pixels.
            grdMain.RowDefinitions[4].Height = new GridLength((double)(int)state);            
            switch (state)
            {
                // Opened and Closed are saved in lowercase, which Enum.Parse reads back ignoring
                // case. Hided is not saved, so the last visible state returns when the list is
                // shown again.
                case EventsListStates.Opened:
                    ApplicationSettings.Instance.LastEventsListViewState = "opened";                    
                    DisplayEventsListMenuItem.IsChecked = true;
                    break;
                case EventsListStates.Closed:
                    ApplicationSettings.Instance.LastEventsListViewState = "closed";                                        
                    DisplayEventsListMenuItem.IsChecked = true;
                    break;
                case EventsListStates.Hided:                    
                    DisplayEventsListMenuItem.IsChecked = false;
                    break;
            }
        }

        /// <summary>
        /// Handle sort event lust click
        /// </summary>        
        private void SortEventsClick(object sender, RoutedEventArgs e)
        {
            logger.Trace("SortEventsClick");

            // The header's Tag names the property to sort by.
            SortEventMessages(sender as GridViewColumnHeader);
        }


        /// <summary>
        /// Send messages to user in the required channel
        /// </summary>        
        private void messagesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            logger.Trace("downloadList_MouseDoubleClick");

            // Items without an exception show their description. Items with one show the exception
            // message, plus the conversion parameters and log for FFMpegException, and pass the
            // description as an extra argument. Error items get the error icon.
            var logItem = messagesList.SelectedItem as ErrorManagement.LogItem;
            if (logItem != null)
            {
                if (logItem.Exception == null)
                {
                    WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                logItem.Description,
                                                WPFMessageBox.WPFMessageBoxButtons.OK,
                                                logItem.Type == ErrorManagement.LogItemType.Error ? WPFMessageBox.WPFMessageBoxImage.Error : WPFMessageBox.WPFMessageBoxImage.None
                                             );
                }
                else
                {
                    WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                logItem.Exception is VD.Core.FFMpegException ? 
                                                     string.Format("{0}\n{1}\n\n{2}", logItem.Exception.Message, ((VD.Core.FFMpegException)logItem.Exception).ConversionParameters, ((VD.Core.FFMpegException)logItem.Exception).FFmpegLog)
                                                     :
                                                     string.Format("{0}", logItem.Exception.Message),
                                                logItem.Description,
                                                WPFMessageBox.WPFMessageBoxButtons.OK,
                                                logItem.Type == ErrorManagement.LogItemType.Error ? WPFMessageBox.WPFMessageBoxImage.Error : WPFMessageBox.WPFMessageBoxImage.None
                                             );
                }
            }
        }

      

        private void tabRss_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabRss_Checked");
            // RSS is license-limited and may be refused by SetWorkAreaState.
            SetWorkAreaState(WorkAreaState.Rss);
        }
        public void DisplayBackMessageNotify(Broadcast message, string baloonText)
        {
            // The broadcast is kept as the notification tag, so clicking the balloon opens it in
            // the message panel through notifyIcon_BalloonTipClicked.
            VDApp.NotificationTag = message;
            VDApp.DisplayBalloonTip(
                message.Title,
                baloonText,
                System.Windows.Forms.ToolTipIcon.Info);
        }
        private void tabBurn_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabBurn_Checked");
            // Burn is license-limited and also hides the profile selector when shown.
            SetWorkAreaState(WorkAreaState.Burn);
        }

        void Window_LocationChanged(object sender, EventArgs e)
        {
            // Only positive coordinates are stored while Normal. A position at zero or on a
            // monitor left of or above the origin is not saved here; SaveWindowState still saves
            // it on close.
            if (WindowState == WindowState.Normal && Left > 0 && Top > 0)
            {
                ApplicationSettings.Instance.LastWindowPosLeft = Left;
                ApplicationSettings.Instance.LastWindowPosTop = Top;
            }
        }

        void ViewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ViewMenuItem_Click");

            // The menu item's Tag names a WorkAreaState, compared ignoring case.
            var control = (MenuItem)sender;
            string itemState = control.Tag as string;            

            try
            {
                object newStateObject = Enum.Parse(typeof(WorkAreaState), itemState, true);
                SetWorkAreaState((WorkAreaState)newStateObject);
            }
            catch (ArgumentException)
            {
                
            }
        }

        /// <summary>
        /// Reading returns the saved flag. Setting it saves the flag and applies the saved list
        /// state, or hides the list when false.
        /// </summary>
        private bool ShowEventsList
        {
            get
            {
                return ApplicationSettings.Instance.DisplayEventsList;
            }
            set
            {
                ApplicationSettings.Instance.DisplayEventsList = value;
                if (ApplicationSettings.Instance.DisplayEventsList)
                {
                    SetListViewState((EventsListStates)Enum.Parse(typeof(EventsListStates), ApplicationSettings.Instance.LastEventsListViewState, true));
                }
                else
                {
                    SetListViewState(EventsListStates.Hided);
                }                
            }
        }

        /// <summary>
        /// Toggle sidebar state
        /// </summary>        
        private bool ShowSidebar
        {
            get
            {
                return ApplicationSettings.Instance.DisplaySidebar;
            }
            set
            {
                ApplicationSettings.Instance.DisplaySidebar = value;
                DisplaySidebarListMenuItem.IsChecked = ApplicationSettings.Instance.DisplaySidebar;
                // The sidebar column is 93 pixels wide when shown and 0 when hidden.
                grdMain.ColumnDefinitions[0].Width = new GridLength(ApplicationSettings.Instance.DisplaySidebar ? 93: 0);                
            }
        }

        private void DisplayEventsListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's new check state drives the setter.
            ShowEventsList = ((MenuItem)sender).IsChecked;
        }

        private void DisplaySidebarListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ShowSidebar = ((MenuItem)sender).IsChecked;
        }
       
        private void btnSideScrollUp_Click(object sender, RoutedEventArgs e)
        {
            // Finds the scroll bar named vsbSideScroll next to the button. Each click moves it a
            // fifth of its Maximum; with Maximum 500 that is 100 per click. The ScrollBar keeps
            // Value within its range.
            var sb = UIHelper.FindChild<Control>(((RepeatButton)sender).Parent, control => control.Name == "vsbSideScroll");
            if (sb != null)
            {
                var scroliBar = (ScrollBar)sb;
                scroliBar.Value -= scroliBar.Maximum / 5;
                svSideScroll.ScrollToVerticalOffset(scroliBar.Value);
            }
        }

        private void btnSideScrollDown_Click(object sender, RoutedEventArgs e)
        {
            var sb = UIHelper.FindChild<Control>(((RepeatButton)sender).Parent, control => control.Name == "vsbSideScroll");
            if (sb != null)
            {
                var scroliBar = (ScrollBar)sb;
                // Scrolls down by the same fifth of Maximum and moves the side scroller to match.
                scroliBar.Value += scroliBar.Maximum / 5;
                svSideScroll.ScrollToVerticalOffset(scroliBar.Value);
            }
        }

        void Window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Size is saved only in the Normal state, so maximized sizes are not kept as normal
            // bounds.
            if (Width > 0 && Height > 0 && WindowState == WindowState.Normal)
            {
                ApplicationSettings.Instance.LastWindowWidth = Width;
                ApplicationSettings.Instance.LastWindowHeight = Height;
            }
        }   

        private void NavigateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as FrameworkElement;
            // The item's Tag holds a URL template; {lang} is filled before it is opened by the
            // shell.
            if (menuItem != null && menuItem.Tag != null && menuItem.Tag is string)
            {
                var url = (string)menuItem.Tag;
                Utils.OpenByShell(TextUtil.EmbedLang(url));
            }
        }

        private void btnSideScrollDown_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var button = sender as FrameworkElement;
            if (button != null)
            {
                // When the scroll button is hidden, rows 0 and 2 of its grid collapse to 0; when
                // it is visible, they take 26 pixels each.
                if (!button.IsVisible)
                {
                    ((Grid)button.Parent).RowDefinitions[0].Height = new GridLength(0);
                    ((Grid)button.Parent).RowDefinitions[2].Height = new GridLength(0);
                }
                else
                {
                    ((Grid)button.Parent).RowDefinitions[0].Height = new GridLength(26);
                    ((Grid)button.Parent).RowDefinitions[2].Height = new GridLength(26);
                }
            }
        }

        /// <summary>
        /// Handler for context menu item click event
        /// </summary>        
        private void MenuContextItemCopy_Click(object sender, RoutedEventArgs e)
        {
            // The same copy runs for the context menu and for Ctrl+C.
            CopySelectedActions();
        }

        /// <summary>
        /// Copy selected events list items to clipboard
        /// </summary>
        private void CopySelectedActions()
        {
            var sb = new StringBuilder();
            // Each selected log item's ToString text goes on its own line.
            foreach (ErrorManagement.LogItem item in messagesList.SelectedItems)
            {
                sb.AppendLine(((object)item).ToString());
            }
            System.Windows.Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Disable default copy function
        /// </summary>        
        private void messagesList_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the selected items with CopySelectedActions.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
            {
                CopySelectedActions();
            }
        }

        /// <summary>
        /// Event proccessign for action
        /// </summary>        
        private void messagesList_LayoutUpdated(object sender, EventArgs e)
        {
            var gridView = messagesList.View as GridView;
            if (gridView != null) {
                // The third column takes the remaining width. For an 800-pixel list with columns
                // of 120 and 150, it becomes 800 - 120 - 150 - 2 = 528. This runs on every layout
                // pass and only applies positive widths.
                double range = messagesList.ActualWidth - gridView.Columns[0].ActualWidth - gridView.Columns[1].ActualWidth - 2;
                if (range > 0) {
                    gridView.Columns[2].Width = range;
                }
            }
        }

        /// <summary>
        /// Proccess export settings command
        /// </summary>        
        private void ExportSettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally.
            ExportSettingsWindow esw = new ExportSettingsWindow();
            esw.ShowDialog();
        }

        /// <summary>
        /// Proccess import settings menu click
        /// </summary>        
        private void ImportSettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally.
            ImportSettingsWindow esw = new ImportSettingsWindow();
            esw.ShowDialog();
        }

        private void mnuDevIP_Click(object sender, RoutedEventArgs e)
        {            
            // The location is looked up only when a public IP is found; otherwise "Not detected"
            // is shown next to the empty IP.
            string ip = Ip2coutry.PublicIpAddress;
            string location = "Not detected";
            if (!string.IsNullOrEmpty(ip))
            {
                location = Ip2coutry.Ip2Country(ip);
            }            
            WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
            string.Format("IP: {0}\nLocation: {1}", ip, location),
            WPFMessageBox.WPFMessageBoxButtons.OK,
            WPFMessageBox.WPFMessageBoxImage.None);
        }

        private void DownloadPlaylist(string url)
        {
            // The playlist handler's Type is created through Activator, which needs a public
            // parameterless constructor. Its items then open the batch dialog with the selected
            // profile.
            PlaylistDownloadHandler playlistDownloaderHandler = url.GetPlaylistDownloader();
            var type = playlistDownloaderHandler.Type;

            IPlaylistDownloader youtoubePlaylistDownloader = (IPlaylistDownloader)Activator.CreateInstance(type);

            var urls = youtoubePlaylistDownloader.GetPlaylistItems(url);
            DownloadBatch(urls, outputProfilesControl.SelectedItem as ProfileGroup);
        }

        /// <summary>
        /// Initiate batch download window with list of URLS
        /// </summary>        
        private void panelSearch_BatchDownload(object sender, BatchDownloadEventArgs e)
        {
            logger.Trace("panelSearch_BatchDownload");
            // The selected group is used, or null when the selection is not a ProfileGroup.
            DownloadBatch(e.Urls, outputProfilesControl.SelectedItem as ProfileGroup);
        }

        /// <summary>
        /// Display batch download window with list of URLS
        /// </summary>
        private void DownloadBatch(IList<string> urls, ProfileGroup conversionProfile)
        {            
            // A null or empty list shows PlayListEmpty instead of opening the dialog.
            if (urls != null && urls.Count > 0)
            {
                // The dialog calls Download for each URL it accepts.
                BatchDownload wndBatch = new BatchDownload(Download, conversionProfile);
                wndBatch.Urls = urls;
                wndBatch.Owner = this;
                wndBatch.ShowDialog();
            }
            else
            {
                WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                    WPFLocalization.LocExtension.GetString("PlayListEmpty"),
                WPFMessageBox.WPFMessageBoxButtons.OK,
                WPFMessageBox.WPFMessageBoxImage.None);
            }
        }

        /// <summary>
        /// Gets activity status and tooltip
        /// </summary>        
        private string GetActivityStatus()
        {
            // Builds the activity tooltip: download, conversion and burning status, then one line
            // each for a loading browser, a running search and busy feeds. Idle gives an empty
            // string.
            var sb = new StringBuilder();
            string downloadStatus = TaskManager.Instance.DownloadStatus;
            if (!string.IsNullOrEmpty(downloadStatus))
            {
                sb.AppendLine(downloadStatus);
            }

            string conversionStatus = TaskManager.Instance.ConversionStatus;
            if (!string.IsNullOrEmpty(conversionStatus))
            {
                sb.AppendLine(conversionStatus);
            }

            string burningStatus = TaskManager.Instance.BurningStatus;
            if (!string.IsNullOrEmpty(burningStatus))
            {
                sb.AppendLine(burningStatus);
            }

            if (panelBrowser.IsActive)
            {
                sb.AppendLine(WPFLocalization.LocExtension.GetString("ActivityStatusLoadingWeb"));
            }

            if (panelSearch.IsActive)
            {
                sb.AppendLine(WPFLocalization.LocExtension.GetString("ActivityStatusSearch"));
            }

            if (panelRSS.IsActive)
            {
                sb.AppendLine(WPFLocalization.LocExtension.GetString("ActivityStatusRSS"));
            }

            return sb.ToString();
        }
        /// <summary>
        /// Puts a zero-blur DropShadowEffect of the given colour on the button. The returned
        /// storyboard is not yet started; once begun it animates BlurRadius from 0 to 15 and
        /// repeats forever.
        /// </summary>
        private Storyboard InitActivityAnimation(Color color, RadioButton animationTarget) 
        {
            animationTarget.Effect = new DropShadowEffect()
            {
                BlurRadius = 0,
                ShadowDepth = 0,
                Color = color
            };

            
            Storyboard storyboard = new Storyboard();            
            
            if (storyboard.Children.Count == 0)
            {
                // 12000 ticks is 1.2 ms; with SpeedRatio 0.001, one cycle takes about 1.2 seconds.
                var animation = new DoubleAnimation(0, 15, new Duration(new TimeSpan(12000)));
                animation.SpeedRatio = 0.001;
                animation.FillBehavior = FillBehavior.HoldEnd;
                animation.RepeatBehavior = RepeatBehavior.Forever;
                animation.BeginTime = new TimeSpan(0, 0, 0);
                storyboard.Children.Add(animation);
                Storyboard.SetTarget(animation, animationTarget);
                Storyboard.SetTargetProperty(animation, new PropertyPath("Effect.BlurRadius"));
            }

            return storyboard;
        }

        /// <summary>
        /// Handle mouse over 
        /// </summary>        
        private void animActivity_MouseEnter(object sender, MouseEventArgs e)
        {
            ((FrameworkElement)sender).ToolTip = this.GetActivityStatus();
        }

        private void panelSearch_AddFeeds(object sender, AddFeedsEventArgs e)
        {
            // New feeds use the profile selected in outputProfilesControl; nothing is added when
            // there is no profile or no feed list.
            VideoConversionProfile conversionProfile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem);

            if (conversionProfile != null && e.FeedInfos != null)
            {
                ApplicationSettings s = ApplicationSettings.Instance;
                // The save folder is the default directory setting, or the shell's My Video folder
                // with a "My Videos" folder under Personal as the fallback.
                string defaultDir =
                            !string.IsNullOrEmpty(s.DefaultDirectory) ? s.DefaultDirectory :
                            ApplicationSettings.ReadShellFolderPath("My Video", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Videos"));

                foreach (var fi in e.FeedInfos)
                {
                    // A feed needs both a caption and a URL. Its name is the caption followed
                    // directly by the search name. DownloadSince is set to now, and invalid feeds
                    // are logged as errors.
                    if (!String.IsNullOrEmpty(fi.Caption) && !String.IsNullOrEmpty(fi.Url))
                    {
                        FeedsManager.Instance.FeedDescriptions.Add(new VD.Core.Feeds.FeedDescription()
                        {
                            Name = fi.Caption + e.SearchName,
                            Location = new VD.Core.ResourceLocation(fi.Url),
                            ConversionProfileIdentity = conversionProfile.Identity,
                            AutoDownload = e.AutoDownload,
                            DownloadSince = DateTime.Now,
                            DefaultLocation = defaultDir
                        });
                    }
                    else
                    {
                        ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                        {
                            Type = ErrorManagement.LogItemType.Error,
                            Occured = DateTime.Now,
                            TaskEventType = ErrorManagement.TaskEventType.None,
                            Description = string.Format(WPFLocalization.LocExtension.GetString("FeedInvalid"), fi.Caption),
                        });
                    }
                }
            }
        }

        private void InternetConnectionUnavailable()
        {
            // Shows the notice once per outage. For example: a drop shows it; reconnecting hides
            // it and starts the 15-second countdown; after the countdown the next drop shows it
            // again. A drop within those 15 seconds shows nothing.
            if (!_internetConnectionUnavailableMessageShown)
            {
                _internetConnectionUnavailableMessage.Title = WPFLocalization.LocExtension.GetString("InternetConnectionUnavailable");
                _notificationBackMessageHandler.Show(_internetConnectionUnavailableMessage);
                lock (_locker)
                {
                    _internetConnectionUnavailableMessageShown = true;
                    _internetConnectionUnavailableMessageHidden = false;
                }
            }
        }
        
        private void InternetConnectionAvailable()
        {
            // Hides the notice only once per outage, and only while it is shown and not yet
            // hidden.
            if (_internetConnectionUnavailableMessageShown
                && !_internetConnectionUnavailableMessageHidden)
            {
                _notificationBackMessageHandler.Hide(_internetConnectionUnavailableMessage);
                // Started only when not already running.
                if (!_internetConnectionUnavailableMessageTimer.Enabled)
                {
                    _internetConnectionUnavailableMessageTimer.Start();
                }
                lock (_locker)
                {
                    _internetConnectionUnavailableMessageHidden = true;
                }
            }
        }

        private void InternetConnectionUnavailableMessageTimerProc(object sender, ElapsedEventArgs e)
        {
            ((System.Timers.Timer)sender).Stop();
            // The timer was stopped first, so it fires once per Start. It runs on a pool thread,
            // hence the lock.
            lock (_locker)
            {
                _internetConnectionUnavailableMessageShown = false;
            }
        }

        private void OnInternetConnectionUnavailableBackMessageCancelClick(object sender, RoutedEventArgs e)
        {
            // Dismissing starts the countdown; the flags change only when it elapses.
            _internetConnectionUnavailableMessageTimer.Start();
        }

        private void OnInternetConnectionUnavailableBackMessageSettingClick(object sender, RoutedEventArgs e)
        {
            // Opens the settings window on the connection tab.
            OpenSettings("tabConnection");
        }

        /// <summary>
        /// Open broadcasting channels URL for debug purpose
        /// mnuDevOpenBroadcastsURL_Click
        /// </summary>
        private void mnuDevOpenBroadcastsURL_Click(object sender, RoutedEventArgs e)
        {
            // Opens the current broadcast location in the built-in browser.
            panelBrowser.NavigateBrowser(_broadcastMessenger.BroadcastLocation.ToString());
            SetWorkAreaState(WorkAreaState.Browser);
        }

        /// <summary>
        /// Force to check new messages from channels
        /// </summary>        
        private void mnuDevForceBroadcastsCheck_Click(object sender, RoutedEventArgs e)
        {
            // Asks the messenger's manager to fetch messages now instead of waiting for the update
            // interval.
            _broadcastMessenger.Manager.CheckMessages();
        }

        /// <summary>
        /// Clear message list and try to load messages from channels
        /// </summary>        
        private void mnuDevClearFilesAndCheck_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the saved message state, empties the displayed list and resets the last
            // display time to DateTime.MinValue, so the display interval does not hold back the
            // next check.
            if (File.Exists(MessageManager.MessageSettingsLocation))
            {
                File.Delete(MessageManager.MessageSettingsLocation);
            }
            _broadcastMessenger.DisplayedMessages.Clear();
            _broadcastMessenger.LastMessageDisplayTime = new DateTime();
            _broadcastMessenger.Manager.CheckMessages();
        }

        /// <summary>
        /// Switch language for messages, by changing channel URL
        /// </summary>        
        private void mnuSystemLanguage_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mnuItem = (MenuItem)sender;
            // Only one language item stays checked, the installed-culture item included. Only the
            // broadcast location changes; the UI language does not.
            foreach (MenuItem subMnuItem in mnuSystemLanguage.Items)
            {
                if (subMnuItem != mnuItem)
                {
                    subMnuItem.IsChecked = false;
                }
            }

            // The location is rebuilt with the chosen culture's two-letter code.
            _broadcastMessenger.BroadcastLocation = new Uri(TextUtil.EmbedLang("http://video-app.example/xml/broadcasts-{lang}.xml", ((System.Globalization.CultureInfo)mnuItem.Tag).TwoLetterISOLanguageName));
        }

        private void MainActionButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when the visible panel is not an action tab.
            if (ActiveActionTab != null)
            {
                ActiveActionTab.MainButtonClick_Handler(sender, e);
            }
        }

        /// <summary>
        /// Select new country for country specific messages
        /// </summary>        
        private void mnuAutoDetectLocation_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks every other item, both at the top level (the auto-detected region and the
            // letter groups) and inside each letter group.
            MenuItem mnuItem = (MenuItem)sender;
            foreach (MenuItem subMnuItem in mnuAutoDetectLocation.Items)
            {
                if (subMnuItem != mnuItem)
                {
                    subMnuItem.IsChecked = false;
                }
                foreach (MenuItem subSubMnuItem in subMnuItem.Items)
                {
                    if (subSubMnuItem != mnuItem)
                    {
                        subSubMnuItem.IsChecked = false;
                    }
                }
            }
            // The tag's two-letter code is stored in lowercase, so "US" becomes "us".
            _broadcastMessenger.Country = ((string)mnuItem.Tag).ToLower();
        }

        /// <summary>
        /// Prepare localization context menu
        /// </summary>        
        private void PopulateAutoDetectLocationMenu(IEnumerable<MenuItem> menus)
        {
            // Builds one submenu per capital letter from the country items. A name that matches
            // none of the 26 letters under StartsWith goes into no group.
            string[] characters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q",
                "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};

            foreach (var countryNameStartsWith in characters)
            {
                var characterMenus = menus.Where(mi => ((string)mi.Header).StartsWith(countryNameStartsWith));
                
                // A letter with no countries gets no submenu.
                if (characterMenus.Count() > 0)
                {
                    var menu = new MenuItem()
                    {
                        Header = countryNameStartsWith
                    };
                    foreach (var countryMenu in characterMenus)
                    {
                        menu.Items.Add(countryMenu);
                    }
                    mnuAutoDetectLocation.Items.Add(menu);
                }
            }
        }

        /// <summary>
        /// Test feature for debug purpose
        /// BETA ONLY
        /// </summary>        
        private void mnuDevMassPingTest_Click(object sender, RoutedEventArgs e)
        {
            // Starts 180 asynchronous pings through NetworkManager with a null argument.
            for (int i = 0; i < 180; i++)
            {
                NetworkManager.Instance.PingHostAsync(null);
            }
        }

        private void ExplorerMode_Checked(object sender, RoutedEventArgs e)
        {
            // The item's Tag names the mode. It is saved for the current tab, and the other three
            // items are unchecked.
            var menu = (MenuItem)sender;
            if (Equals(menu.Tag, "Details"))
            {
                SetExplorerMode(ExplorerMode.Details);
                mnuLargeTilesView.IsChecked = false;
                mnuTilesView.IsChecked = false;
                mnuContentView.IsChecked = false;
            }
            else if (Equals(menu.Tag, "Tiles"))
            {
                SetExplorerMode(ExplorerMode.Tiles);
                mnuLargeTilesView.IsChecked = false;
                mnuDetailsView.IsChecked = false;
                mnuContentView.IsChecked = false;
            }
            else if (Equals(menu.Tag, "LargeTiles"))
            {
                SetExplorerMode(ExplorerMode.LargeTiles);
                mnuDetailsView.IsChecked = false;
                mnuTilesView.IsChecked = false;
                mnuContentView.IsChecked = false;
            }
            else if (Equals(menu.Tag, "Content"))
            {
                SetExplorerMode(ExplorerMode.Content);
                mnuLargeTilesView.IsChecked = false;
                mnuDetailsView.IsChecked = false;
                mnuTilesView.IsChecked = false;
            }
        }

        private void SetExplorerMode(ExplorerMode mode)
        {
            // The first checked tab in this order receives the mode. Browser and Burn have no
            // stored mode, so choosing a view there saves nothing.
            if (tabDownload.IsChecked == true)
            {
                ApplicationSettings.Instance.ActivityExplorerMode = mode;
            }
            else if (tabSearch.IsChecked == true)
            {
                ApplicationSettings.Instance.SearchExplorerMode = mode;
            }
            else if (tabRss.IsChecked == true)
            {
                ApplicationSettings.Instance.RssExplorerMode = mode;
            }
            else if (tabHistory.IsChecked == true)
            {
                ApplicationSettings.Instance.HistoryExplorerMode = mode;
            }
            else if (tabDisk.IsChecked == true)
            {
                ApplicationSettings.Instance.DiskExplorerMode = mode;
            }
            else if (tabPlay.IsChecked == true)
            {
                ApplicationSettings.Instance.PlayExplorerMode = mode;
            }
        }

        private void ExplorerMode_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the already checked view item is swallowed, so one view always stays
            // checked.
            if (sender is MenuItem && ((MenuItem)sender).IsChecked)
            {
                e.Handled = true;
            }
        }

        protected void panelRSS_NewDownloadTasks(object sender, VD.Core.Common.EventArgs<IList<MovieInfo>> e)
        {
            // Builds a message listing the new video names; the balloon is shown only when RSS
            // download notifications are enabled.
            IList<MovieInfo> urls = e.Value;
            if (urls != null && urls.Count > 0)
            {                
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(WPFLocalization.LocExtension.GetString("NewRSSDownloadsNotification"));
                foreach (var url in urls)
                {
                    sb.AppendLine(url.VideoName);
                }
                if (ApplicationSettings.Instance.ShowNotificationNewRSSDownloads)
                {
                    VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("ApplicationName"),
                        sb.ToString(),
                        System.Windows.Forms.ToolTipIcon.Info);
                }
            }
        }
        #region Handlers
        /// <summary>
        /// Handle events that are fired when our log manager gets new message
        /// </summary>        
        protected void logManager_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            logger.Trace("logManager_CollectionChanged");
            try
            {
                // Only additions are handled. Errors play a sound when it is enabled and loaded,
                // and show a balloon only for task-related items (TaskEventType not None).
                // Download-stage info items show a balloon for Completion or
                // CompletionAfterConversion, each under its own setting. Warnings do nothing.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null && e.NewItems.Count > 0)
                    {                        
                        foreach (ErrorManagement.LogItem item in e.NewItems)
                        {                            
                            switch (item.Type)
                            {
                                case ErrorManagement.LogItemType.Error:                                    
                                    if (ApplicationSettings.Instance.IsErrorOccurredSoundOn && SoundManager.Instance.ErrorOccurredSound != null)
                                    {                                        
                                        try
                                        {
                                            // A failure to play the sound is logged and does not
                                            // stop the balloon check.
                                            SoundManager.Instance.ErrorOccurredSound.Play();
                                        }
                                        catch ( Exception ex )
                                        {
                                            logger.DebugException("Play sound failed", ex);
                                        }
                                    }                                    
                                    if (ApplicationSettings.Instance.ShowNotificationError && item.TaskEventType != ErrorManagement.TaskEventType.None)
                                    {
                                        VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("VideoItemStatusError"),
                                        item.Description, System.Windows.Forms.ToolTipIcon.Error);
                                    }
                                    break;                                
                                case ErrorManagement.LogItemType.Info:
                                    if (item.TaskEventType == ErrorManagement.TaskEventType.DownloadUrlStage)
                                    {
                                        if (item.LogItemStatus == ErrorManagement.LogItemStatus.Completion 
                                            && ApplicationSettings.Instance.ShowNotificationDownloadCompletion)
                                        {
                                            VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                item.Description,
                                                System.Windows.Forms.ToolTipIcon.Info);
                                        }
                                        if (item.LogItemStatus == ErrorManagement.LogItemStatus.CompletionAfterConversion 
                                            && ApplicationSettings.Instance.ShowNotificationConversionCompletion)
                                        {
                                            VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                item.Description,
                                                System.Windows.Forms.ToolTipIcon.Info);
                                        }
                                    }                                                                        
                                    break;
                                case ErrorManagement.LogItemType.Warning:
                                    //do nothing
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while notifying is logged at debug level; the new item stays in the
                // list.
                logger.DebugException("logManager_CollectionChanged", ex);
            }
        }

        /// <summary>
        /// Reserve area for messages panel
        /// </summary>        
        protected void backMessagePanel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The message panel's row is 33 pixels while it has a message and 0 otherwise.
            if (e.PropertyName == "HasMessage")
            {
                double height = backMessagePanel.HasMessage ? 33 : 0;
                grdMain.RowDefinitions[2].Height = new GridLength(height);
            }
        }

        /// <summary>
        /// Deploy messages window
        /// </summary>        
        protected void backMessagePanel_WindowClose(object sender, MessageViewerCloseEventArgs e)
        {
            // Closing the panel clears the shown flag at once, so the next outage shows the notice
            // without waiting for the countdown.
            lock (_locker)
            {
                _internetConnectionUnavailableMessageShown = false;
                _internetConnectionUnavailableMessageHidden = true;
            }
            grdMain.RowDefinitions[2].Height = new GridLength(0);            
        }

        protected void panel_OpenSettings(object sender, VD.Core.Common.EventArgs<string> e)
        {
            // A panel can name the settings tab to open.
            OpenSettings(e.Value);
        }
        
        /// <summary>
        /// Handle up and down catcher events
        /// </summary>        
        protected void Instance_ActiveStateChanged(object sender, EventArgs e)
        {
            // Acts only when a scheduler is enabled and the sender is a TaskManager that has just
            // become inactive.
            ApplicationSettings s = ApplicationSettings.Instance;
            if (s.EnableConversionScheduler || s.EnableDownloadScheduler)
            {
                if (sender != null
                    && sender is TaskManager && !((TaskManager)sender).IsActive)
                {
                    // The configured program is started first; an exception is logged with its
                    // message.
                    if (s.RunProgramWhenSchedulerFinished && !String.IsNullOrEmpty(s.ProgramWhenSchedulerFinished))
                    {
                        try
                        {
                            Process.Start(s.ProgramWhenSchedulerFinished);
                        }
                        catch (Exception ex)
                        {
                            ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                            {
                                Type = ErrorManagement.LogItemType.Error,
                                Occured = DateTime.Now,
                                Exception = ex,
                                Description = ex.Message,
                            });
                        }
                    }

                    // Missing bounds leave that side open. For example, with From 01:00 and To
                    // 05:00, finishing at 03:10 acts and finishing at 06:00 does not.
                    TimeSpan time = DateTime.Now.TimeOfDay;
                    if (s.ShutdownWhenSchedulerFinished &&
                        (
                        (!s.ShutdownWhenSchedulerFinishedFrom.HasValue || (s.ShutdownWhenSchedulerFinishedFrom <= time))
                        &&
                        (!s.ShutdownWhenSchedulerFinishedTo.HasValue || (s.ShutdownWhenSchedulerFinishedTo >= time))
                        )
                        )
                    {
                        // The configured ShutdownType selects Shutdown, Sleep or Hibernate.
                        if (s.ShutdownType == ShutdownType.Shutdown)
                        {
                            Utils.ShutDownPC();
                        }
                        if (s.ShutdownType == ShutdownType.Sleep)
                        {
                            Utils.SleepPC();
                        }
                        if (s.ShutdownType == ShutdownType.Hibernate)
                        {
                            Utils.HibernatePC();
                        }
                    }
                }
            }
        }       

        /// <summary>
        /// Handle burning DVD clicks
        /// </summary>        
        protected void panel_AddToDVD(object sender, VD.Core.Common.FileEventArgs e)
        {
            // The file is added to the burn panel without switching tabs.
            panelDVD.AddFile(e.FileName);
        }

        protected void panelSearch_Browse(object sender, UrlEventArgs e)
        {
            // The built-in browser opens the URL and becomes the visible panel.
            panelBrowser.NavigateBrowser(e.Url);
            SetWorkAreaState(WorkAreaState.Browser);
        }

        /// <summary>
        /// Timer event handler. This timer is responsible fo new update for application from remote source
        /// </summary>        
        protected void tmrUpdate_Tick(object sender, EventArgs e) 
        {
            // A value of zero or below turns off the six-hourly checks.
            if (ApplicationSettings.Instance.CheckForUpdates > 0) 
            {
                AutoUpdate(false);
            }
        }

        /// <summary>
        /// Proccess exit click
        /// </summary>        
        protected void exitItem_Click(object sender, EventArgs e)
        {
            logger.Trace("exitItem_Click");
            // Closing from the tray skips the close-action question but not the active-tasks
            // question.
            silentClose = true;
            Close();
        }

        /// <summary>
        /// Proccess maximize window click
        /// </summary>        
        protected void maximizeItem_Click(object sender, EventArgs e)
        {
            logger.Trace("maximizeItem_Click");
            // Maximized is applied only when the window is minimized, since ActivateMainForm
            // changes the state only then.
            ActivateMainForm(WindowState.Maximized);
        }
        /// <summary>
        /// Set by MinimizeToTray and cleared by ActivateMainForm. DoUpdate uses it to bring the
        /// window back before showing the update window.
        /// </summary>
        private bool _isHiddenToTray;

        /// <summary>
        /// Proccess show hide application main window
        /// </summary>        
        protected void showHideItem_Click(object sender, EventArgs e)
        {
            logger.Trace("showHideItem_Click");
            // Toggles on WindowState: anything but Minimized goes to the tray; Minimized is
            // restored to Normal.
            if (WindowState != WindowState.Minimized) {
                MinimizeToTray();
            } else {
                ActivateMainForm(WindowState.Normal);
            }            
        }

        /// <summary>
        /// Visit our website click
        /// </summary>        
        protected void visitSiteItem_Click(object sender, EventArgs e)
        {
            logger.Trace("visitSiteItem_Click");
            // Opens the site's address with the shell.
            Process.Start("http://video-app.example/");
        }

        /// <summary>
        /// Reserve application from auto update and handle update check click
        /// </summary>        
        protected void updatesItem_Click(object sender, EventArgs e)
        {
            logger.Trace("updatesItem_Click");
            // Same as the menu command: AutoUpdate(true) reports the result either way.
            AutoUpdate(true);            
        }

        /// <summary>
        /// Switch scheduler checkbox
        /// </summary>        
        protected void schedulerItem_Click(object sender, EventArgs e)
        {
            logger.Trace("schedulerItem_Click");
            // Only flips the tray menu item's check mark; the sender must be a Windows Forms
            // MenuItem.
            System.Windows.Forms.MenuItem me = (System.Windows.Forms.MenuItem)sender;
            me.Checked = !me.Checked;
        }

        /// <summary>
        /// Handle tooltip click in tray area
        /// </summary>        
        protected void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_BalloonTipClicked");
            // Clicks made while the right mouse button is held are ignored.
            if ((System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }
            // A broadcast tag is used once and cleared. Otherwise, when the last balloon was not
            // the update one, the window is restored and a pending feed balloon opens the RSS
            // settings. When the last balloon was the update one, the update starts.
            if (VDApp.NotificationTag != null && VDApp.NotificationTag is Broadcast)
            {
                Broadcast message = (Broadcast)VDApp.NotificationTag;
                VDApp.NotificationTag = null;
                ShowBackMessage(message);
            }
            else if (!updateNotificationBaloonDisplayed)
            {
                ActivateMainForm(WindowState.Normal);                

                if (rssBaloonClicked)
                {
                    rssBaloonClicked = false;
                    var feedTitle = string.Empty;
                    if (rssHandler != null)
                    {
                        // The feed title comes from a downloader created from the feed handler's
                        // Type, applied to the last clipboard text recorded by tmrClipboard_Tick.
                        Type type = rssHandler.Type;
                        BaseVideoDownloader feedDownloader = (BaseVideoDownloader)Activator.CreateInstance(type);
                        feedTitle = feedDownloader.GetRssFeedTitle(oldClipboard);
                    }
                    OpenRssSettingsWithData(oldClipboard, feedTitle);
                }
            }
            else
            {
                DoUpdate(false);                
            }
        }
        
        /// <summary>
        /// Handler for download event in a panel, such as search or browser
        /// </summary>        
        protected void panel_Download(object sender, DownloadEventArgs e) 
        {
            logger.Trace("panel_Download");
            // Analytics are recorded before the download starts, for both the ordinary and the
            // RTMP path.
            LogDownloadTask(e.Url);

            if (!e.IsRTMPDownload)
            {
                panelDownload.Url = e.Url;
                // A string in UserData becomes the title, SilentDownload is turned into "no file
                // dialog", and a missing folder becomes an empty string.
                Download(e.Url, 
                    (e.UserData != null && e.UserData is string) ? (string)e.UserData : null, 
                    !e.SilentDownload, 
                    !string.IsNullOrEmpty(e.DefaultFolder) ? e.DefaultFolder : string.Empty, 
                    e.DownloadStartNotification, 
                    e.ConversionProfile, 
                    e.IsAutomaicDownloadTask);
            }
            else
            {
                // For RTMP captures, UserData must hold the captured data, and the Url is passed
                // as the rtmpdump parameters, with no dialog and no folder.
                RtmpCapturedData rtmpCapturedData = (RtmpCapturedData)e.UserData;
                RtmpDownload(
                    e.Url,
                    rtmpCapturedData,
                    false,
                    string.Empty);
            }
        }

        /// <summary>
        /// Log download task to GA
        /// </summary>        
        private void LogDownloadTask(string url)
        {
            // The event label is the handler's name, or "Unknown" when no handler matches the URL.
            VideoDownloadHandler videoHandler = url.GetHandlerByURL();
            if (videoHandler != null)
            {
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Activity",
                "New download task",
                videoHandler.Name);                
            }
            else
            {
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Activity",
                "New download task",
                "Unknown");
            }
        }

        /// <summary>
        /// Handle in download panel events
        /// </summary>        
        protected void panelDownload_Delete(object sender, UrlEventArgs e) 
        {
            logger.Trace("panelDownload_Delete");

            // Removes the item from the file cache when a cache exists; a failure is only logged.
            try
            {           
                 if (ApplicationFileCache != null)
                 {
                     ApplicationFileCache.DestroyCacheItem(e.Url);
                 }
             }
             catch (Exception ex)
             {
                 logger.TraceException("panelDownload_Delete", ex);
             }            
        }

        protected void panelDownload_Redownload(object sender, RedownloadEventArgs e)
        {
            // A finished download starts a new download of its page URL with the file name passed
            // as the title, with a dialog and the new profile. Any other status restarts the same
            // task with the new profile.
            if( e.Task != null )
            {
                DownloadTask task = (DownloadTask) e.Task;
                if( task.Status == VD.Core.Tasks.TaskStatus.FinishedDownload )
                {
                    Download( task.VideoPageUrl, e.Task.FileName, true, string.Empty, null, e.ConversionProfile, false );
                } else {
                    TaskManager.Instance.RestartTask(e.Task, e.ConversionProfile);
                }
            }
        }

        /// <summary>
        /// Handle in download panel events
        /// </summary>        
        protected void panelDownload_Download(object sender, DownloadEventArgs e) 
        {
            // Same argument mapping as panel_Download, without analytics and without the RTMP
            // path.
            logger.Trace("panelDownload_Download");
            Download(e.Url,
                    (e.UserData != null && e.UserData is string) ? (string)e.UserData : null,
                    !e.SilentDownload,
                    !string.IsNullOrEmpty(e.DefaultFolder) ? e.DefaultFolder : string.Empty,
                    e.DownloadStartNotification,
                    e.ConversionProfile,
                    e.IsAutomaicDownloadTask);            
        }

        /// <summary>
        /// Open viewer for the URL
        /// </summary>        
        protected void panelSearch_Play(object sender, UrlEventArgs e) 
        {
            logger.Trace("panelSearch_Play");

            // The viewer is non-modal and is shown before its URL is set.
            Viewer wndViewer = new Viewer();
            wndViewer.Owner = this;
            wndViewer.Show();
            wndViewer.VideoUrl = e.Url;
            wndViewer.Activate();
        }

        /// <summary>
        /// Display settings dialog box and notify of success or failure.
        /// </summary>
        /// <remarks>Catches all exceptions produced by the Settings Window.</remarks>
        protected void OpenRssSettingsWithData(string url, string title)
        {
            // Same as OpenSettings, but always opens the RSS tab prefilled with the feed URL and
            // title. Each window gets its own four event subscriptions.
            logger.Trace("OpenSettings");
            GAMeasurement.ApplicationTrackManager.Instance.LogScreen("Settings",
                (int)this.Width, (int)this.Height);

            WindowSettings wSettings = new WindowSettings("tabRss");
            wSettings.Owner = this;
            wSettings.HistoryCatcherSettingsChanged += new EventHandler(wSettings_HistoryCatcherSettingsChanged);
            wSettings.FeedsChanged += new EventHandler(wSettings_FeedsChanged);
            wSettings.YoutubeTokenReceived += new EventHandler(wSettings_YoutubeTokenReceived);
            wSettings.YoutubeTokenRevoked += new EventHandler(wSettings_YoutubeTokenRevoked);
            wSettings.SetPreData(url, title);
            wSettings.ShowDialog();            
        }

        protected void OpenSettings(string tabName)
        {
            logger.Trace("OpenSettings");

            GAMeasurement.ApplicationTrackManager.Instance.LogScreen("Settings",
                (int)this.Width, (int)this.Height);

            // Each settings window gets its own handlers for history catcher, feed and token
            // changes.
            WindowSettings wSettings = new WindowSettings(tabName);
            wSettings.Owner = this;
            wSettings.HistoryCatcherSettingsChanged += new EventHandler(wSettings_HistoryCatcherSettingsChanged);
            wSettings.FeedsChanged += new EventHandler(wSettings_FeedsChanged);
            wSettings.YoutubeTokenReceived += new EventHandler(wSettings_YoutubeTokenReceived);
            wSettings.YoutubeTokenRevoked += new EventHandler(wSettings_YoutubeTokenRevoked);
            wSettings.ShowDialog();
        }

        void wSettings_YoutubeTokenReceived(object sender, EventArgs e)
        {
            // Tells the search panel the integration token was received.
            panelSearch.YoutubeIntegrationChanged(true);
        }

        void wSettings_YoutubeTokenRevoked(object sender, EventArgs e)
        {
            // Tells the search panel the integration token was revoked.
            panelSearch.YoutubeIntegrationChanged(false);
        }

        /// <summary>
        /// Handle new feeds
        /// </summary>        
        protected void wSettings_FeedsChanged(object sender, EventArgs e)
        {
            // Reloads the RSS panel after feeds change in settings.
            panelRSS.UpdatePanelData();
        }

        /// <summary>
        /// Try to change parameters of history catcher if any
        /// </summary>        
        protected void wSettings_HistoryCatcherSettingsChanged(object sender, EventArgs e)
        {
            // The history catcher settings are applied again after they change in the settings
            // window.
            logger.Trace("wSettings_HistoryCatcherSettingsChanged");

            ((App)Application.Current).ProcessHistoryCatcherSettings();
        }

        /// <summary>
        /// Parse clipboard to get link to media
        /// </summary>        
        protected void tmrClipboard_Tick(object sender, EventArgs e) 
        {
            // The setting is read on every 100 ms tick, so turning monitoring on or off takes
            // effect almost at once.
            if (ApplicationSettings.Instance.MonitorClipboard)
            {
                try
                {
                    if (System.Windows.Clipboard.ContainsText())
                    {
                        _dataObject = System.Windows.Clipboard.GetDataObject();

                        string iData = _dataObject.GetData("UnicodeText", true).ToString();
                        // Only single-line text that differs from the last seen text is handled,
                        // so copying the same URL twice acts once.
                        if (iData != oldClipboard && !iData.Contains("\n"))
                        {
                            // A video URL either shows a balloon and fills the URL fields, or,
                            // with immediate download on, starts downloading at once and restores
                            // the window.
                            VideoDownloadHandler urlHandler = iData.GetHandlerByURL();
                            if (urlHandler != null)
                            {
                                if (!ApplicationSettings.Instance.DownloadURLImmediately)
                                {
                                    logger.Trace(string.Format("tmrClipboard_Tick url={0}", iData));
                                    updateNotificationBaloonDisplayed = false;
                                    VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("URLToClipboard"),
                                        WPFLocalization.LocExtension.GetString("ClickToBaloonTip"),
                                        System.Windows.Forms.ToolTipIcon.Info);
                                    panelDownload.Url = iData;
                                    txtMainTextField.Text = iData;
                                }
                                else
                                {
                                    Download(iData);
                                    panelDownload.Url = iData;
                                    ActivateMainForm(WindowState.Normal);
                                }
                            }
                            // The feed check is separate, so a text with both a video and a feed
                            // handler triggers both. A feed sets rssBaloonClicked and rssHandler,
                            // which the balloon click handler reads.
                            urlHandler = iData.GetHandlerFeedByURL();
                            if (urlHandler != null)
                            {
                                logger.Trace(string.Format("tmrClipboard_Tick feedUrl={0}", iData));
                                updateNotificationBaloonDisplayed = false;
                                rssBaloonClicked = true;
                                rssHandler = urlHandler;
                                VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("URLToClipboard"),
                                    WPFLocalization.LocExtension.GetString("ClickToBaloonFeedTip"),
                                    System.Windows.Forms.ToolTipIcon.Info);
                            }
                            // Recorded whether or not any handler matched, so ordinary text also
                            // resets the comparison.
                            oldClipboard = iData;
                        }
                    }
                }
                catch
                {
                }
            }            
        }       

        /// <summary>
        /// Update activity animation
        /// </summary>        
        protected void panel_ActivityChange(object sender, EventArgs e) 
        {
            // Any panel's activity change refreshes the busy animation.
            logger.Trace(string.Format("panel_ActivityChange {0}", (sender != null ? sender.ToString() : string.Empty)));
            UpdateActivityState();
        }

        #endregion                

        #region Update

        /// <summary>
        /// Download the new version installer or open the update page
        /// </summary>
        private void DoUpdate(bool displayMessages)
        {
            logger.Trace(string.Format("DoUpdate displayMessages={0}", displayMessages));

            // Automatic mode downloads the installer in a non-modal UpdateWindow. GetTempFileName
            // creates a temp file, and the ".exe" suffix gives the installer a separate path next
            // to it. The finished download is handled by updateWindow_UpdateCompleted. Otherwise
            // the update page opens in the built-in browser and the window comes forward.
            if (ApplicationSettings.Instance.AutomaticUpdateMode)
            {
                try
                {
                    string installerTmpFile = Path.GetTempFileName() + ".exe";
                    UpdateWindow updateWindow = new UpdateWindow();
                    if (_isHiddenToTray)
                    {
                        ActivateMainForm(WindowState.Normal);
                    }
                    updateWindow.Owner = this;
                    updateWindow.InstallerTmpFile = installerTmpFile;
                    updateWindow.DisplayMessages = displayMessages;
                    updateWindow.UpdateCompleted += new EventHandler<UpdateCompleteEventArgs>(updateWindow_UpdateCompleted);
                    updateWindow.Show();
                }
                catch (Exception ex)
                {
                    logger.Trace("AutoUpdate exception occured");
                    // On failure a message box appears only when messages were requested, but the
                    // error is always logged.
                    if (displayMessages)
                    {
                        WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                            WPFLocalization.LocExtension.GetString("UpdateError"),
                            WPFMessageBox.WPFMessageBoxButtons.OK,
                            WPFMessageBox.WPFMessageBoxImage.Error);
                    }
                    ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                    {
                        Type = ErrorManagement.LogItemType.Error,
                        Description = WPFLocalization.LocExtension.GetString("UpdateError"),
                        Exception = ex,
                    });
                }
            }
            else
            {
                panelBrowser.NavigateBrowser("http://video-app.example/update");
                SetWorkAreaState(WorkAreaState.Browser);
                Show();
                WindowState = WindowState.Normal;
                Activate();
            }
        }

        /// <summary>
        /// Check for a new version and offer the update
        /// </summary>
        protected void AutoUpdate(bool showMessages)
        {
            logger.Trace("AutoUpdate");

            // Makes sure the application data folder exists before checking.
            if (!Directory.Exists(ApplicationDataFolder))
            {
                Directory.CreateDirectory(ApplicationDataFolder);
            }

            string latest;
            // Refreshes the cache that IsNewVersionAvailable reads, together with the latest
            // version string.
            isNewVersionAvailable = AutoUpdateUtility.UpdateAvailable(WindowAbout.CurrentVersion, out latest);
            LatestAvailableVersion = latest;

            // With messages, an available update asks Yes/No, and Yes starts DoUpdate. No update
            // logs a warning and says so. Without messages, only an available update shows a
            // balloon; the flag set there makes a click on it start DoUpdate(false).
            if (showMessages)
            {
                if (isNewVersionAvailable == true)
                {
                    if (WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                        string.Format(WPFLocalization.LocExtension.GetString("UpdateQuestion"), WindowAbout.CurrentVersion, LatestAvailableVersion),
                        WPFMessageBox.WPFMessageBoxButtons.YesNo,
                        WPFMessageBox.WPFMessageBoxImage.Warning) == WPFMessageBox.WPFMessageBoxResult.Yes)
                    {
                        DoUpdate(showMessages);
                    }
                }
                else
                {
                    ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                    {
                        Type = ErrorManagement.LogItemType.Warning,
                        Description = WPFLocalization.LocExtension.GetString("LatestVersionAlreadyInstalled"),
                    });
                    WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                        WPFLocalization.LocExtension.GetString("LatestVersionAlreadyInstalled"),
                        WPFMessageBox.WPFMessageBoxButtons.OK,
                        WPFMessageBox.WPFMessageBoxImage.None);
                }
            }
            else if (isNewVersionAvailable == true)
            {
                updateNotificationBaloonDisplayed = true;
                VDApp.DisplayBalloonTip(WPFLocalization.LocExtension.GetString("ApplicationName"),
                    string.Format(WPFLocalization.LocExtension.GetString("UpdateQuestion"), WindowAbout.CurrentVersion, LatestAvailableVersion),
                    System.Windows.Forms.ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// Schedule the installer to run on exit once the new version is downloaded
        /// </summary>
        protected void updateWindow_UpdateCompleted(object sender, UpdateCompleteEventArgs e)
        {
            UpdateWindow updateWindow = (UpdateWindow)sender;
            // On success the installer command is stored on App.RunOnExit. /SILENT is added only
            // when registered; a null argument formats as empty. An unregistered example:
            // "\"<tmp>.exe\" /SP-  /SUPPRESSMSGBOXES /DIR=\"<startup path>\"".
            if (e.IsSuccessfull)
            {
                ((App)Application.Current).RunOnExit = string.Format("\"{0}\" /SP- {2} /SUPPRESSMSGBOXES /DIR=\"{1}\"",
                    updateWindow.InstallerTmpFile,
                    System.Windows.Forms.Application.StartupPath,
                    FunctionalityManagementCore.Instance.IsRegistered ? "/SILENT" : null);
                logger.Trace("AutoUpdate completed");

                ErrorManagement.LogManager.Instance.Add(new ErrorManagement.LogItem()
                {
                    Type = ErrorManagement.LogItemType.Info,
                    Description = WPFLocalization.LocExtension.GetString("LatestVersionDownloaded"),
                });

                // OK closes without the close-action question; Cancel leaves the command stored on
                // App.RunOnExit.
                if (WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                    WPFLocalization.LocExtension.GetString("LatestVersionDownloaded"),
                    WPFMessageBox.WPFMessageBoxButtons.OKCancel,
                    WPFMessageBox.WPFMessageBoxImage.None) == WPFMessageBox.WPFMessageBoxResult.OK)
                {
                    silentClose = true;
                    Close();
                }
            }
            else if (updateWindow.DisplayMessages)
            {
                // A failed download shows an error only when the update window was told to display
                // messages.
                WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                    WPFLocalization.LocExtension.GetString("UpdateError"),
                    WPFMessageBox.WPFMessageBoxButtons.OK,
                    WPFMessageBox.WPFMessageBoxImage.Error);
            }
        }

        #endregion

        #region File watcher

        /// <summary>
        /// Created in InitFileWatcher; it reports URLs through FileWatchUrlEventsArgs.
        /// </summary>
        private FileWatch fileWatcher;

        /// <summary>
        /// Listen for URLs dropped by the file watcher
        /// </summary>
        private void InitFileWatcher()
        {
            try
            {
                // Creation errors are logged at debug level, and the window works without the
                // watcher.
                fileWatcher = new FileWatch();
                fileWatcher.FileWatchUrlEventsArgs += new EventHandler<FileWatcherEventArgs>(fileWatcher_FileWatchUrlEventsArgs);
            }
            catch (Exception ex)
            {
                logger.DebugException("InitFileWatcher", ex);
            }
        }

        /// <summary>
        /// Start download of the URL found by the file watcher
        /// </summary>
        private void fileWatcher_FileWatchUrlEventsArgs(object sender, FileWatcherEventArgs e)
        {
            // Invoke moves the work to the UI thread and blocks the watcher's thread until it is
            // done. The URL is then handled like a WM_COPYDATA URL: Download tab, shown, restored,
            // filled in and downloaded.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    SetWorkAreaState(WorkAreaState.Download);
                    Show();

                    if (WindowState == WindowState.Minimized && WindowState == WindowState.Minimized)
                    {
                        WindowState = WindowState.Normal;
                    }

                    panelDownload.Url = e.PageUrl;
                    Download(e.PageUrl);
                }));
        }

        #endregion

        #region Main text field

        /// <summary>
        /// Pass text changes to the active tab
        /// </summary>
        private void txtMainTextField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes go to the active tab only when it accepts text input.
            if (ActiveActionTab != null && ActiveActionTab is IActionTextTab)
            {
                ((IActionTextTab)ActiveActionTab).TextFieldChanged_Handler(sender, e);
            }
        }

        /// <summary>
        /// Pass Enter key to the active tab
        /// </summary>
        private void txtMainTextField_KeyDown(object sender, KeyEventArgs e)
        {
            logger.Trace("txtMainTextField_KeyDown");

            // Only the Return key completes the text field, and only for a text tab.
            if (ActiveActionTab != null && ActiveActionTab is IActionTextTab && e.Key == Key.Return)
            {
                ((IActionTextTab)ActiveActionTab).TextFieldCompleted_Handler(sender, e);
            }
        }

        #endregion

        #region Events util methods

        /// <summary>
        /// Initialise message handler
        /// </summary>        
        protected override void OnSourceInitialized(EventArgs e) {
            // The window handle exists only from OnSourceInitialized onward, so this is the
            // earliest point at which WndProc can be hooked.
            logger.Trace("OnSourceInitialized");

            base.OnSourceInitialized(e);

            // The HwndSource of this window is where the message hook is added.
            System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            source.AddHook(new HwndSourceHook(WndProc));            
        }
        /// <summary>
        /// The header currently sorted, null until the first click; curEventAdorner draws its
        /// direction arrow.
        /// </summary>
        GridViewColumnHeader curEventSortCol;
        SortAdorner curEventAdorner;
        /// <summary>
        /// Process sort event items click
        /// </summary>        
        protected void SortEventMessages(GridViewColumnHeader column)
        {
            logger.Trace("SortEventMessages");
            // The header's Tag names the property to sort by.
            string column1;
            column1 = column.Tag as string;
            // The old arrow is removed and the old sort dropped, including the Occured-descending
            // sort from InitLogManager.
            if (curEventSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(curEventSortCol).Remove(curEventAdorner);
                messagesList.Items.SortDescriptions.Clear();
            }

            // Clicking the same column while ascending switches to descending; any other click
            // sorts ascending. Clicking a column three times gives ascending, descending,
            // ascending.
            var direction = ListSortDirection.Ascending;
            if (curEventSortCol == column && curEventAdorner.Direction == direction)
            {
                direction = ListSortDirection.Descending;
            }

            curEventSortCol = column;
            curEventAdorner = new SortAdorner(curEventSortCol, direction);
            AdornerLayer.GetAdornerLayer(curEventSortCol).Add(curEventAdorner);
            messagesList.Items.SortDescriptions.Clear();
            messagesList.Items.SortDescriptions.Add(new SortDescription(column1, direction));
            // PriorityIndex is added as an ascending secondary sort unless it is already the
            // primary key.
            if (column1 != "PriorityIndex")
            {
                messagesList.Items.SortDescriptions.Add(new SortDescription("PriorityIndex", ListSortDirection.Ascending));
            }
        }

        protected void eventListItem_Initialized(object sender, EventArgs e)
        {
            try
            {
                // 30,000,000 ticks is 3 seconds, so only rows for items less than three seconds
                // old flash. Rows whose DataContext is not a LogItem throw, and the empty catch
                // ignores them.
                DateTime now = DateTime.Now;
                if (now.Ticks - ((ErrorManagement.LogItem)((System.Windows.Controls.ListViewItem)sender).DataContext).Occured.Ticks < 30000000)
                {
                    eventItemStoryboard.Begin((System.Windows.Controls.ListViewItem)sender);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Check feature availability and display license dialog if required
        /// </summary>
        public void Download(string url, bool showFileDialog, string path)
        {
            // Uses the selected profile only: no playlist check, no title, no notification, and
            // not marked automatic. Without a selection it shows NoConversionProfileSpecified.
            logger.Trace(string.Format("Download url={0} showFileDialog={1} path={2}", url, showFileDialog, path));            

            if (outputProfilesControl.SelectedItem != null)
            {
                panelDownload.AddDownloadTask(url,
                                          null,
                                          showFileDialog,
                                          path,
                                          ConversionProfileManager.Instance.FromProfileGroup(
                                              (ProfileGroup)outputProfilesControl.SelectedItem),
                                          null,
                                          false);
            }
            else
            {
                WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                            WPFLocalization.LocExtension.GetString("NoConversionProfileSpecified"),
                                            WPFMessageBox.WPFMessageBoxButtons.OK,
                                            WPFMessageBox.WPFMessageBoxImage.None);
            }
        }

        /// <summary>
        /// Check, if conversion profile is specified then trigger download task creation
        /// </summary>
        public void Download(string url, string title, bool showFileDialog, string path, DownloadStartNotification notificationProcedure, VideoConversionProfile conversionProfile, bool isAutomaticTask)
        {
            // A URL with a playlist handler ignores every other argument and opens the batch
            // dialog with the selected profile. Otherwise an explicit profile wins over the
            // selection, and with neither a message is shown.
            logger.Trace(string.Format("Download url={0} showFileDialog={1} path={2}", url, showFileDialog, path));                        

            PlaylistDownloadHandler playListHandler = url.GetPlaylistDownloader();
            if (playListHandler != null)
            {
                DownloadPlaylist(url);
            }
            else
            {
                if (conversionProfile != null)
                {
                    panelDownload.AddDownloadTask(url,
                        title,
                        showFileDialog,
                        path,
                        conversionProfile,
                        notificationProcedure,
                        isAutomaticTask);
                }
                else
                {
                    if (outputProfilesControl.SelectedItem != null)
                    {
                        panelDownload.AddDownloadTask(url,
                        title,
                        showFileDialog,
                        path,
                        ConversionProfileManager.Instance.FromProfileGroup(
                        (ProfileGroup)outputProfilesControl.SelectedItem),
                        notificationProcedure,
                        isAutomaticTask);
                    }
                    else
                    {
                        WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                            WPFLocalization.LocExtension.GetString("NoConversionProfileSpecified"),
                            WPFMessageBox.WPFMessageBoxButtons.OK,
                            WPFMessageBox.WPFMessageBoxImage.None);
                    }
                }
            }
        }

        /// <summary>
        /// Check feature availability and display license dialog if required
        /// </summary>
        public void Download(string url)
        {
            // Always shows the file dialog and passes no folder.
            logger.Trace(string.Format("Download url={0}", url));

            Download(url, true, null);
        }

        public void RtmpDownload(string rtmpdumpParameters, RtmpCapturedData rtmpCapturedData, bool showFileDialog, string path)
        {
            // Invoke lets RTMP captures be queued from any thread; it blocks the caller until the
            // task is added.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (outputProfilesControl.SelectedItem != null)
                    {
                        panelDownload.AddCapturedRtmpDownloadTask(
                                                  rtmpdumpParameters,
                                                  rtmpCapturedData,
                                                  showFileDialog,
                                                  path,
                                                  ConversionProfileManager.Instance.FromProfileGroup(
                                                      (ProfileGroup)outputProfilesControl.SelectedItem));
                    }
                    else
                    {
                        WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"),
                                                    WPFLocalization.LocExtension.GetString("NoConversionProfileSpecified"),
                                                    WPFMessageBox.WPFMessageBoxButtons.OK,
                                                    WPFMessageBox.WPFMessageBoxImage.None);
                    }
                }));
        }

        /// <summary>
        /// Check feature availability and display license dialog if required
        /// </summary>
        public void Navigate(string url)
        {
            // Switches to the browser after navigating, like panelSearch_Browse.
            logger.Trace(string.Format("Navigate url={0}", url));

            panelBrowser.NavigateBrowser(url);
            SetWorkAreaState(WorkAreaState.Browser);
        }

        /// <summary>
        /// Instantly receive message
        /// </summary>        
        public void ViewerWindowClose(object sender, MessageViewerCloseEventArgs e)
        {
            // Only a RunOnExit path that names an existing file is stored; the window then closes
            // without the close-action question.
            if (!String.IsNullOrEmpty(e.RunOnExit) && File.Exists(e.RunOnExit))
            {
                ((App)Application.Current).RunOnExit = e.RunOnExit;
                silentClose = true;
                Close();
            }
        }

        public void ShowBackMessage(Broadcast message)
        {
            // Shown through the same path as ShowNotificationMessage.
            ShowNotificationMessage(message);
        }

        internal void ShowNotificationMessage(Broadcast message)
        {
            // The panel gets the balloon delegate and this window, so it can raise tray balloons
            // itself.
            backMessagePanel.ShowMessage(message, new BackMessageViewer.DisplayBaloonTip(VDApp.DisplayBalloonTip), this);
        }

        internal void CloseNotificationMessage(Broadcast message)
        {
            // Closes the message panel.
            backMessagePanel.ClosePanel();
        }

        #endregion

        #region Proccess input template

        private void tabPlay_Checked(object sender, RoutedEventArgs e)
        {
            // Switches the work area to Play.
            logger.Trace("tabPlay_Checked");
            SetWorkAreaState(WorkAreaState.Play);
        }
        #endregion        
    }
}
