/*
 * Application class: the constructor shows an optional splash screen on its own UI thread, hooks
 * global exception logging, loads settings and the cache, and puts an icon with a context menu in
 * the Windows tray. Unhandled exceptions are logged and, until IsMainFormActive is set, end the
 * process outright. Other code calls ProcessHistoryCatcherSettings and then IntiWinCapSettings to
 * start a listener over the cache and record its state in the settings. Clicks on the tray menu
 * items and balloon tips are passed on as public events. On Exit the shutdown steps run in
 * sequence, each guarded so one failure does not skip the rest, and an optional RunOnExit command
 * is started last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.FileGarbage;
using VD.Core.Integration;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.Video.Impl;
using VD.Core.VideoCaching;
using TelmeLin.Proxy.Extension;
using TelmeLin.UI;
using LorleVia;
using ContextMenu = System.Windows.Forms.ContextMenu;
using ToolTipIcon = System.Windows.Forms.ToolTipIcon;

namespace TelmeLin
{
    public partial class App : Application
    {
        /// <summary>
        /// Balloon display time passed to NotifyIcon.ShowBalloonTip, in milliseconds (5 seconds).
        /// </summary>
        private const int BALOON_TIP_TIMEOUT = 5000;
        /// <summary>
        /// Command-line switch that turns on trace logging; it is compared against whole arguments,
        /// so "/TRACE" or "/trace=1" do not count.
        /// </summary>
        private const string PARAM_TRACEMODE = "/trace";
        /// <summary>
        /// Static, so all instances and the splash thread log through the same logger.
        /// </summary>
        private static VD.Core.Instrumentation.Logger logger = VD.Core.Instrumentation.Logger.Instance;
        /// <summary>
        /// Created in the constructor from ApplicationSettings.CacheLocation and handed to the
        /// listener when ProcessHistoryCatcherSettings creates one.
        /// </summary>
        public ICache CacheManager;

        /// <summary>
        /// Owns the tray icon, so disposing it in DisposeNotifyIcon disposes the icon as well.
        /// </summary>
        private System.ComponentModel.IContainer _components;
        private System.Windows.Forms.NotifyIcon _notifyIcon;
        private ApplicationSettings appSettings;
        private GarbageFileManager garbageManager;
        /// <summary>
        /// Set only by ProcessHistoryCatcherSettings: true once BeginListening returned without
        /// throwing. IntiWinCapSettings reads it.
        /// </summary>
        private bool IsWinpCapStarted;
        private SplashScreen splashScreen;
        /// <summary>
        /// Static and public because ShowSplash assigns it on the splash thread while other threads
        /// read it, such as HideCustomSplashScreen; null when no custom splash was shown.
        /// </summary>
        public static ISplashScreen custSplashScreen;

        /// <summary>
        /// Signalled by the splash thread once its window is shown or its startup failed; created
        /// only when a splash is requested, so it stays null with /nosplash or /silent.
        /// </summary>
        private ManualResetEvent ResetSplashCreated;
        private Thread SplashThread;

        public App()
        {
            // Until other code sets this to true, both unhandled-exception handlers kill the
            // process after logging.
            IsMainFormActive = false;
            // Registered before the splash is shown, so exceptions later in startup reach
            // CurrentDomain_UnhandledException.
            EnableHandleGlobalExceptions();
            ShowCustomSplashScreen();


            // App_Exit runs the shutdown steps when the application's Exit event fires.
            Exit += App_Exit;

            appSettings = ApplicationSettings.Instance;
            garbageManager = GarbageFileManager.Instance;
            // Hands LicenseNotice.Show over as a callback; the method is not called here.
            FunctionalityManagementCore.Instance.LicenseRequiredNotice = LicenseNotice.Show;

            // Built before the tray icon and before any listener exists, since the listener takes
            // this cache.
            CacheManager = new TelmeLinCache(ApplicationSettings.CacheLocation);
            // Starts empty rather than null, so readers can enumerate it without a null check.
            StartupConversionPath = new List<string>();

            // Runs after the splash is shown, so trace logging asked for with /trace is not yet on
            // while the splash is created.
            PrepareApplicationLogger();
            InitConnectionSettings();
            // Once this returns, the tray icon is visible and its context menu is built.
            AppendTrayIcon();
        }

        /// <summary>
        /// Gets or sets the local TCP listener.
        /// </summary>
        /// <value>
        /// The listener local tcp.
        /// </value>
        private TcpListener LocalTcpListener { get; set; }

        private Thread ProxyThread { get; set; }

        public string RunOnExit { get; set; }

        /// <summary>
        /// Gets the startup conversion path.
        /// </summary>
        /// <value>
        /// The startup conversion path.
        /// </value>
        public IList<string> StartupConversionPath { get; protected set; }

        public string StartupConversionProfileId { get; set; }

        public string StartupDownloadUrl { get; set; }

        public bool IsMainFormActive { get; set; }

        /// <summary>
        /// Asks the custom splash window to finish via LoadComplete. Does nothing when there is no
        /// custom splash, for example with /nosplash or when the fallback image splash was used.
        /// Exceptions are logged at debug level and not rethrown.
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

        /// <summary>
        /// Records a started listener in the settings. Does nothing unless
        /// ProcessHistoryCatcherSettings ran first and BeginListening succeeded, which also means
        /// LocalTcpListener is non-null here.
        /// </summary>
        public void IntiWinCapSettings()
        {
            if (IsWinpCapStarted)
            {
                appSettings.DeviceListened = LocalTcpListener.DeviceListened;
                appSettings.WinPCapStartSuccess = true;
                LogManager.Instance.Add(new LogItem
                                            {
                                                Type = LogItemType.Info,
                                                Description = "WinPcap initialized",
                                                Occured = DateTime.Now
                                            });
            }
        }

        /// <summary>
        /// Processes the history catcher settings.
        /// </summary>
        public void ProcessHistoryCatcherSettings()
        {
            logger.Trace("ProcessHistoryCatcherSettings");

            // When enabled, an existing listener is reused and started again. When disabled, it is
            // stopped but kept, so a later enable starts the same instance.
            if (appSettings.EnableHistoryCatcher)
            {
                try
                {
                    if (LocalTcpListener == null)
                    {
                        LocalTcpListener = new TcpListener(CacheManager);
                    }

                    LocalTcpListener.BeginListening();
                    // Set only after BeginListening returns, so a throw leaves it false through
                    // the catch.
                    IsWinpCapStarted = true;
                }
                catch (Exception ex)
                {
                    logger.DebugException("StopTcpListener", ex);
                    IsWinpCapStarted = false;
                }
            }
            else
            {
                // Stopping here leaves IsWinpCapStarted unchanged.
                StopTcpListener();
            }
        }

        /// <summary>
        /// Shows the static WPF splash image unless /nosplash or /silent was passed. Show(false)
        /// turns off auto-close, so the window stays until something closes it.
        /// </summary>
        public void ShowSplashScreen()
        {
            logger.Trace("ShowSplashScreen");
            var args = Environment.GetCommandLineArgs();
            bool nosplash = args.Contains("/nosplash") || args.Contains("/silent");
            if (!nosplash)
            {
                splashScreen = new SplashScreen("/img/gui/splash.png");
                splashScreen.Show(false);
            }
        }

        /// <summary>
        /// Splash path the constructor uses: a custom window on a separate STA thread with its own
        /// dispatcher, so it keeps painting while the main thread continues startup. On any
        /// exception here, the image splash that ShowSplashScreen also uses is shown instead.
        /// </summary>
        public void ShowCustomSplashScreen()
        {
            logger.Trace("ShowSplashScreen");
            var args = Environment.GetCommandLineArgs();
            bool nosplash = args.Contains("/nosplash") || args.Contains("/silent");

            try
            {
                if (!nosplash)
                {
                    ResetSplashCreated = new ManualResetEvent(false);
                    // The culture is set first so the splash message below is read in the
                    // configured language. A culture name that CultureInfo cannot resolve throws
                    // and sends control to the fallback catch.
                    SetUILanguage(ApplicationSettings.Instance.Language);

                    // Looked up once on this thread and captured by the lambda, so the splash
                    // thread does not read resources itself.
                    object splashmsg = WPFLocalization.LocalizationManager.ResourceManager.GetString("SplashMessage");

                    SplashThread = new Thread(() => ShowSplash(splashmsg));
                    // WPF windows need a single-threaded apartment thread.
                    SplashThread.SetApartmentState(ApartmentState.STA);
                    // Background, so this thread and its dispatcher loop do not keep the process
                    // alive after the main UI exits.
                    SplashThread.IsBackground = true;
                    SplashThread.Name = "Splash Screen";
                    SplashThread.Start();
                    // Blocks the constructor until the splash thread has created and shown its
                    // window, so custSplashScreen is set before startup continues. If the splash
                    // thread throws, its handler signals the event so this wait still returns.
                    ResetSplashCreated.WaitOne();
                }
            }
            catch
            {
                if (!nosplash)
                {
                    splashScreen = new SplashScreen("/img/gui/splash.png");
                    splashScreen.Show(false);
                }
            }
        }

        /// <summary>
        /// Handles exceptions on the main dispatcher thread; OnStartup registers it. Only
        /// exceptions that are, or directly wrap, TelmeLinException (or wrap VideoServerException)
        /// are added to LogManager, while every exception goes to the logger. e.Handled is set at
        /// the end, so when the process is not killed the dispatcher keeps running.
        /// </summary>
        private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                if (e.Exception is TelmeLinException)
                {
                    LogManager.Instance.Add(new LogItem
                    {
                        Exception = e.Exception,
                        Type = LogItemType.Error,
                        Description = e.Exception.Message
                    });
                }
                else if (e.Exception.InnerException != null)
                {
                    // Only the first inner exception is checked, so a TelmeLinException nested two
                    // levels deep is not added to LogManager.
                    if (e.Exception.InnerException is TelmeLinException || e.Exception.InnerException is VideoServerException)
                    {
                        LogManager.Instance.Add(new LogItem
                        {
                            Exception = e.Exception,
                            Type = LogItemType.Error,
                            Description = e.Exception.InnerException.Message
                        });
                    }
                }

                logger.FatalException("Unhandled exception occured", e.Exception);
                logger.DebugException("Unhandled exception occured", e.Exception);

                // Kill ends the process at once, so no Exit event fires and App_Exit's steps, such
                // as saving settings, do not run.
                if (!IsMainFormActive)
                {
                    //first exception - kill applicaion to prevent further exceptions
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex2)
            {
                // Failures while logging are swallowed so the handler itself does not throw.
                try
                {
                    logger.DebugException("Exception occured duging logging of global unhandled exception", ex2);
                }
                catch
                {
                }
            }

            // Without this, WPF would treat the exception as unhandled and shut the application
            // down.
            e.Handled = true;
        }

        /// <summary>
        /// Handles exceptions that reach the AppDomain unhandled. Unlike the dispatcher handler,
        /// every exception here is added to LogManager, with type Info rather than Error.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                logger.FatalException("Unhandled exception occured", e.ExceptionObject as Exception);
                logger.DebugException("Unhandled exception occured", e.ExceptionObject as Exception);

                LogManager.Instance.Add(new LogItem
                                            {
                                                Exception = e.ExceptionObject as Exception,
                                                Type = LogItemType.Info,
                                                Description = ((Exception)e.ExceptionObject).Message
                                            });

                if (!IsMainFormActive)
                {
                    //first exception - kill applicaion to prevent further exceptions
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception ex2)
            {
                try
                {
                    logger.DebugException("Exception occured duging logging of global unhandled exception", ex2);
                }
                catch
                {
                }
            }
        }

        private void EnableHandleGlobalExceptions()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        /// <summary>
        /// Calls HttpFtpProtocolExtension.InitProtocolHandlers once during construction; a failure
        /// is logged at debug level and startup continues.
        /// </summary>
        private void InitConnectionSettings()
        {
            try
            {
                HttpFtpProtocolExtension.InitProtocolHandlers();
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        /// <summary>
        /// Sets the version that ActivityMonitor reports, then decides on trace logging; failures
        /// are logged and do not stop construction.
        /// </summary>
        private void PrepareApplicationLogger()
        {
            try
            {
                ActivityMonitor.Instance.Version = WindowAbout.ShortVersion;
                EnableTraceMode();
            }
            catch (Exception ex)
            {
                logger.DebugException("Handle global exceptions error", ex);
            }
        }

        /// <summary>
        /// Stops the listener if one was ever created. Errors are logged rather than thrown, and
        /// the instance is kept.
        /// </summary>
        private void StopTcpListener()
        {
            logger.Trace("StopTcpListener");
            if (LocalTcpListener != null)
            {
                try
                {
                    LocalTcpListener.StopListening();
                }
                catch (Exception ex)
                {
                    logger.DebugException("StopTcpListener", ex);
                }
            }
        }

        /// <summary>
        /// Shutdown sequence. Each step has its own try, so one failure does not skip the later
        /// ones. The RunOnExit process starts only after settings and completed operations have
        /// been saved.
        /// </summary>
        protected void App_Exit(object sender, ExitEventArgs e)
        {
            logger.Trace("App_Exit");

            try
            {
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Application", "Finished", "Success");
                GAMeasurement.ApplicationTrackManager.Instance.EndSession();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }
            try
            {
                DisposeNotifyIcon();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }
            try
            {
                StopTcpListener();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                VideoCache.DeleteTempFiles();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                ApplicationSettings.Instance.Save();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                DeleteAdobePhpFragmets();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                CompletedOperationsManager cm = CompletedOperationsManager.Instance;
                cm.Save();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                garbageManager.Dispose();
            }
            catch (Exception ex)
            {
                logger.FatalException("App_Exit", ex);
            }

            try
            {
                logger.Trace(RunOnExit);
                if (!String.IsNullOrEmpty(RunOnExit))
                {
                    // Splits at " /": the text before it is the program, and the text after
                    // becomes its arguments with the leading "/" put back. For example, if
                    // JustBefore gives "upd.exe" and JustAfter gives "silent" for "upd.exe
                    // /silent", upd.exe is started with "/silent". If JustBefore yields null or
                    // empty, the whole string is run with no arguments.
                    string fileName = TextUtil.JustBefore(RunOnExit, " /");
                    string arguments = null;
                    if (String.IsNullOrEmpty(fileName))
                    {
                        fileName = RunOnExit;
                    }
                    else
                    {
                        arguments = TextUtil.JustAfter(RunOnExit, " /");
                    }

                    System.Diagnostics.Process.Start(fileName, !String.IsNullOrEmpty(arguments) ? "/" + arguments : null);
                }
            }
            catch (Exception ex)
            {
                logger.DebugException("Unable to excecute on exit command", ex);
            }
        }

        /// <summary>
        /// Registers the dispatcher exception handler before base.OnStartup, so it also covers the
        /// Startup event's handlers. Analytics failures are recorded in LogManager and do not stop
        /// startup.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            Current.DispatcherUnhandledException += AppDispatcherUnhandledException;

            try
            {
                GAMeasurement.ApplicationTrackManager.Instance.StartSession();
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("Application", "Started", "Success");
            }
            catch (Exception ex)
            {
                LogManager.Instance.Add(new LogItem
                {
                    Exception = ex,
                    Type = LogItemType.Error,
                    Description = ex.Message
                });
            }

            base.OnStartup(e);
        }

        /// <summary>
        /// Body of the splash thread. The static field is set before Show so other threads can see
        /// the window. The event is set after Show, so the waiting constructor resumes only once
        /// the window exists. Dispatcher.Run then pumps this thread's messages until its dispatcher
        /// is shut down.
        /// </summary>
        private void ShowSplash(object splashmsg)
        {
            try
            {
                logger.Trace("ShowSplash");
                var splash = new CustomSpashScreen();
                custSplashScreen = splash;

                // A failure while adding the message is ignored, and the splash still shows
                // without it.
                try
                {
                    if (splashmsg != null)
                    {
                        custSplashScreen.AddMessage(splashmsg.ToString());
                    }
                }
                catch
                {
                }
                logger.Trace("ShowSplash Show");
                splash.Show();
                ResetSplashCreated.Set();
                logger.Trace("ShowSplash Run");
                System.Windows.Threading.Dispatcher.Run();
            }
            catch (Exception ex)
            {
                // Also signalled on failure, or the constructor would wait forever in WaitOne.
                ResetSplashCreated.Set();
                LogManager.Instance.Add(new LogItem
                {
                    Exception = ex,
                    Type = LogItemType.Error,
                    Description = ex.Message
                });
            }
        }

        /// <summary>
        /// Null or empty falls back to the operating system's installed UI culture, not the current
        /// thread's culture.
        /// </summary>
        private void SetUILanguage(string language)
        {
            logger.Trace("SetUILanguage");
            if (!String.IsNullOrEmpty(language))
            {
                WPFLocalization.LocalizationManager.UICulture = new CultureInfo(language);
            }
            else
            {
                WPFLocalization.LocalizationManager.UICulture = CultureInfo.InstalledUICulture;
            }
        }

        /// <summary>
        /// Removes files whose names contain "-Frag" from a PHP folder beside the entry assembly;
        /// if the folder is missing there is nothing to do. The file list is copied with ToList
        /// before deleting, and a failed delete throws to App_Exit's catch, leaving the remaining
        /// files in place.
        /// </summary>
        private void DeleteAdobePhpFragmets()
        {
            var dir = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "\\PHP\\";
            if (Directory.Exists(dir))
            {
                DirectoryInfo di = new DirectoryInfo(dir);
                var moveFiles = di.GetFiles().Where(t => t.Name.Contains("-Frag")).ToList();
                for (int i = moveFiles.Count - 1; i >= 0; i--)
                {
                    FileInfo file = moveFiles[i];
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Trace logging is turned on by the /trace switch or when the TraceMode function is
        /// available. Any exception from the check is swallowed, so construction continues.
        /// </summary>
        private void EnableTraceMode()
        {
            try
            {
                if (Environment.GetCommandLineArgs().Contains(PARAM_TRACEMODE)
                    || FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.TraceMode, false))
                {
                    logger.EnableTraceMode();
                }

            }
            catch
            {
            }
        }

        /**NOTIFICATION ICON METHODS START**/

        public object NotificationTag
        {
            // Valid only while the tray icon exists: after DisposeNotifyIcon sets _notifyIcon to
            // null, reading or writing this throws NullReferenceException.
            get { return _notifyIcon.Tag; }
            set { _notifyIcon.Tag = value; }
        }

        /// <summary>
        /// Raised when the user clicks a balloon tip; the sender and args come from the NotifyIcon.
        /// </summary>
        public event EventHandler NotificationBaloonClick;

        public event EventHandler NotificationIconClick;

        public event EventHandler NotificationIconExitClick;

        public event EventHandler NotificationIconHideClick;

        public event EventHandler NotificationIconMaximizeClick;

        public event EventHandler NotificationIconSchedulerClick;

        public event EventHandler NotificationIconUpdatesClick;

        public event EventHandler NotificationIconVisitSiteClick;

        /// <summary>
        /// Cleared by every balloon method here; only other code sets it to true.
        /// </summary>
        public bool UpdateNotificationBaloonDisplayed { get; set; }

        /// <summary>
        /// Clears Tag and the update flag before showing, so state from an earlier balloon does not
        /// carry over; callers that need a tag set NotificationTag after this call. Unlike
        /// ShowFirstTimeNotification, it does not check for null, so it throws once the icon is
        /// disposed.
        /// </summary>
        public void DisplayBalloonTip(string title, string message, ToolTipIcon icon)
        {
            logger.Trace("DisplayBalloonTip");
            UpdateNotificationBaloonDisplayed = false;
            _notifyIcon.Tag = null;
            _notifyIcon.ShowBalloonTip(BALOON_TIP_TIMEOUT, title, message, icon);
        }

        /// <summary>
        /// Same as the overload above, with the localized application name as the title and the
        /// Info icon.
        /// </summary>
        public void DisplayBalloonTip(string message)
        {
            logger.Trace("DisplayBalloonTip");
            UpdateNotificationBaloonDisplayed = false;
            _notifyIcon.Tag = null;
            _notifyIcon.ShowBalloonTip(BALOON_TIP_TIMEOUT, WPFLocalization.LocExtension.GetString("ApplicationName"), message, ToolTipIcon.Info);
        }

        /// <summary>
        /// Uses the BalloonTipTitle set in AppendTrayIcon with a 2-second timeout and leaves Tag
        /// untouched; after disposal it does nothing.
        /// </summary>
        public void ShowFirstTimeNotification()
        {
            logger.Trace("ShowFirstTimeNotification");

            if (_notifyIcon != null)
            {
                UpdateNotificationBaloonDisplayed = false;
                _notifyIcon.BalloonTipText = WPFLocalization.LocExtension.GetString("ClickToOpenMainForm");
                _notifyIcon.ShowBalloonTip(2000);
            }
        }

        /// <summary>
        /// Replaces the whole menu on each call, so feature availability is checked again; does
        /// nothing without a tray icon.
        /// </summary>
        protected void AppendContextMenu()
        {
            logger.Trace("AppendContextMenu");
            if (_notifyIcon == null)
            {
                return;
            }
            _notifyIcon.ContextMenu = InitNotificationIconItems();
        }

        /// <summary>
        /// Each *_Click method below passes the menu item's sender and args on to its public event;
        /// with no subscribers the click does nothing.
        /// </summary>
        protected void NotificationIconExitItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconExitItem_Click");
            if (NotificationIconExitClick != null)
            {
                NotificationIconExitClick(sender, e);
            }
        }

        protected void NotificationIconMaximizeItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconMaximizeItem_Click");
            if (NotificationIconMaximizeClick != null)
            {
                NotificationIconMaximizeClick(sender, e);
            }
        }

        protected void NotificationIconSchedulerItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconSchedulerItem_Click");
            if (NotificationIconSchedulerClick != null)
            {
                NotificationIconSchedulerClick(sender, e);
            }
        }

        /// <summary>
        /// This item raises NotificationIconHideClick even though its caption is show/hide.
        /// </summary>
        protected void NotificationIconShowHideItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconShowHideItem_Click");
            if (NotificationIconHideClick != null)
            {
                NotificationIconHideClick(sender, e);
            }
        }

        protected void NotificationIconUpdatesItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconUpdatesItem_Click");
            if (NotificationIconUpdatesClick != null)
            {
                NotificationIconUpdatesClick(sender, e);
            }
        }

        protected void NotificationIconVisitSiteItem_Click(Object sender, EventArgs e)
        {
            logger.Trace("NotificationIconVisitSiteItem_Click");
            if (NotificationIconVisitSiteClick != null)
            {
                NotificationIconVisitSiteClick(sender, e);
            }
        }

        protected void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_BalloonTipClicked");
            if (NotificationBaloonClick != null)
            {
                NotificationBaloonClick(sender, e);
            }
        }

        /// <summary>
        /// Subscribes handler.Invoke as the click delegate, so a null handler throws here.
        /// </summary>
        private void AppendMenuItem(ContextMenu contextMenu, string caption, EventHandler handler)
        {
            logger.Trace(String.Format("AppendMenuItem '{0}'", caption));
            var menuItem = new System.Windows.Forms.MenuItem
                               {
                                   Text = caption
                               };
            menuItem.Click += handler.Invoke;
            contextMenu.MenuItems.Add(menuItem);
        }

        /// <summary>
        /// The icon is loaded from the application resource "/favicon.ico" at 16x16 and created
        /// inside _components, so disposing the container disposes it. Visible is set during
        /// construction, so the icon appears before any main window.
        /// </summary>
        private void AppendTrayIcon()
        {
            logger.Trace("Append icon to tray");
            Uri iconUri = new Uri("/favicon.ico", UriKind.RelativeOrAbsolute);
            _components = new System.ComponentModel.Container();
            _notifyIcon = new System.Windows.Forms.NotifyIcon(_components);
            _notifyIcon.BalloonTipTitle = WPFLocalization.LocExtension.GetString("ApplicationName");
            _notifyIcon.Text = WPFLocalization.LocExtension.GetString("ApplicationName");
            _notifyIcon.Icon = new System.Drawing.Icon(Application.GetResourceStream(iconUri).Stream, new System.Drawing.Size(16, 16));
            _notifyIcon.Click += new EventHandler(notifyIcon_Click);
            _notifyIcon.Visible = true;
            _notifyIcon.BalloonTipClicked += notifyIcon_BalloonTipClicked;
            AppendContextMenu();
        }

        /// <summary>
        /// Hides the icon before disposing it, so the shell removes it from the tray. _notifyIcon
        /// then becomes null, which makes later DisplayBalloonTip calls and NotificationTag throw,
        /// while ShowFirstTimeNotification and AppendContextMenu check for it.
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
                {
                    _components.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger.DebugException("DisposeNotifyIcon Exception", ex);
            }
        }

        /// <summary>
        /// Menu order: optional scheduler item, separator, updates and website, separator,
        /// show/hide, maximize, exit. The scheduler item appears only if Scheduling is available
        /// when the menu is built. A "-" caption makes a separator in Windows Forms.
        /// </summary>
        private ContextMenu InitNotificationIconItems()
        {
            logger.Trace("InitNotificationIconItems");
            var menu = new ContextMenu();
            if (FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Scheduling, false))
            {
                AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("ScheduleEnable"), NotificationIconSchedulerItem_Click);
            }
            menu.MenuItems.Add("-");
            AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("CheckForUpdates"), NotificationIconUpdatesItem_Click);
            AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("VisitOurWebsite"), NotificationIconVisitSiteItem_Click);
            menu.MenuItems.Add("-");
            AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("ShowHideWindow"), NotificationIconShowHideItem_Click);
            AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("MaximizeWindow"), NotificationIconMaximizeItem_Click);
            AppendMenuItem(menu, WPFLocalization.LocExtension.GetString("Exit"), NotificationIconExitItem_Click);
            return menu;
        }

        /// <summary>
        /// Raised for a click on the tray icon itself, not on its menu items.
        /// </summary>
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_Click");
            if (NotificationIconClick != null)
            {
                NotificationIconClick(sender, e);
            }
        }

        /**NOTIFICATION ICON METHODS END***/
    }
}
