/*
 * Starts and shuts down a WPF desktop application. The constructor hooks the app-domain exception
 * handler, shows a splash window on its own thread, loads settings and a cache, enables tracing
 * and protocol handlers, and creates a tray icon whose clicks and menu items are passed on as
 * public events. ProcessHistoryCatcherSettings starts or stops a TcpListener built on the cache
 * according to settings, and IntiWinCapSettings then copies a successful start into settings. On
 * exit, App_Exit runs teardown steps, each in its own try, and may launch the program named in
 * RunOnExit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VD.Core.ISpecificInitialization;
using VD.Core;
using VD.Core.Settings;
using System.Windows.Interop;
using VD.Core.Converting;
using LorleVia;
using TelmeLin.Proxy.Extension;
using System.Threading;
using System.Reflection;
using WPFLocalization;
using VD.Core.VideoCaching;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using VD.Core.ErrorManagement;
using VD.Core.Protocols;
using LorleVia.Model.Model;
using VD.Core.FileGarbage;
using System.Windows.Threading;
using TelmeLin.Views;
using GAMeasurement;
namespace TelmeLin
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// One static NLog logger shared by every method here; TraceMode reconfigures it in place
        /// when tracing is turned on.
        /// </summary>
        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Balloon display time in milliseconds, passed to NotifyIcon.ShowBalloonTip by both
        /// DisplayBalloonTip overloads.
        /// </summary>
        private const int TRAY_BALOM_TIMEOUT = 5000;
        /// <summary>
        /// Exact command-line argument that makes TraceMode add a Trace-level file log rule.
        /// </summary>
        private const string TraceArg = "/trace";
        /// <summary>
        /// Created once in the constructor from ApplicationSettings.CacheLocation and handed to the
        /// TcpListener when history catching starts.
        /// </summary>
        public ICache CacheManager;

        /// <summary>
        /// Owns notifyIcon, so disposing this container in DisposePopupNotifications also releases
        /// the tray icon.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private NotifyIcon notifyIcon;

        private ApplicationSettings settings;

        /// <summary>
        /// Becomes true only after BeginListening returns without throwing, so a true value also
        /// means listener is not null; IntiWinCapSettings relies on this.
        /// </summary>
        private bool HistoryCatcherStartSuccess = false;

        /// <summary>
        /// Static image splash, used by ShowSplashScreen and as the fallback when the custom splash
        /// thread cannot be set up.
        /// </summary>
        private SplashScreen splashScreen;


        /// <summary>
        /// Raised by the tray icon and menu handlers below; this class only forwards them and does
        /// no handling of its own.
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
        /// Set on the splash thread; stays null in debug mode (-d or /d) or when splash creation
        /// fails, which HideCustomSplashScreen checks.
        /// </summary>
        public static ISplashScreen custSplashScreen;
        /// <summary>
        /// Signalled by the splash thread once its window is shown or its setup fails; the
        /// constructor waits on it.
        /// </summary>
        private ManualResetEvent splashShownEvent;
        private Thread splashScreenThread = null;

        /// <summary>
        /// Created lazily on the first enabled ProcessHistoryCatcherSettings call and then reused;
        /// null until then, which StopHistoryCatcher tolerates.
        /// </summary>
        private TcpListener _listener;
        private TcpListener listener { get { return _listener; } set { _listener = value; } }

        private Thread sniffingInitThread;

        private Thread SniffingInitThread { get { return sniffingInitThread; } set { sniffingInitThread = value; } }
        /// <summary>
        /// Shared instance that App_Exit disposes as one of its last teardown steps.
        /// </summary>
        private GarbageFileManager garbageManager = GarbageFileManager.Instance;

        public App()
        {
            // With this false, both unhandled-exception handlers kill the process; other code must
            // set it true once the main window is up.
            IsMainFormActive = false;
            // Hooked first so exceptions thrown on other threads during the rest of construction
            // are logged.
            DomainErrorHandler();
            // The splash comes before the field setup below and reads ApplicationSettings.Instance
            // itself to pick its language.
            ShowCustomSplashScreen();
            this.Exit += new System.Windows.ExitEventHandler(App_Exit);
            settings = ApplicationSettings.Instance;
            CacheManager = new TelmeLinCache(ApplicationSettings.CacheLocation);

            // Starts empty so other code can add to it without a null check.
            StartupConversionPath = new List<string>();

            // SpecificLogic and ProtocolInitializer each catch and log their own errors, so
            // construction goes on if they fail; an exception from NotifyIconInitializer leaves
            // the constructor.
            SpecificLogic();
            ProtocolInitializer();
            NotifyIconInitializer();
        }

        /// <summary>
        /// Asks the splash implementation to finish; does nothing when no custom splash exists, and
        /// any error is only logged.
        /// </summary>
        public void HideCustomSplashScreen()
        {
            log.Trace("HideCustomSplashScreen");
            try
            {
                if (custSplashScreen != null)
                {
                    custSplashScreen.LoadComplete();
                }
            }
            catch (System.Exception exc)
            {
                log.DebugException("HideCustomSplashScreen()", exc);
            }
        }


        /// <summary>
        /// Copies the listener's DeviceListened into settings and records success, but only after a
        /// successful start; after a failed start or none, settings are left as they were.
        /// </summary>
        public void IntiWinCapSettings()
        {
            if (HistoryCatcherStartSuccess)
            {
                settings.DeviceListened = listener.DeviceListened;
                settings.WinPCapStartSuccess = true;
                LogManager.Instance.Add(new LogItem()
                {
                    Type = LogItemType.ApplicationInfo,
                    Description = "HistoryCatcher engine successfully initialized",
                    Occured = DateTime.Now
                });
            }
        }

        /// <summary>
        /// Starts listening when EnableHistoryCatcher is set, reusing the listener created on the
        /// first call, and stops it otherwise; the stop branch leaves HistoryCatcherStartSuccess
        /// unchanged.
        /// </summary>
        public void ProcessHistoryCatcherSettings()
        {
            log.Trace("ProcessHistoryCatcherSettings");
            if (settings.EnableHistoryCatcher)
            {
                try 
                {
                    // Lazy creation means calling this again after a stop restarts the same
                    // listener instead of building a new one.
                    if (listener == null)
                        listener = new TcpListener(CacheManager);
                    listener.BeginListening();
                    HistoryCatcherStartSuccess = true;
                }
                catch (System.Exception ex)
                {
                    // A throw from either the constructor or BeginListening ends up here and
                    // clears the success flag, so IntiWinCapSettings skips updating settings.
                    log.DebugException("App.OnStartup", ex);
                    HistoryCatcherStartSuccess = false;
                }
            }
            else
                StopHistoryCatcher();
        }


        /// <summary>
        /// Shows the static image splash unless a debug switch is present; Show(false) disables
        /// auto-close, so the window stays up until closed explicitly.
        /// </summary>
        public void ShowSplashScreen()
        {
            log.Trace("ShowSplashScreen");
            string[] commands = Environment.GetCommandLineArgs();

            // Array Contains matches whole arguments exactly, so "App.exe /d" skips the splash but
            // "/debug" does not.
            bool bTestFunctions = commands.Contains("-d") || commands.Contains("/d");

            if (!bTestFunctions)
            {
                splashScreen = new SplashScreen("Resources/Images/SplashScreen.png");
                splashScreen.Show(false);
            }

        }
        
        
        /// <summary>
        /// Runs a custom splash window on a dedicated STA thread with its own dispatcher and blocks
        /// until that window is shown or its setup fails.
        /// </summary>
        public void ShowCustomSplashScreen()
        {
            log.Trace("ShowCustomSplashScreen");
            string[] commands = Environment.GetCommandLineArgs();

            bool bTestFunctions = commands.Contains("-d")|| commands.Contains("/d");
            try
            {
                if (!bTestFunctions)
                {
                    splashShownEvent = new ManualResetEvent(false);
                    // Sets the UI culture before the loading text is read, so the message appears
                    // in the configured language; this culture also stays in effect for the rest
                    // of the application.
                    SetLocale(ApplicationSettings.Instance.Language);

                    // Read on the calling thread and captured by the lambda, so the splash thread
                    // does not have to look up resources itself.
                    object tempMSG = LocalizationManager.ResourceManager.GetString("LoadingApplicationText");

                    // thread for the splash screen 
                    splashScreenThread = new Thread(() =>
                    {
                        try
                        {
                            // Everything below runs on the splash thread; exceptions here do not
                            // reach the outer catch of this method.
                            log.Trace("splashScreenThread");
                            CustomSpashScreen splashScreen = new CustomSpashScreen();
                            // Published before Show so HideCustomSplashScreen can reach the window
                            // as soon as the waiting constructor resumes.
                            custSplashScreen = splashScreen;

                            // A failure adding the loading text is ignored so the splash is still
                            // shown without it.
                            try
                            {
                                if (tempMSG != null)
                                    custSplashScreen.AddMessage(tempMSG.ToString()); // show loading msg
                            }
                            catch { }
                            
                            log.Trace("splashScreenThread.Show");
                            splashScreen.Show();


                            // Releases the constructor, which is blocked on WaitOne below.
                            splashShownEvent.Set(); // finish





                            log.Trace("System::Threading::Dispatcher::Run");
                            // Pumps messages for the splash window on this thread and blocks here
                            // until this dispatcher is shut down.
                            System.Windows.Threading.Dispatcher.Run();
                        }
                        catch (System.Exception exc)
                        {
                            // Signals even on failure so the waiting constructor is not blocked
                            // forever; the error goes to LogManager, not NLog.
                            splashShownEvent.Set();
                            LogManager.Instance.Add(new LogItem()
                            {
                                Exception = exc,
                                Type = LogItemType.ApplicationError,
                                Description = exc.Message
                            });
                        }
                    });
                    // WPF windows require an STA thread.
                    splashScreenThread.SetApartmentState(System.Threading.ApartmentState.STA);
                    // A background thread does not keep the process alive after the main UI thread
                    // ends.
                    splashScreenThread.IsBackground = true;
                    splashScreenThread.Name = "SplasScreenThread";
                    splashScreenThread.Start();
                    // Blocks the constructor until the splash thread has shown its window, so
                    // custSplashScreen is set before HideCustomSplashScreen or anything after it
                    // can use it. If the thread throws, its handler signals the event so this
                    // wait still returns.
                    splashShownEvent.WaitOne();
                }
            }
            catch
            {
                // Reached only for errors on the calling thread, such as SetLocale given an
                // unknown culture name like "xx-invalid"; the static image splash is then shown
                // instead.
                if (!bTestFunctions)
                {
                    splashScreen = new SplashScreen("Resources/Images/SplashScreen.png");
                    splashScreen.Show(false);
                }
            }
        }

        #region Private Methods
        /// <summary>
        /// Records TelmeLinException errors, or wrapper exceptions whose inner exception is
        /// TelmeLinException or VideoServerException, in LogManager, logs every exception to NLog,
        /// and kills the process while the main form is inactive.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                if (e.Exception is VD.Core.TelmeLinException)
                {
                    LogManager.Instance.Add(new LogItem()
                    {
                        Exception = e.Exception,
                        Type = LogItemType.ApplicationError,
                        Description = e.Exception.Message
                    });
                }
                else if (e.Exception.InnerException != null)
                {
                    // Only these two inner types are recorded, and the entry uses the inner
                    // message; other wrapped exceptions go only to NLog.
                    if (e.Exception.InnerException is VD.Core.TelmeLinException || e.Exception.InnerException is VD.Core.Video.Impl.VideoServerException)
                    {
                        LogManager.Instance.Add(new LogItem()
                        {
                            Exception = e.Exception,
                            Type = LogItemType.ApplicationError,
                            Description = e.Exception.InnerException.Message
                        });
                    }
                }
                log.FatalException("Current_DispatcherUnhandledException", e.Exception);
                log.DebugException("Current_DispatcherUnhandledException", e.Exception);
                if (!IsMainFormActive)
                {
                    // Kill ends the process at once, so no Exit event, App_Exit cleanup or
                    // settings save runs.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception exc)
            {
                try
                {
                    log.DebugException("Current_DispatcherUnhandledException", exc);
                }
                catch
                {
                }
            }

            // Runs after both the normal and failing logging paths, so WPF treats the exception as
            // handled and the application keeps running once the main form is active.
            e.Handled = true;
        }

        /// <summary>
        /// Logs exceptions not caught on any thread; the runtime still terminates after this
        /// handler for such exceptions, so Kill only ends the process sooner when the main form is
        /// inactive.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                log.FatalException("CurrentDomain_UnhandledException", e.ExceptionObject as System.Exception);
                log.DebugException("CurrentDomain_UnhandledException", e.ExceptionObject as System.Exception);
                // The entry is typed ApplicationInfo, and the direct cast in Description throws
                // when ExceptionObject is not an Exception; the catch below then logs that
                // failure.
                LogManager.Instance.Add(new LogItem()
                {
                    Exception = e.ExceptionObject as System.Exception,
                    Type = LogItemType.ApplicationInfo,
                    Description = ((System.Exception)e.ExceptionObject).Message
                });
                if (!IsMainFormActive)
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            catch (Exception exc)
            {
                // print to log text exception
                try
                {
                    log.DebugException("Current_DispatcherUnhandledException", exc);
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Subscribes the app-domain handler; a failure is logged at Error level and not rethrown.
        /// </summary>
        private void DomainErrorHandler()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            catch (System.Exception ex)
            {
                log.LogException(NLog.LogLevel.Error, "App.DomainErrorHandler", ex);
            }
        }
        /// <summary>
        /// Calls HttpFtpProtocolExtension.InitProtocolHandlers; any exception is logged and startup
        /// goes on.
        /// </summary>
        private void ProtocolInitializer()
        {
            try
            {
                HttpFtpProtocolExtension.InitProtocolHandlers();
            }
            catch (System.Exception ex)
            {
                log.LogException(NLog.LogLevel.Error, "App.ProtocolInitializer", ex);
            }
        }
        /// <summary>
        /// One try covers all three steps, so a failure setting the version skips TraceMode and
        /// SpecificInitialization too.
        /// </summary>
        private void SpecificLogic()
        {
            try
            {
                ActivityMonitor.Instance.Version = UI.WindowAbout.ShortVersion;
                // TraceMode runs before SpecificInitialization so that code already logs through
                // the file target when tracing is on.
                TraceMode();
                SpecificInitialization();
            }
            catch (System.Exception ex)
            {
                log.LogException(NLog.LogLevel.Error, "App.SpecificLogic", ex);
            }
        }
        #endregion Private Methods
        /// <summary>
        /// Does nothing when the listener was never created; a failing StopListening is logged, not
        /// rethrown.
        /// </summary>
        private void StopHistoryCatcher()
        {
            log.Trace("App.StopHistoryCatcher");
            if (listener != null)
            {
                try
                {
                    listener.StopListening();
                }
                catch (System.Exception exc)
                {
                    log.DebugException("App.StopHistoryCatcher", exc);
                }
            }
        }
        /// <summary>
        /// Each teardown step has its own try so one failure does not skip the rest; the order is
        /// session end, tray icon, listener stop, temp files, settings save, Delete folder, garbage
        /// manager, then RunOnExit.
        /// </summary>
        protected void App_Exit(object sender, ExitEventArgs e)
        {
            log.Trace("App_Exit");
            try
            {
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("app", "exit", "app_exit");
                GAMeasurement.ApplicationTrackManager.Instance.EndSession();
            }
            catch (Exception ex)
            {
                log.FatalException("App_Exit", ex);
            }
            try
            {
                DisposePopupNotifications();
            }
            catch (System.Exception ex)
            {
                log.FatalException("DisposeBalonIcon", ex);
            }
            try
            {
                StopHistoryCatcher();
            }
            catch (System.Exception ex)
            {
                log.FatalException("StopHistoryCatcher", ex);
            }

            try
            {
                VideoCache.DeleteTempFiles();
            }
            catch (System.Exception ex)
            {
                log.FatalException("VideoCache.DeleteTempFiles();", ex);
            }
            try
            {
                VD.Core.Settings.ApplicationSettings.Instance.Save();
            }
            catch (System.Exception ex)
            {
                log.FatalException("ApplicationSettings.Instance.Save();", ex);
            }
            try
            {
                DeleteFiles();
            }
            catch (System.Exception ex)
            {
                log.FatalException("DeleteFiles();", ex);
            }

            try
            {
                garbageManager.Dispose();
            }
            catch (System.Exception ex)
            {
                log.FatalException("garbageManager.Dispose()", ex);
            }

            try
            {
                // An empty or null RunOnExit means nothing is launched.
                log.Trace(RunOnExit);
                if (!string.IsNullOrEmpty(RunOnExit))
                {
                    string progPath = VD.Core.TextUtil.JustBefore(RunOnExit, ".exe");
                    string progParam = null;
                    // When JustBefore finds nothing, the whole string is used as the program with
                    // no arguments; otherwise JustAfter supplies the argument text.
                    if (string.IsNullOrEmpty(progPath))
                    {
                        progPath = RunOnExit;
                    }
                    else
                    {
                        progParam = VD.Core.TextUtil.JustAfter(RunOnExit, ".exe");
                    }
                    // The argument text gets a double quote added in front before being passed;
                    // null arguments are used when none remain.
                    System.Diagnostics.Process.Start(progPath, !string.IsNullOrEmpty(progParam) ? "\"" + progParam : null);
                }
            }
            catch (Exception ex)
            {
                log.DebugException("App_Exit", ex);
            }
        }
        /// <summary>
        /// Hooks the dispatcher exception handler and starts the tracking session before
        /// base.OnStartup raises the Startup event to its subscribers.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            System.Windows.Application.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);

            try
            {
                GAMeasurement.ApplicationTrackManager.Instance.StartSession();
                GAMeasurement.ApplicationTrackManager.Instance.LogEvent("app", "startup", "app_startup");
            }
            catch (Exception ex)
            {
                // Tracking failures are recorded in LogManager and do not stop startup.
                LogManager.Instance.Add(new LogItem()
                {
                    Exception = ex,
                    Type = LogItemType.ApplicationError,
                    Description = ex.Message
                });
            }
            base.OnStartup(e);
        }


        /// <summary>
        /// Null or empty picks the installed UI culture; an unknown culture name makes the
        /// CultureInfo constructor throw to the caller.
        /// </summary>
        private void SetLocale(string lang)
        {
            if (!String.IsNullOrEmpty(lang))
            {
                LocalizationManager.UICulture = new System.Globalization.CultureInfo(lang);
            }
            else
            {
                LocalizationManager.UICulture = System.Globalization.CultureInfo.InstalledUICulture;
            }
        }


        /// <summary>
        /// Deletes files in the Delete folder next to the entry assembly whose names contain
        /// "Delete"; the check is case-sensitive, so "a.Delete.dll" goes and "a.delete.dll" stays.
        /// Subfolders are left alone.
        /// </summary>
        private void DeleteFiles()
        {
            string deleteDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Delete\\";
            if (System.IO.Directory.Exists(deleteDir))
            {
                DirectoryInfo di = new DirectoryInfo(deleteDir);
                var files = di.GetFiles().Where(c => c.Name.Contains("Delete"));
                // Taken as a list before deleting; the first failed deletion throws and leaves the
                // remaining files, and App_Exit catches this.
                var sFiles = files.ToList();
                for (int i = sFiles.Count - 1; i >= 0; i--)
                {
                    var info = sFiles[i];
                    info.Delete();
                }
            }
        }
        /// <summary>
        /// When /trace is passed or ShowLogWindow is available, routes every logger at Trace level
        /// and above to a "file" target, creating one under LocalApplicationData when none exists;
        /// any error is ignored.
        /// </summary>
        private void TraceMode()
        {
            try
            {
                if (Environment.GetCommandLineArgs().Contains(TraceArg)||
                    FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.ShowLogWindow))
                {

                    NLog.Config.LoggingConfiguration config = NLog.LogManager.Configuration;
                    if (config == null)
                    {
                        config = new NLog.Config.LoggingConfiguration();
                    }

                    var fileTarget = config.FindTargetByName("file");
                    if (fileTarget == null)
                    {
                        var target = new NLog.Targets.FileTarget();
                        config.AddTarget("file", target);
                        target.Layout = "${longdate} - ${logger} - ${level:uppercase=true}: ${message} ${onexception:${exception:format=ToString}\n${stacktrace:topFrames=50}}";
                        target.FileName = @"${specialfolder:folder=LocalApplicationData:file=TelmeLin\Logs\log.txt}";
                        fileTarget = target;
                    }

                    // Adds a rule without removing existing ones, so targets already configured
                    // keep receiving their output.
                    var rule2 = new NLog.Config.LoggingRule("*", NLog.LogLevel.Trace, fileTarget);
                    config.LoggingRules.Add(rule2);
                    NLog.LogManager.Configuration = config;
                    // Makes loggers that already exist, including the static log field, pick up
                    // the new rule.
                    NLog.LogManager.ReconfigExistingLoggers();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Read by App_Exit; when set, it names the program to start after teardown.
        /// </summary>
        public string RunOnExit { get; set; }
        public IList<string> StartupConversionPath { get; protected set; }
        public string StartupConversionProfile { get; set; }
        public string StartupDownloadUrl { get; set; }
        /// <summary>
        /// Decides whether the unhandled-exception handlers kill the process.
        /// </summary>
        public bool IsMainFormActive { get; set; }


        #region Notifications
        /// <summary>
        /// Passes straight through to the tray icon's Tag; notifyIcon is null after
        /// DisposePopupNotifications.
        /// </summary>
        public object NotificationTag { get { return notifyIcon.Tag; } set { notifyIcon.Tag = value; } }
        /// <summary>
        /// Each balloon shown here resets this to false.
        /// </summary>
        public bool UpdateNotificationBaloonDisplayed { get; set; }

        /// <summary>
        /// Clears the Tag before showing, so a balloon click handler does not see a tag left from
        /// an earlier balloon.
        /// </summary>
        public void DisplayBalloonTip(string title, string message, ToolTipIcon icon)
        {
            log.Trace("DisplayBalloonTip");

            UpdateNotificationBaloonDisplayed = false;
            notifyIcon.Tag = null;
            notifyIcon.ShowBalloonTip(TRAY_BALOM_TIMEOUT, title, message, icon);
        }
        /// <summary>
        /// Same as the overload above, with the localized application name as title and the Info
        /// icon.
        /// </summary>
        public void DisplayBalloonTip(string message)
        {
            log.Trace("DisplayBalloonTip");

            UpdateNotificationBaloonDisplayed = false;
            notifyIcon.Tag = null;
            notifyIcon.ShowBalloonTip(TRAY_BALOM_TIMEOUT, WPFLocalization.LocExtension.GetString("ApplicationNameText"), message, ToolTipIcon.Info);
        }
        /// <summary>
        /// Uses the title set in NotifyIconInitializer and a 2000 ms timeout; does nothing when
        /// there is no tray icon.
        /// </summary>
        public void ShowFirstTimeNotification()
        {
            log.Trace("ShowFirstTimeNotification");
            if (notifyIcon != null)
            {
                UpdateNotificationBaloonDisplayed = false;
                notifyIcon.BalloonTipText = WPFLocalization.LocExtension.GetString("StartLessType");
                notifyIcon.ShowBalloonTip(2000);
            }
        }

        /// <summary>
        /// Replaces any existing context menu with a newly built one, so feature availability is
        /// read again on each call.
        /// </summary>
        protected void AppendContextMenu()
        {
            log.Trace("AppendContextMenu");
            if (notifyIcon == null)
                return;

            notifyIcon.ContextMenu = CreateContextMenu();

        }
        /// <summary>
        /// Each item handler logs and raises its matching public event when anyone has subscribed.
        /// </summary>
        protected void NotificationIconExitItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconExitItem_Click");
            if (NotificationIconExitClick != null)
                NotificationIconExitClick(sender, e);
        }
        protected void NotificationIconMaximizeItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconMaximizeItem_Click");
            if (NotificationIconMaximizeClick != null)
                NotificationIconMaximizeClick(sender, e);
        }

        protected void NotificationIconSchedulerItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconSchedulerItem_Click");
            if (NotificationIconSchedulerClick != null)
                NotificationIconSchedulerClick(sender, e);
        }

        protected void NotificationIconShowHideItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconShowHideItem_Click");
            if (NotificationIconHideClick != null)
                NotificationIconHideClick(sender, e);
        }

        protected void NotificationIconUpdatesItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconUpdatesItem_Click");
            if (NotificationIconUpdatesClick != null)
                NotificationIconUpdatesClick(sender, e);
        }
        protected void NotificationIconVisitSiteItem_Click(object sender, EventArgs e)
        {
            log.Trace("NotificationIconVisitSite_Click");
            if (NotificationIconVisitSiteClick != null)
                NotificationIconVisitSiteClick(sender, e);
        }

        /// <summary>
        /// Passes balloon clicks on to NotificationBaloonClick; subscribers can read
        /// NotificationTag to tell which balloon was clicked.
        /// </summary>
        protected void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            log.Trace("notifyIcon_BalloonTipClicked");
            if (NotificationBaloonClick != null)
            {
                NotificationBaloonClick(sender, e);
            }
            
        }

        /// <summary>
        /// Menu items appear in the order this method is called; each Click is wired to the given
        /// handler.
        /// </summary>
        void RegisterContextMenuItem(ContextMenu cm, string title, EventHandler handler)
        {
            log.Trace(String.Format("RegisterContextMenuItem {0}", title));
            var item = new MenuItem() { Text = title };
            item.Click += new EventHandler(handler);
            cm.MenuItems.Add(item);
        }

        /// <summary>
        /// Loads the tray icon from the application resources at 16x16, sets the localized text,
        /// wires click handlers and adds the context menu; the icon is visible before the menu is
        /// attached.
        /// </summary>
        private void NotifyIconInitializer()
        {
            log.Trace("App.NotifyIconInitializer");
            Uri tempUri = new Uri("/TelmeLin;component/Resources/Images/tray_icon.ico", UriKind.RelativeOrAbsolute);

            this.components = new System.ComponentModel.Container();

            notifyIcon = new NotifyIcon(this.components);
            notifyIcon.BalloonTipTitle = WPFLocalization.LocExtension.GetString("ApplicationNameText");
            notifyIcon.Text = WPFLocalization.LocExtension.GetString("ApplicationNameText");

            // GetResourceStream returns null when the resource is missing, and reading Stream then
            // throws out of the constructor.
            notifyIcon.Icon = new System.Drawing.Icon(System.Windows.Application.GetResourceStream(tempUri).Stream, new System.Drawing.Size(16, 16));


            notifyIcon.Click += new System.EventHandler(notifyIcon_Click);
            notifyIcon.Visible = true;
            notifyIcon.BalloonTipClicked += new EventHandler(notifyIcon_BalloonTipClicked);
            AppendContextMenu();

        }
        /// <summary>
        /// Hides the icon before disposing so it leaves the tray at once, then clears the field so
        /// a second call skips it.
        /// </summary>
        private void DisposePopupNotifications()
        {
            log.Trace("App.DisposePopupNotifications");
            try
            {
                if (notifyIcon != null)
                {
                    notifyIcon.Visible = false;
                    notifyIcon.Dispose();
                    notifyIcon = null;
                }
                if (components != null) { components.Dispose(); }

            }
            catch (System.Exception exc)
            {
                log.DebugException("DisposeIcon", exc);
            }
        }
        /// <summary>
        /// With Scheduler available the menu is Scheduler, separator, Updates, Site, separator,
        /// Window, Maximize, Close; without it, the menu starts with the separator.
        /// </summary>
        private ContextMenu CreateContextMenu()
        {
            log.Trace("App.CreateContextMenu");
            ContextMenu cm = new ContextMenu();
            if (FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Scheduler))
                RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("Scheduler"), NotificationIconSchedulerItem_Click);
            // A "-" caption is shown by WinForms as a separator line.
            cm.MenuItems.Add("-");
            RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("Updates"), NotificationIconUpdatesItem_Click);
            RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("TrayMenuSite"), NotificationIconVisitSiteItem_Click);
            cm.MenuItems.Add("-");
            RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("TrayMenuWindow"), NotificationIconShowHideItem_Click);
            RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("TrayMenuMaximize"), NotificationIconMaximizeItem_Click);
            RegisterContextMenuItem(cm, WPFLocalization.LocExtension.GetString("TrayMenuClose"), NotificationIconExitItem_Click);
            return cm;
        }
        /// <summary>
        /// Forwards clicks on the tray icon itself to NotificationIconClick.
        /// </summary>
        private void notifyIcon_Click(object sender, EventArgs e)
        {
            log.Trace("notifyIcon_Click");
            if (NotificationIconClick != null)
                NotificationIconClick(sender, e);
        }
        #endregion // Notifications
    }
    
}
