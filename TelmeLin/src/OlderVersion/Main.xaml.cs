/*
 * Helper methods for the main window that prepare it at startup: timers, location and language
 * menus, panel and tray event subscriptions, background message checking, log binding, startup
 * arguments and completion sounds. RunStartupInitialization runs most initializers in sequence,
 * each in its own try/catch, so one failure is logged at trace level and the rest still run. The
 * helpers share the window's fields. clipboardTimer, updateTimer, pollTimer and flashStoryboard
 * are dereferenced, not created, so they must be assigned before the helpers that use them run.
 * Most subscriptions use +=, so calling a helper twice attaches its handlers twice.
 */
namespace TelmeLin
{
    using Microsoft.Win32;
    using NET.Tools.WPF.Effects;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using VD.Core;
    using VD.Core.Common;
    using VD.Core.ErrorManagement;
    using VD.Core.Settings;
    using VD.Core.Tasks;
    using VD.Core.VideoConversion;
    using TelmeLin.Proxy;
    using TelmeLin.Proxy.Extension;
    using LorleVia;
    using LorleVia.utils;
    using RalveVo;
    using WPFLocalization;
    using DataFormats = System.Windows.Forms.DataFormats;
    using DataObject = System.Windows.Forms.DataObject;
    using MessageBox = System.Windows.MessageBox;
    using Path = System.IO.Path;

    public partial class Main : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Static, so one logger serves every Main instance; most helpers below log their failures
        /// here and then carry on.
        /// </summary>
        static Logger log = NLog.LogManager.GetCurrentClassLogger();

        private const string IsSupportedPropertyName = "IsSupported";

        /// <summary>
        /// InitializeBackMessenger passes this template through TextUtil.EmbedLang and wraps the
        /// result in a Uri, whose constructor throws if the result is not a valid absolute URI;
        /// RunStartupInitialization catches that.
        /// </summary>
        private const string DocumentationUrlTemplate = "http://docs.example/{lang}/documentation";

        /// <summary>
        /// The _clipboard timer
        /// </summary>
        System.Windows.Threading.DispatcherTimer clipboardTimer;
        System.Windows.IDataObject clipboardData;
        string lastClipboardText;
        bool isClipboardWatching = false;
        /// <summary>
        /// The _update timer
        /// </summary>
        System.Windows.Threading.DispatcherTimer updateTimer;

        bool isUpdateCheckRunning = false;

        bool isStartupComplete = false;
        bool? pendingDialogResult = false;
        System.Windows.Controls.GridViewColumnHeader lastSortedHeader = null;
        System.Windows.Media.Imaging.BitmapImage trayIconNormal, trayIconAlert, trayIconUpdate, trayIconPaused,
                                   logoImage, tabIconDownload, tabIconSearch, tabIconBrowser, tabIconRss, tabIconHistory;
        System.Windows.Media.Animation.Storyboard flashStoryboard;
        LorleVia.SortAdorner sortAdorner = null;

        BackMessenger backMessenger;
        BackMessageBrowser backMessageBrowser;


        Storyboard downloadActivityStoryboard, browserActivityStoryboard, searchActivityStoryboard, burningDiscStoryboard, pulseStoryboard, blinkStoryboard;
        bool isBroadcastStarted = false;
        object stateLock = new object();
        /// <summary>
        /// Starts as null; InitializeBackMessages subscribes to its Elapsed event, so it must be
        /// assigned before then or that call throws NullReferenceException, logged as "Can't
        /// process trial state".
        /// </summary>
        System.Timers.Timer pollTimer = null;
        /// <summary>
        /// Built by InitializeBackMessages as an urgent broadcast with a donate button and a rate
        /// button.
        /// </summary>
        Broadcast urgentBroadcast = null;
        bool isTrayInitialized = false;
        bool isHiddenToTray = false;

        bool isPanelActive;
        IActionTab activeTab;
        ICache cache;
        string startupUrl;

