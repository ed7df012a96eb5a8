/*
 * Starts the WPF application and manages its tray icon and shutdown cleanup. The constructor runs
 * a fixed sequence: it hooks AppDomain exception logging, shows a splash window on its own STA
 * thread and waits for it, wires App_Exit, loads the settings and garbage singletons, and deletes
 * leftover files in the app-data folder. It then prepares logging and protocol handlers, decides
 * whether to start the URL history watcher, and builds the tray icon with its context menu.
 * OnStartup adds the dispatcher exception handler and opens the tracking session. Tray menu and
 * balloon clicks are only relayed as public events for other code to handle. App_Exit runs each
 * cleanup step in its own try block, so one failure does not stop the rest, and then launches the
 * optional RunOnExit command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using VD.Core;
using VD.Core.Browser.Cache;
using VD.Core.ErrorManagement;
using VD.Core.FileGarbage;
using VD.Core.Instrumentation;
using VD.Core.Protocols;
using VD.Core.Settings;
using WPFLocalization;

namespace TelmeLin
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Shared logger singleton used by every method here, including ShowSplash, which runs on
        /// the splash thread.
        /// </summary>
        private static Logger logger = Logger.Instance;

        /// <summary>
        /// Created in the constructor from ApplicationSettings.CacheLocation and handed to
        /// UrlHistoryWatcher, so it must be set before ProcessHistoryCatcherSettings runs.
        /// </summary>
        public ICache CacheManager;
        /// <summary>
        /// Balloon timeout in milliseconds passed to ShowBalloonTip by both DisplayBalloonTip
        /// overloads, so 5000 is five seconds.
        /// </summary>
        private const int BALOON_TIP_TIMEOUT = 5000;
        /// <summary>
        /// Compared exactly, and therefore case-sensitively, against each command-line argument in
        /// EnableTraceMode.
        /// </summary>
        private const string PARAM_TRACEMODE = "/trace";
        /// <summary>
        /// Container that owns the NotifyIcon; DisposeNotifyIcon disposes it after the icon itself.
        /// </summary>
        private IContainer _components;

        private ApplicationSettings appSettings;
        private GarbageFileManager garbageManager;

        /// <summary>
        /// Plain image splash, used only by ShowSplashScreen or as the fallback when the custom
        /// splash thread cannot be started.
        /// </summary>
        private SplashScreen splashScreen;
        /// <summary>
        /// Static; assigned on the splash thread in ShowSplash and read from the main thread in
        /// HideCustomSplashScreen; stays null when /nosplash or /silent is given.
        /// </summary>
        public static ISplashScreen custSplashScreen;
        /// <summary>
        /// Created fresh in each ShowCustomSplashScreen call and signalled by ShowSplash, both on
        /// success and on failure.
        /// </summary>
        private ManualResetEvent ResetSplashCreated;
        private Thread SplashThread;

        // default notification icon
        private NotifyIcon _notifyIcon;

        /// <summary>
        /// Command run by App_Exit after all cleanup; text before the first " /" is the program and
        /// the rest becomes its argument.
        /// </summary>
        public string RunOnExit { get; set; }

        /// <summary>
        /// Starts as an empty list from the constructor; only this class and derived classes can
        /// replace it.
        /// </summary>
        public IList<string> StartupConversionPath { get; protected set; }

        public string StartupConversionProfileId { get; set; }

        public string StartupDownloadUrl { get; set; }

        // A flag that shows the Application is already opened
        public bool IsMainFormActive { get; set; }

        /// <summary>
        /// Gets or sets the tag of notification.
        /// </summary>
        /// <value>The tag of notification icon.</value>
        public object NotificationTag
        {
            // Reads and writes the tag directly on the tray icon; both DisplayBalloonTip overloads
            // reset it to null, so a tag set before a balloon call does not survive that call.
            get
            {
                return _notifyIcon.Tag;
            }
            set
            {
                _notifyIcon.Tag = value;
            }
        }
        /// <summary>
        /// All three balloon methods here reset this to false; nothing in this file sets it to
        /// true.
        /// </summary>
        public bool UpdateNotificationBaloonDisplayed { get; set; }

        /// <summary>
        /// Displays the balloon tip.
        /// </summary>
        /// <param name="title">The tip title.</param>
        /// <param name="message">The tip message.</param>
        /// <param name="icon">The tip icon.</param>
        public void DisplayBalloonTip(string title, string message, ToolTipIcon icon)
        {
            logger.Trace("DisplayBalloonTip");

            UpdateNotificationBaloonDisplayed = false;

            // Drops any tag left by an earlier caller, so NotificationTag holds only what is set
            // after this balloon is shown.
            _notifyIcon.Tag = null;
            _notifyIcon.ShowBalloonTip(BALOON_TIP_TIMEOUT, title, message, icon);
        }

        /// <summary>
        /// Shorter overload: uses the localized application name as the title and always shows the
        /// Info icon.
        /// </summary>
        public void DisplayBalloonTip(string message)
        {
            logger.Trace("DisplayBalloonTip");

            UpdateNotificationBaloonDisplayed = false;

            _notifyIcon.Tag = null;
            _notifyIcon.ShowBalloonTip(BALOON_TIP_TIMEOUT, LocExtension.GetString("ApplicationName"), message, ToolTipIcon.Info);
        }

        /// <summary>
        /// Shows the balloon tip.
        /// </summary>
        public void ShowFirstTimeNotification()
        {
            logger.Trace("ShowFirstTimeNotification");

            // Returns silently when the icon was never created or has already been disposed and
            // nulled by DisposeNotifyIcon at exit.
            if (_notifyIcon == null) return;

            UpdateNotificationBaloonDisplayed = false;

            _notifyIcon.BalloonTipText = LocExtension.GetString("ClickToOpenMainForm");
            // Uses the BalloonTipTitle set in AppendTrayIcon, with a 2000 ms timeout instead of
            // BALOON_TIP_TIMEOUT.
            _notifyIcon.ShowBalloonTip(2000);
        }

        #region Events

        /// <summary>
        /// These events are raised only by the tray handlers below; each handler checks for a null
        /// subscriber list first, so a click with no subscriber does nothing.
        /// </summary>
        public event EventHandler NotificationBaloonClick;

        public event EventHandler NotificationIconClick;

        public event EventHandler NotificationIconExitClick;

        public event EventHandler NotificationIconHideClick;

        public event EventHandler NotificationIconMaximizeClick;

        public event EventHandler NotificationIconSchedulerClick;

        public event EventHandler NotificationIconUpdatesClick;

        public event EventHandler NotificationIconVisitSiteClick;

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public App()
        {
            IsMainFormActive = false;

            // Registered first so that unhandled exceptions on any thread, including the splash
            // thread started next, reach CurrentDomain_UnhandledException.
            EnableHandleGlobalExceptions();

            // Blocks until the splash thread has shown its window or failed, so the remaining
            // setup runs with the splash already visible.
            ShowCustomSplashScreen();

            this.Exit += new ExitEventHandler(App_Exit);

            appSettings = ApplicationSettings.Instance;
            garbageManager = GarbageFileManager.Instance;

            // initialize default file cache directory
            CacheManager = new TelmeLinCache(ApplicationSettings.CacheLocation);
            StartupConversionPath = new List<string>();

            // Leftover files are cleared at every start and again in App_Exit.
            CleanThumbnails();

            PrepareApplicationLogger();

            InitConnectionSettings();

            // Must follow the CacheManager assignment, because the watcher is constructed with it.
            ProcessHistoryCatcherSettings();

            // Runs last; the menu built here depends on functionality availability checks.
            AppendTrayIcon();
        }

        /// <summary>
        /// Tells the custom splash that loading is done; does nothing when no custom splash exists,
        /// and any error is only logged at debug level.
        /// </summary>
        public void HideCustomSplashScreen()
        {
            logger.Trace("HideSplashScreen");
            try
            {
                if (custSplashScreen != null)
                {
                    custSplashScreen.LoadComplete();
                }
            }
            catch (Exception ex)
            {
                logger.DebugException("HideSplashScreen", ex);
            }
        }

        private UrlHistoryWatcher HistoryWatcher { get; set; }

        /// <summary>
        /// Safe to call again after a settings change: any running watcher is stopped and dropped
        /// first, so repeated calls leave at most one watcher. It then passes through several gates
        /// before starting a new one.
        /// </summary>
        public void ProcessHistoryCatcherSettings()
        {
            logger.Trace("ProcessHistoryCatcherSettings");
            if (HistoryWatcher != null)
            {
                HistoryWatcher.Stop();
                HistoryWatcher = null;
            }

            // Without HistoryCatcher availability no watcher starts, even when the setting is
            // enabled.
            if (!VD.Core.FunctionalityManagementCore.Instance.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.HistoryCatcher, false))
            {
                return;
            }

            var appsettings = ApplicationSettings.Instance;

            if (appsettings.LHDT != null)
            {
                // Example: when LHDT converts to a time four days ago, 4 >= 3 and, without
                // ReactivateHistoryCatcher, the method returns; 2.5 days passes this gate.
                if ((DateTime.Now - Convert.ToDateTime(appsettings.LHDT)).TotalDays >= 3)
                {
                    if (!VD.Core.FunctionalityManagementCore.Instance.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.ReactivateHistoryCatcher, false))
                    {
                        logger.Trace("3 days of History Catcher exprired");
                        return;
                    }
                }
            }

            // Same reactivation gate, applied when the LNH count reaches 3 or more.
            if (appsettings.LNH >= 3)
            {
                if (!VD.Core.FunctionalityManagementCore.Instance.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.ReactivateHistoryCatcher, false))
                {
                    logger.Trace("3 URLs of History Catcher exprired");
                    return;
                }
            }

            // Only after every gate passes does the user setting decide whether the watcher
            // starts.
            if (appSettings.EnableHistoryCatcher)
            {
                logger.Trace("Launching History Catcher");
                HistoryWatcher = new UrlHistoryWatcher(CacheManager);
            }
        }

        /// <summary>
        /// Image-only splash; Show(false) turns off auto-close, so the window stays until it is
        /// closed explicitly.
        /// </summary>
        public void ShowSplashScreen()
        {
            logger.Trace("ShowSplashScreen");

            string[] args = Environment.GetCommandLineArgs();
            // Exact, case-sensitive matches against the whole argument list; either switch
            // suppresses the splash.
            bool isNoSplash = args.Contains("/nosplash") || args.Contains("/silent");

            if (!isNoSplash)
            {
                splashScreen = new SplashScreen("/img/gui/splash.png");
                splashScreen.Show(false);
            }
        }

        public void ShowCustomSplashScreen()
        {
            logger.Trace("ShowSplashScreen");

            string[] args = Environment.GetCommandLineArgs();
            bool isNoSplash = args.Contains("/nosplash") || args.Contains("/silent");

            try
            {
                if (!isNoSplash)
                {
                    // Must exist before the thread starts, because ShowSplash sets it and this
                    // thread waits on it.
                    ResetSplashCreated = new ManualResetEvent(false);

                    //Localized resource in string, sets language
                    SetUILanguage(ApplicationSettings.Instance.Language);
                    // Looked up after SetUILanguage, so the message comes in the chosen language;
                    // it may be null, which ShowSplash checks for.
                    object splashmsg = WPFLocalization.LocalizationManager.ResourceManager.GetString("SplashMessage");

                    SplashThread = new Thread(() => ShowSplash(splashmsg));

                    // WPF windows need an STA thread; a background thread does not keep the
                    // process alive after the main thread ends.
                    SplashThread.SetApartmentState(ApartmentState.STA);
                    SplashThread.IsBackground = true;
                    SplashThread.Name = "Splash Screen";
                    SplashThread.Start();

                    // Blocks the constructor until the splash thread has created and shown its
                    // window; the event is set only after custSplashScreen is assigned and Show
                    // returns, so later code sees the splash already up, or when the splash thread
                    // fails.
                    ResetSplashCreated.WaitOne();
                }
            }
            catch
            {
                // Fallback when thread setup or language setup throws, for example on an invalid
                // language name: the image splash is shown on this thread instead.
                if (!isNoSplash)
                {
                    splashScreen = new SplashScreen("/img/gui/splash.png");
                    splashScreen.Show(false);
                }
            }
        }

        /// <summary>
        /// Deletes every file directly inside AppData, leaving subfolders in place, then every file
        /// in AppData\Thumbnails. A file that cannot be deleted is skipped silently and the loop
        /// moves on.
        /// </summary>
        private void CleanThumbnails()
        {
            foreach (string filepath in Directory.GetFiles(ApplicationSettings.AppData))
            {
                try
                {
                    File.Delete(filepath);
                }
                catch
                {
                }
            }

            string thumbs = Path.Combine(ApplicationSettings.AppData, "Thumbnails");
            if (Directory.Exists(thumbs))
            {
                foreach (string filepath in Directory.GetFiles(thumbs))
                {
                    try
                    {
                        File.Delete(filepath);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #region Logging

        /// <summary>
        /// Dispatcher-level handler attached in OnStartup; it reports, logs, and then either kills
        /// the process or marks the exception handled.
        /// </summary>
        private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                // Deduplicates by message text: the first exception with a given message goes to
                // InsightsTrackManager, and any later one with the same message, of any type, does
                // not.
                if (!reportedExceptions.Contains(e.Exception.Message))
                {
                    reportedExceptions.Add(e.Exception.Message);
                    InsightsTrackManager.Instance.LogException(e.Exception);
                }


                // Only TelmeLinException, or an exception wrapping a TelmeLinException or
                // VideoServerException, reaches the user-visible LogManager; anything else goes
                // only to the logger.
                if (e.Exception is VD.Core.TelmeLinException)
                {
                    LogManager.Instance.Add(new LogItem()
                    {
                        Exception = e.Exception,
                        Type = LogItemType.Error,
                        Description = e.Exception.Message
                    });
                }
                else if (e.Exception.InnerException != null)
                {
                    // Wrapped exceptions reach LogManager only when the inner exception is one of
                    // these two types; the entry keeps the outer exception but uses the inner
                    // message.
                    if (e.Exception.InnerException is VD.Core.TelmeLinException || e.Exception.InnerException is VD.Core.Video.Impl.VideoServerException)
                    {
                        LogManager.Instance.Add(new LogItem()
                        {
                            Exception = e.Exception,
                            Type = LogItemType.Error,
                            Description = e.Exception.InnerException.Message
                        });
                    }
                }              
                logger.FatalException("Unhandled exception occured", e.Exception);
                logger.DebugException("Unhandled exception occured", e.Exception);
                // Before the main form is marked active, Kill ends the process at once, so
                // App_Exit cleanup never runs and e.Handled is never set.
                if (!IsMainFormActive)
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                try
                {
                    logger.DebugException("Exception occured duging logging of global unhandled exception", ex);
                }
                catch
                {

                }
            }
            // Marking the exception handled keeps the dispatcher running, both after normal
            // logging and after a failure inside this handler.
            e.Handled = true;
        }

        /// <summary>
        /// AppDomain-level handler for unhandled exceptions on any thread; unlike the dispatcher
        /// handler, it logs every exception to LogManager, with type Exception.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                logger.FatalException("Unhandled exception occured", e.ExceptionObject as Exception);
                logger.DebugException("Unhandled exception occured", e.ExceptionObject as Exception);
                LogManager.Instance.Add(new LogItem()
                {
                    Exception = e.ExceptionObject as Exception,
                    Type = LogItemType.Exception,
                    Description = (e.ExceptionObject as Exception).Message
                });
                // Same early-kill rule as the dispatcher handler, applied while the main form is
                // not yet active.
                if (!IsMainFormActive)
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                try
                {
                    logger.DebugException("Exception occured duging logging of global unhandled exception", ex);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Messages already sent to InsightsTrackManager; the list only grows for the life of the
        /// process and is used only by the dispatcher handler.
        /// </summary>
        private List<string> reportedExceptions = new List<string>();

        #endregion

        private void EnableHandleGlobalExceptions()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        private void InitConnectionSettings()
        {
            try
            {
                // Failures are logged at debug level only and do not stop construction.
                HttpFtpProtocolExtension.InitProtocolHandlers();
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        private void PrepareApplicationLogger()
        {
            try
            {
                // Sets the version before the trace decision so that later activity records carry
                // it.
                VD.Core.ActivityMonitor.Instance.Version = UI.WindowAbout.ShortVersion;

                // Enable trace on demand
                EnableTraceMode();
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        protected void App_Exit(object sender, ExitEventArgs e)
        {
            logger.Trace("App_Exit");

            // Closes the tracking session first; any failure here is ignored.
            try
            {
                // Application exit handled successfully
                GAMeasurement.ApplicationTrackManager.Instance.EndSession();
            }
            catch
            {

            }

            // Dispose system notification icon
            try
            {
                // Hides and disposes the icon early so that it leaves the tray even if later steps
                // fail.
                DisposeNotifyIcon();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            // Delete thumbnails
            CleanThumbnails();

            // Clear cache directory
            try
            {
                // Each step below has its own try block, so an error in one is logged and the next
                // still runs.
                VD.Core.VideoCaching.VideoCache.DeleteTempFiles();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            // save configuration
            try
            {
                // Settings are saved after the cache and thumbnail cleanup.
                VD.Core.Settings.ApplicationSettings.Instance.Save();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            // Delete Adobe Media php garbage
            try
            {
                // Any error from a single fragment delete ends that loop and is logged here.
                DeleteAdobePhpFragmets();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            // Save Completed Operations
            try
            {
                VD.Core.Tasks.CompletedOperationsManager.Instance.Save();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            // Dispose garbage manager
            try
            {
                // The garbage manager is disposed last among the cleanup steps, just before the
                // exit command runs.
                this.garbageManager.Dispose();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }
            // Run Post Action on exit
            try
            {
                logger.Trace(RunOnExit);
                if (!string.IsNullOrEmpty(RunOnExit))
                {
                    // The program is what TextUtil.JustBefore returns for " /"; an empty result
                    // means the whole string is the program, run with no arguments.
                    var file = TextUtil.JustBefore(RunOnExit, " /");
                    string cmd = null;
                    if (string.IsNullOrEmpty(file))
                        file = RunOnExit;
                    else
                    {
                        // The separator is not part of cmd, which is why "/" is prepended again
                        // when the process starts.
                        cmd = TextUtil.JustAfter(RunOnExit, " /");
                    }
                    // Passes a null argument string when there is nothing after the separator.
                    System.Diagnostics.Process.Start(file, string.IsNullOrEmpty(cmd) ? null : "/" + cmd);
                   
                }

            }
            catch (Exception ex) { logger.DebugException("Unable to excecute on exit command", ex); }

        }

        /// <summary>
        /// The dispatcher handler is attached here, where Current is available, so exceptions from
        /// startup handlers are caught.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            Current.DispatcherUnhandledException += this.AppDispatcherUnhandledException;
            try
            {
                // Application started successfully
                GAMeasurement.ApplicationTrackManager.Instance.StartSession();
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Application", "Started", "Success");
            }
            catch (Exception ex)
            {
                // A tracking failure is recorded in LogManager instead of stopping startup.
                LogManager.Instance.Add(new LogItem()
                {
                    Exception = ex,
                    Type = LogItemType.Error,
                    Description = ex.Message
                });
            }

            // Called last, so Startup event subscribers run after tracking has begun.
            base.OnStartup(e);
        }

        /// <summary>
        /// Runs on the splash thread: creates, publishes and shows the splash, signals the waiting
        /// constructor, then pumps messages for it.
        /// </summary>
        private void ShowSplash(object splashmsg)
        {
            try
            {
                logger.Trace("ShowSplash");
                CustomSpashScreen spashScreen = new CustomSpashScreen();
                // Published before Show, so custSplashScreen is already set when the constructor
                // resumes.
                custSplashScreen = spashScreen;
                try
                {
                    if (splashmsg != null)
                        custSplashScreen.AddMessage(splashmsg.ToString());
                }
                catch { }
                logger.Trace("ShowSplash Show");
                spashScreen.Show();
                // Signalled after Show returns; the catch below also signals, so the constructor
                // is not left waiting when the splash fails.
                ResetSplashCreated.Set();
                logger.Trace("ShowSplash Run");
                // Blocks this thread, running its dispatcher so the splash window keeps
                // responding.
                System.Windows.Threading.Dispatcher.Run();
            }
            catch (Exception ex)
            {
                ResetSplashCreated.Set();
                LogManager.Instance.Add(new LogItem()
                {
                    Exception = ex,
                    Type = LogItemType.Error,
                    Description = ex.Message
                });
            }
        }
        /// <summary>
        /// A null or empty language falls back to InstalledUICulture; an unknown culture name makes
        /// the CultureInfo constructor throw, and the caller falls back to the image splash.
        /// </summary>
        private void SetUILanguage(string language)
        {
            logger.Trace(
                "SetUILanguage");
            // Set default language to the language specified
            if (!string.IsNullOrEmpty(language))
                LocalizationManager.UICulture = new System.Globalization.CultureInfo(language);
            else
                // default language is current culture
                LocalizationManager.UICulture = System.Globalization.CultureInfo.InstalledUICulture;

        }

        #region Notification Tray Icon

        protected void AppendContextMenu()
        {
            logger.Trace("AppendContextMenu");

            // Skips the menu when there is no tray icon.
            if (_notifyIcon == null) return;

            _notifyIcon.ContextMenu = InitNotificationIconItems();
        }

        /// <summary>
        /// Handles Exit menu item click event.
        /// </summary>
        protected void NotificationIconExitItem_Click(object sender, EventArgs e)
        {
            // Each menu handler below only logs and raises its matching public event with the
            // clicked MenuItem as sender.
            logger.Trace("NotificationIconExitItem_Click");

            if (NotificationIconExitClick != null)
                NotificationIconExitClick(sender, e);
        }

        /// <summary>
        /// Handles Maximize Window menu item click event.
        /// </summary>
        protected void NotificationIconMaximizeItem_Click(object sender, EventArgs e)
        {
            logger.Trace("NotificationIconMaximizeItem_Click");

            if (NotificationIconMaximizeClick != null)
                NotificationIconMaximizeClick(sender, e);
        }

        /// <summary>
        /// Handles Schedule menu item click event.
        /// </summary>
        protected void NotificationIconSchedulerItem_Click(object sender, EventArgs e)
        {
            logger.Trace("NotificationIconSchedulerItem_Click");

            if (NotificationIconSchedulerClick != null)
                NotificationIconSchedulerClick(sender, e);
        }

        /// <summary>
        /// Handles Show/Hide Window menu item click event.
        /// </summary>
        protected void NotificationIconShowHideItem_Click(object sender, EventArgs e)
        {
            logger.Trace("NotificationIconShowHideItem_Click");

            if (NotificationIconHideClick != null)
                NotificationIconHideClick(sender, e);
        }

        /// <summary>
        /// Handles Updates menu item click event.
        /// </summary>
        protected void NotificationIconUpdatesItem_Click(object sender, EventArgs e)
        {
            logger.Trace("NotificationIconUpdatesItem_Click");

            if (NotificationIconUpdatesClick != null)
                NotificationIconUpdatesClick(sender, e);
        }

        /// <summary>
        /// Handles Visit Website menu item click event.
        /// </summary>
        protected void NotificationIconVisitSiteItem_Click(object sender, EventArgs e)
        {
            logger.Trace("NotificationIconVisitSiteItem_Click");

            if (NotificationIconVisitSiteClick != null)
                NotificationIconVisitSiteClick(sender, e);
        }

        /// <summary>
        /// Handles Baloon tip click event.
        /// </summary>
        protected void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_BalloonTipClicked");

            if (NotificationBaloonClick != null)
                NotificationBaloonClick(sender, e);
        }

        /// <summary>
        /// Items are appended in call order; the click is routed through a new delegate that calls
        /// the given handler.
        /// </summary>
        private void AppendMenuItem(ContextMenu contextMenu, string caption, EventHandler handler)
        {
            logger.Trace(string.Format("AppendMenuItem '{0}'", caption));

            var item = new MenuItem { Text = caption };
            item.Click += new EventHandler(handler.Invoke);
            contextMenu.MenuItems.Add(item);
        }

        /// <summary>
        /// Loads /favicon.ico from application resources at 16x16 and shows the icon before
        /// attaching click handlers and the menu.
        /// </summary>
        private void AppendTrayIcon()
        {
            logger.Trace("Append icon to notification area");

            var iconUri = new Uri("/favicon.ico", UriKind.RelativeOrAbsolute);

            // The container becomes the icon's owner, so disposing it at exit also releases the
            // icon.
            _components = new Container();
            _notifyIcon = new NotifyIcon(_components)
            {
                BalloonTipTitle = LocExtension.GetString("ApplicationName"),
                Text = LocExtension.GetString("ApplicationName"),
                Icon = new Icon(GetResourceStream(iconUri).Stream, new System.Drawing.Size(16, 16)),
            };
            _notifyIcon.Click += new EventHandler(notifyIcon_Click);
            _notifyIcon.Visible = true;

            _notifyIcon.BalloonTipClicked += new EventHandler(notifyIcon_BalloonTipClicked);
            AppendContextMenu();
        }

        /// <summary>
        /// Hides the icon before disposing it so it leaves the tray at once; nulling the field
        /// makes ShowFirstTimeNotification and AppendContextMenu return early afterwards.
        /// </summary>
        private void DisposeNotifyIcon()
        {
            logger.Trace("DisposeNotifyIcon");
            try
            {
                if (_notifyIcon != null)
                {
                    _notifyIcon.Visible = false;
                    _notifyIcon.Dispose();
                    _notifyIcon = null;
                }
                if (_components != null)
                    _components.Dispose();
            }
            catch (Exception ex)
            {
                logger.DebugException("DisposeNotifyIcon Exception", ex);
            }
        }

        /// <summary>
        /// Builds the menu in a fixed order: Schedule (only when ScheduleView is available), a
        /// separator, Updates, Visit Website, a separator, Show/Hide, Maximize, Exit; without
        /// Schedule the menu opens with a separator.
        /// </summary>
        private ContextMenu InitNotificationIconItems()
        {
            logger.Trace("InitNotificationIconItems");

            var contextMenu = new ContextMenu();
            // load 'Download Schedule' menu item
            if (VD.Core.FunctionalityManagementCore.Instance.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.ScheduleView, false))
                    AppendMenuItem(contextMenu, LocExtension.GetString("ScheduleEnable"), NotificationIconSchedulerItem_Click);
            // A "-" caption adds a separator line.
            contextMenu.MenuItems.Add("-");

            // load 'Updates' menu item
            AppendMenuItem(contextMenu, LocExtension.GetString("CheckForUpdates"), NotificationIconUpdatesItem_Click);
            // load 'Visit Website' menu item
            AppendMenuItem(contextMenu, LocExtension.GetString("VisitOurWebsite"), NotificationIconVisitSiteItem_Click);
            contextMenu.MenuItems.Add("-");

            // load 'Show/Hide Window' menu item
            AppendMenuItem(contextMenu, LocExtension.GetString("ShowHideWindow"), NotificationIconShowHideItem_Click);
            // load 'Maximize Window' menu item
            AppendMenuItem(contextMenu, LocExtension.GetString("MaximizeWindow"), NotificationIconMaximizeItem_Click);

            // load 'Exit' menu item
            AppendMenuItem(contextMenu, LocExtension.GetString("Exit"), NotificationIconExitItem_Click);

            return contextMenu;
        }

        /// <summary>
        /// Handles left mouse click on the notify icon.
        /// </summary>
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_Click");

            if (NotificationIconClick != null)
                NotificationIconClick(sender, e);
        }

        #endregion

        #region Adobe Media garbage

        /// <summary>
        /// Looks in the PHP folder next to the entry assembly and deletes every file whose name
        /// contains "-Frag", case-sensitively; a missing folder is simply skipped.
        /// </summary>
        private void DeleteAdobePhpFragmets()
        {
            var phpdir = Path.GetDirectoryName(
                            System.Reflection.Assembly.GetEntryAssembly().Location)
                            + "\\PHP\\";
            if (Directory.Exists(phpdir))
            {
                DirectoryInfo dir = new DirectoryInfo(phpdir);
                var found = dir.GetFiles().Where(t => t.Name.Contains("-Frag")).ToList();
                // ToList takes a snapshot first, so deleting files inside the loop does not affect
                // what is being iterated.
                for (int i = found.Count - 1; i >= 0; i--)
                {
                    found[i].Delete();
                }
            }
        }

        #endregion

        /// <summary>
        /// Decides whether to enable trace mode.
        /// </summary>
        private void EnableTraceMode()
        {
            // Trace mode is on when either /trace is passed or Tracing is available; any error
            // here is swallowed, so tracing simply stays off.
            try
            {
                // turn on the trace mode
                if (Environment.GetCommandLineArgs().Contains(PARAM_TRACEMODE) || VD.Core.FunctionalityManagementCore.Instance.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.Tracing, false))
                    // enable trace info
                    logger.EnableTraceMode();
            }
            catch
            { }
        }
    }
}