        /// <summary>
        /// Copies each of the three configured sounds into SoundManager through Create(); a null
        /// setting is skipped, which leaves whatever SoundManager already holds for that slot.
        /// </summary>
        private void ApplyCompletionSounds()
        {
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
        /// ProcessHistoryCatcherSettings runs at once, but adding the two Catch handlers to the
        /// proxy extensions is queued with BeginInvoke. An exception inside that lambda is raised
        /// later on the dispatcher and is not caught by this try/catch. The HistoryCatcher handler
        /// is added before the NetworkManager one.
        /// </summary>
        private void InitializeHistoryCatcher()
        {
            try
            {
                var currentApp = (App)App.Current;
                currentApp.ProcessHistoryCatcherSettings();

                Dispatcher.BeginInvoke(new Action(() =>
                {
                    var settings = VD.Proxy.ProxySettings.Instance;

                    settings.Extensions.Add(currentApp.HistoryCatcher.Catch);
                    settings.Extensions.Add(currentApp.NetworkManager.Catch);
                }));
            }
            catch (Exception ex)
            {
                log.DebugException("Can't add HistoryCatcher and NetworkManager to the extensions pipeline", ex);
            }
        }

        /// <summary>
        /// The panel is filled only when TryGetDiskCacheAndContentProviderManager returns non-null.
        /// The method is then called a second time to read CachedItems, so both calls must return
        /// the same manager.
        /// </summary>
        private void RefreshHistoryPanel()
        {
            var currentApp = (App)App.Current;

            processCacheManager(currentApp.CacheManager);

            if (TryGetDiskCacheAndContentProviderManager() != null)
            {
                panelHistory.SetItems(TryGetDiskCacheAndContentProviderManager().CachedItems);
            }
        }
        
        /// <summary>
        /// A failure in RefreshRegistrationMenus is logged at trace level and otherwise ignored.
        /// </summary>
        private void InitializeSafely()
        {
            try
            {
                this.RefreshRegistrationMenus();
            }
            catch (Exception ex)
            {
                log.TraceException("Can't load settings", ex);
            }
        }
        
        /// <summary>
        /// Sets a 100 ms tick and attaches tmrClipboard_Tick, but does not enable the timer. Each
        /// call adds another copy of the handler.
        /// </summary>
        private void InitializeClipboardTimer()
        {
            log.Trace("Initializing _clipboard thread");
            clipboardTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            clipboardTimer.Tick += new EventHandler(tmrClipboard_Tick);
        }
        
        private void InitializeUpdateTimer()
        {
            log.Trace("Initializing _update thread");
            // Enabled at once with a six-hour interval, so the first tmrUpdate_Tick fires six
            // hours after this runs, not at startup.
            updateTimer.Interval = new TimeSpan(6, 0, 0);
            updateTimer.Tick += new EventHandler(tmrUpdate_Tick);
            updateTimer.IsEnabled = true;
        }
        
        /// <summary>
        /// The checked first item is the region from Utils.Country; an invalid code makes the
        /// RegionInfo constructor throw before anything is added. The list built next is
        /// deduplicated only against itself, so the current region can appear a second time.
        /// </summary>
        private void PopulateLocationMenu()
        {
            CultureInfo[] cultureInts = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            List<MenuItem> cultures = new List<MenuItem>(cultureInts.Length);
            RegionInfo currentRegion = new RegionInfo(Utils.Country);
            var menuItem = new MenuItem() { Header = currentRegion.EnglishName, Tag = currentRegion.TwoLetterISORegionName, IsCheckable = true, IsChecked = true };
            menuItem.Click += new RoutedEventHandler(LocationMenuItem_Click);
            this.mnuAutoDetectLocation.Items.Add(menuItem);

            foreach (CultureInfo ci in cultureInts)
            {
                RegionInfo ri = new RegionInfo(ci.Name);
                menuItem = new MenuItem() { Header = ri.EnglishName, Tag = ri.TwoLetterISORegionName, IsCheckable = true };
                menuItem.Click += new RoutedEventHandler(LocationMenuItem_Click);

                // Deduplicates by English region name: several specific cultures share a region
                // (for example en-US and es-US both give "United States"), and only the first one
                // met is kept.
                if (cultures.FirstOrDefault<MenuItem>(m => m.Header.Equals(menuItem.Header)) == null)
                {
                    cultures.Add(menuItem);
                }
            }
            // OrderBy is lazy, so FillLocationMenu must enumerate the sequence before the Clear
            // below runs. Anything that reads it later would see an empty list.
            FillLocationMenu(cultures.OrderBy(m => m.Header));

            cultures.Clear();
            cultures = null;
        }
        
        /// <summary>
        /// The first, checked item carries the installed UI CultureInfo as its Tag and has no Click
        /// handler. Every later item carries language.Code as its Tag and uses
        /// LanguageMenuItem_Click, so handlers reading Tag meet two different types.
        /// </summary>
        private void PopulateLanguageMenu()
        {
            this.mnuSystemLanguage.Items.Add(new MenuItem() { Header = CultureInfo.InstalledUICulture.DisplayName, Tag = CultureInfo.InstalledUICulture, IsCheckable = true, IsChecked = true });
            
            foreach(SupportedLanguage language in SupportedLanguages.Languages)
            {
                var menuItem = new MenuItem() { Header = language.Name, Tag = language.Code, IsCheckable = true };
                menuItem.Click += new RoutedEventHandler(LanguageMenuItem_Click);

                this.mnuSystemLanguage.Items.Add(menuItem);
            }
        }
        
        /// <summary>
        /// All four panels report through the same panel_ActivityChange handler. OnPanelsReady then
        /// runs, and its body is empty.
        /// </summary>
        private void SubscribePanelActivity()
        {
            log.Trace("Attaching activity handlers");
            this.panelDownload.ActivityChange += new EventHandler(panel_ActivityChange);
            this.panelBrowser.ActivityChange += new EventHandler(panel_ActivityChange);
            this.panelSearch.ActivityChange += new EventHandler(panel_ActivityChange);
            this.panelRSS.ActivityChange += new EventHandler(panel_ActivityChange);
            this.OnPanelsReady();
        }
        
        /// <summary>
        /// Utils.FL is given the broadcast object along with each resource key. The poll and
        /// network subscriptions use +=, so a second call would run their handlers twice.
        /// </summary>
        private void InitializeBackMessages()
        {
            urgentBroadcast = new Broadcast();
            urgentBroadcast.Buttons = new SerializableList<RalveVo.Button>();
            urgentBroadcast.Urgent = true;
            urgentBroadcast.Buttons.Add(new RalveVo.Button() { Text = Utils.FL("BROADCAST_MESSAGE_DONATE", urgentBroadcast), Link = Utils.DonateUrl, OnClickHandler = new RoutedEventHandler(DonateButton_Click) });
            urgentBroadcast.Buttons.Add(new RalveVo.Button() { Text = Utils.FL("BROADCAST_MESSAGE_RATE", urgentBroadcast), Link = Utils.RateUrl, OnClickHandler = new RoutedEventHandler(RateButton_Click) });

            pollTimer.Elapsed += new System.Timers.ElapsedEventHandler(PollTimer_Elapsed);

            NetworkManager.Instance.InternetConnectionUnavailableEvent += new NetworkManager.InternetConnectionUnavailableHandler(OnInternetConnectionUnavailable);
            NetworkManager.Instance.InternetConnectionAvailableEvent += new NetworkManager.InternetConnectionAvailableHandler(OnInternetConnectionAvailable);
        }
        
        /// <summary>
        /// CreatorDispatcher is set to this window's dispatcher before the log manager becomes the
        /// ItemsSource, so collection changes are tied to the UI thread from the first binding.
        /// </summary>
        private void InitializeLogMessages()
        {
            VD.Core.ErrorManagement.LogManager logManager = VD.Core.ErrorManagement.LogManager.Instance;
            logManager.CreatorDispatcher = this.Dispatcher;
            logManager.CollectionChanged += new NotifyCollectionChangedEventHandler(logManager_CollectionChanged);
            messagesList.ItemsSource = logManager;

            // Sorting descending on DateAdded puts the newest log message at the top of
            // messagesList.
            messagesList.Items.SortDescriptions.Add(new SortDescription("DateAdded", ListSortDirection.Descending));
        }
        
        /// <summary>
        /// The search and RSS panels share the same play, download and browse handlers. The history
        /// panel uses delegate properties, so assigning them replaces any earlier value instead of
        /// adding to it.
        /// </summary>
        private void SubscribePanelEvents()
        {
            log.Trace("Attaching event handlers");

            this.panelSearch.Play += new EventHandler<UrlEventArgs>(panelSearch_Play);
            this.panelSearch.Download += new EventHandler<DownloadEventArgs>(panel_Download);
            this.panelSearch.Browse += new EventHandler<UrlEventArgs>(panelSearch_Browse);

            this.panelRSS.Play += new EventHandler<UrlEventArgs>(panelSearch_Play);
            this.panelRSS.Download += new EventHandler<DownloadEventArgs>(panel_Download);
            this.panelRSS.Browse += new EventHandler<UrlEventArgs>(panelSearch_Browse);
            this.panelRSS.OpenSettings += new EventHandler<EventArgs<string>>(panel_OpenSettings);
            this.panelRSS.NewDownloadTasks += new EventHandler<EventArgs<IList<MovieInfo>>>(panelRSS_NewDownloadTasks);

            this.panelDownload.Download += new EventHandler<DownloadEventArgs>(panelDownload_Download);
            this.panelDownload.Redownload += new EventHandler<RedownloadEventArgs>(panelDownload_Redownload);
            this.panelDownload.Delete += new EventHandler<UrlEventArgs>(panelDownload_Delete);
            this.panelDownload.AddToDVD += new EventHandler<FileEventArgs>(panel_AddToDVD);

            this.panelBrowser.Download += new EventHandler<DownloadEventArgs>(panel_Download);

            // DownloadProc and NavigateProc both point to Download, so navigating from history is
            // handled the same way as downloading.
            this.panelHistory.DownloadProc = new HistoryPanel.DownloadFunction(Download);
            this.panelHistory.NavigateProc = new HistoryPanel.NavigateFunction(Download);
            this.panelHistory.AddToDVD += new EventHandler<FileEventArgs>(panel_AddToDVD);
            this.panelHistory.OpenSettings += new EventHandler<EventArgs<string>>(panel_OpenSettings);
            
            this.panelDisk.AddToDVD += new EventHandler<FileEventArgs>(panel_AddToDVD);

            this.backMessagePanel.WindowClose +=new EventHandler<MessageViewerCloseEventArgs>(backMessagePanel_WindowClose);
            this.backMessagePanel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(backMessagePanel_PropertyChanged);
        }
        
        /// <summary>
        /// Called at the end of SubscribePanelActivity; the body is empty, so the call has no
        /// effect.
        /// </summary>
        private void OnPanelsReady()
        {
        }
        
        /// <summary>
        /// The three startup options are checked on their own and in order. The conversion profile
        /// argument is handled first. Any conversion files are then queued using whatever
        /// outputProfilesControl.SelectedItem holds at that moment.
        /// </summary>
        private void ApplyStartupOptions(App e)
        {
            if (!string.IsNullOrEmpty(e.StartupConversionProfile))
            {
                this.HandleOutputArgument(e.StartupConversionProfile);
            }
            if (!string.IsNullOrEmpty(e.StartupDownloadUrl))
            {
                this.Download(e.StartupDownloadUrl);
            }
            if ((e.StartupConversionPath != null) && (e.StartupConversionPath.Count > 0))
            {
                // A null SelectedItem casts to null without error. An item of another type throws
                // InvalidCastException, and nothing in this method catches it.
                TaskManager.Instance.AddConversionTasks(e.StartupConversionPath.ToArray(), ConversionProfileManager.Instance.FromProfileGroup((LorleVia.Controls.ProfileGroup)outputProfilesControl.SelectedItem));
            }
        }

        /// <summary>
        /// Does nothing when backMessenger is null. Otherwise it sets the messages to show at most
        /// once a day and to be fetched hourly from the language-embedded documentation URL, and it
        /// gives DevMessagesWindow the same URL as a string.
        /// </summary>
        private void InitializeBackMessenger()
        {
            if (backMessenger != null)
            {
                this.backMessageBrowser = new BackMessageBrowser(this);
                this.backMessenger.MessageBrowser = backMessageBrowser;
                backMessenger.MessageDisplayInterval = new TimeSpan(1, 0, 0, 0); // 1 day
                backMessenger.BroadcastLocation = new Uri(TextUtil.EmbedLang(TelmeLin.Main.DocumentationUrlTemplate));

                backMessenger.UpdateInterval = new TimeSpan(1, 0, 0); // 1 hour

                backMessenger.DisplayedMessages = MessageManager.Instance.Messages;

                DevMessagesWindow.Instance.MessagesURL = this.backMessenger.BroadcastLocation.ToString();
            }
        }
        
        /// <summary>
        /// The try only covers queuing ProcessStartupArguments. Once it runs later on the
        /// dispatcher, its own exceptions are not caught here.
        /// </summary>
        private void DispatchStartupAction()
        {
            try
            {
                this.Dispatcher.BeginInvoke(new ThreadStart(this.ProcessStartupArguments), null);
            }
            catch (Exception ex)
            {
                log.TraceException("Can't start download from other app starter", ex);
            }
        }
        
        /// <summary>
        /// The order matters: InitializeBackMessenger configures the messenger before the Start
        /// call below. Each step has its own try, so a failing step is logged and skipped.
        /// </summary>
        private void RunStartupInitialization()
        {
            try { InitializeUpdateTimer(); } catch (Exception ex) { log.TraceException("Can't create update timer", ex); }
            try { InitializeClipboardTimer(); } catch (Exception ex) { log.TraceException("Can't create clipboard timer", ex); }
            try { InitializeHistoryCatcher(); } catch (Exception ex) { log.TraceException("Can't process proxy settings", ex); }
            try { InitializeResetTimer(); } catch (Exception ex) { log.TraceException("Can't create reset timer", ex); }
            // ScheduleStartup and AutoUpdate(false) share one try, so if scheduling throws, the
            // automatic update check is skipped too.
            try { ScheduleStartup(); this.AutoUpdate(false); } catch (Exception ex) { log.TraceException("Can't autoupdate.", ex); }
            try { InitializeBackMessenger(); } catch (Exception ex) { log.TraceException("Can't create message check timer.", ex); }
            // The messenger starts only after the first run and only when one exists. An existing
            // Country value is kept and replaced only when it is null.
            if ((!ApplicationSettings.Instance.IsFirstStart && (this.backMessenger != null)))
            {
                try
                {
                    if (this.backMessenger.Country == null)
                    {
                        this.backMessenger.Country = Utils.Country;
                    }
                    this.backMessenger.Start();
                }
                catch (Exception exception)
                {
                    log.TraceException("Can't start message check", exception);
                }
            }
            // Subscribed outside any try and before Resume, so state changes raised while tasks
            // resume reach Instance_ActiveStateChanged. An exception here would leave
            // RunStartupInitialization.
            TaskManager.Instance.ActiveStateChanged += new EventHandler(Instance_ActiveStateChanged);
            
            try { TaskManager.Instance.Resume(); } catch (Exception ex) { log.TraceException("Can't resume task manager", ex); }
            try { InitializeBackMessages(); } catch (Exception ex) { log.TraceException("Can't process trial state", ex); }
            try { ApplyCompletionSounds(); } catch (Exception ex) { log.TraceException("Can't create sounds", ex); }
        }
        
        /// <summary>
        /// GetNotifyIcon is called again for each subscription. If any one throws, the handlers
        /// after it in the list are not attached, and the failure is only logged.
        /// </summary>
        private void SubscribeTrayIconEvents()
        {
            log.Trace("Attaching event handlers to notify icon");
            try
            {
                this.GetNotifyIcon().NotificationBaloonClick += new EventHandler(notifyIcon_BalloonTipClicked);
                this.GetNotifyIcon().NotificationIconUpdatesClick += new EventHandler(updatesItem_Click);
                this.GetNotifyIcon().NotificationIconVisitSiteClick += new EventHandler(visitSiteItem_Click);
                this.GetNotifyIcon().NotificationIconHideClick += new EventHandler(showHideItem_Click);
                this.GetNotifyIcon().NotificationIconMaximizeClick += new EventHandler(maximizeItem_Click);
                this.GetNotifyIcon().NotificationIconExitClick += new EventHandler(exitItem_Click);
                this.GetNotifyIcon().NotificationIconSchedulerClick += new EventHandler(schedulerItem_Click);
                this.GetNotifyIcon().NotificationIconClick += new EventHandler(OnTrayIconMouseClick);
            }
            catch (Exception ex)
            {
                log.TraceException("Can't attach event handlers to notify icon", ex);
            }
        }

        private void OnTrayIconMouseClick(object sender, EventArgs e)
        {
            log.Trace("Notify icon _clicked");
            // A direct cast: event args that are not WinForms MouseEventArgs throw
            // InvalidCastException. Only a left click restores the window, always to the Normal
            // state.
            System.Windows.Forms.MouseEventArgs me = (System.Windows.Forms.MouseEventArgs)e;
            if (me.Button == System.Windows.Forms.MouseButtons.Left) { this.RestoreFromTray(WindowState.Normal); }
        }

        /// <summary>
        /// Builds a one-second animation from the RGB color below to white, held at its end value
        /// and played once, and adds it to flashStoryboard, which must already exist. It does not
        /// begin the storyboard, and each call adds another child animation.
        /// </summary>
        private void StartColorFlashAnimation()
        {
            ColorAnimation coloranimation = new ColorAnimation();
            coloranimation.From = new Color?(Color.FromRgb(116, 216, 63));
            coloranimation.To = new Color?(Color.FromRgb(255, 255, 255));
            coloranimation.Duration = new Duration(new TimeSpan(0, 0, 1));
            coloranimation.FillBehavior = FillBehavior.HoldEnd;
            coloranimation.RepeatBehavior = new RepeatBehavior(1);
            coloranimation.BeginTime = new TimeSpan?(new TimeSpan(0, 0, 0));
            this.flashStoryboard.Children.Add(coloranimation);
            // The target path is set on the storyboard, not on the animation, so the child
            // animation inherits it and animates the Color of lblAppVersion's SolidColorBrush
            // foreground.
            Storyboard.SetTargetProperty(this.flashStoryboard, new System.Windows.PropertyPath("lblAppVersion.(Foreground).(SolidColorBrush.Color)", new object[0]));
        }
    }
}
