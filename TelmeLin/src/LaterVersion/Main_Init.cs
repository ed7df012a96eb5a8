/*
 * Builds and wires the main window of a video downloader. The constructor subscribes to each
 * panel's output-profile event and starts a half-second task counter. It starts a background
 * pipe-server thread and queues several init steps on the dispatcher, so they run only after
 * construction returns. The six profile handlers keep all panels on one output profile by copying
 * the source panel's choice to the other five. View models are made lazily by getters that also
 * attach their handlers. The sharing methods make sure an access token exists, running a sign-in
 * dialog if needed, then share each video.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using WPFLocalization;
using VD.Core;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using WPFMessageBox = WPFMessageBox;
using VD.Core.Tasks;
using LorleVia;
using VD.Core.VideoConversion;
using System.IO;
using VD.Core.BroadcastMessages.Front;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Threading;
using VD.Core.Settings;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using MenuItem = System.Windows.Controls.MenuItem;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using TextBox = System.Windows.Controls.TextBox;
using VD.Core.Instrumentation;
using VD.Core.Browser.Cache;
using VD.Core.FunctionalityManagement;
using VD.Core.Feeds;
using LorleVia.ViewModel;
using VD.Core.Common;
using LorleVia.Controls;
using VD.Core.Tasks.Properties.Commands;
using System.ComponentModel;
using VD.Core.Tasks.Properties;
using VD.Core.Video;
using LorleVia.utils;
using System.Windows.Controls;
using System.Net.NetworkInformation;

namespace TelmeLin
{
  public partial class Main : Window
  {
#region Fields
    Window _playerWindow;
    bool silentClose = false;
    string oldClipboard = String.Empty;
    DispatcherTimer tmrUpdate = new DispatcherTimer();
    bool isFirstTimeMinimized = true;

    bool updateNotificationBaloonDisplayed = false;
    bool rssBaloonClicked = false;
    VideoDownloadHandler rssHandler = null;
    bool? isNewVersionAvailable;

    const string WM_PREFIX_ISSUPPORTED = "IsSupported";
    /// <summary>
    /// Uses the Windows local pipe path form; internal so other classes in this assembly can open
    /// the same pipe.
    /// </summary>
    internal const string NamedPipeName = @"\\.\pipe\vd_f83c137c-ea9f-4556-b5ef-c6cfb3611f40";
    const string URL_TEMPLATE_DOCUMENTATION = "http://videotool.example/{lang}/documentation";

    /// <summary>
    /// Pack URIs load these icons from the TelmeLin4 assembly's resources; each pair below is a
    /// plain and a "plus" variant of one image.
    /// </summary>
    BitmapImage openPanelBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/16x16/panel-show.png"));
    BitmapImage closePanelBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/16x16/panel-hide.png"));

    BitmapImage historyBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/history.png"));
    BitmapImage historyPlusBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/history-plus.png"));
    BitmapImage diskDriveBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/diskdrive.png"));
    BitmapImage diskDrivePlusBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/disk-plus.png"));
    BitmapImage diskRssBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/rss-syndicate.png"));
    BitmapImage diskRssPlusBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/rss-syndicate-disabled.png"));
    BitmapImage diskBurnerBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/dvd.png"));
    BitmapImage diskBurnerPlusBitmap = new BitmapImage(new Uri("pack://application:,,,/TelmeLin4;component/img/gui/icons/48x48/dvd-plus.png"));

    private GridViewColumnHeader curEventSortCol = null;
    private SortAdorner curEventAdorner = null;
    private Storyboard eventItemStoryboard = new Storyboard();

    RalveVo.BackMessenger _broadcastMessenger = new RalveVo.BackMessenger(new UI.utils.VersionProvider());
    private NotificationMessageHandler _notificationBackMessageHandler;
    private object _locker = new object();
    private bool _internetConnectionUnavailableMessageShown = false;
    private RalveVo.Broadcast _internetConnectionUnavailableMessage;
    private bool _internetConnectionUnavailableMessageHidden = false;
    private bool _isHiddenToTray;
    /// <summary>
    /// 15000 ms is a 15 second interval; a System.Timers.Timer raises Elapsed on a thread-pool
    /// thread, so any handler that touches controls must marshal to the dispatcher.
    /// </summary>
    private System.Timers.Timer _internetConnectionUnavailableMessageTimer = new System.Timers.Timer(15000);
#endregion Fields

#region Ctors
    public Main()
    {
      logger.Trace("Init Main window");
      // Telemetry is configured before the start event on the next line is logged.
      Microsoft.ApplicationInsights.Extensibility.TelemetryConfiguration.Active.InstrumentationKey = "00000000-0000-0000-0000-000000000000";
      InsightsTrackManager.Instance.LogEvent("Application started (v." + WindowAbout.CurrentVersion + ")");
      // ResourceDictionary.Add throws if the key already exists, so this line works only the first
      // time a Main is built; it sits outside the try, so that exception escapes the constructor.
      Application.Current.Resources.Add("SelectedWorkState", WorkAreaState.Downloader);

      ApplicationSettings appSettings = ApplicationSettings.Instance;
      // Must come before the subscriptions below, because the panel fields are null until the XAML
      // is loaded.
      InitializeComponent();

      panelDownload.OutputProfileChanged += new EventHandler(PanelDownload_OutputProfileChanged);
      panelSearch.OutputProfileChanged += new EventHandler(PanelSearch_OutputProfileChanged);
      panelRSS.OutputProfileChanged += new EventHandler(PanelRSS_OutputProfileChanged);
      panelHistory.OutputProfileChanged += new EventHandler(PanelHistory_OutputProfileChanged);
      panelBrowser.OutputProfileChanged += new EventHandler(PanelBrowser_OutputProfileChanged);
      panelBrowser.UpdateRequested += new EventHandler(PanelBrowser_UpdateRequested);
      panelDisk.OutputProfileChanged += new EventHandler(PanelDisk_OutputProfileChanged);
      panelDisk.OpenSettings += new EventHandler<VD.Core.Common.EventArgs<string>>(panel_OpenSettings);

      // DispatcherTimer raises Tick on the UI thread, so TasksCounter_Tick can set control text
      // directly every 500 ms.
      tasksCounter = new DispatcherTimer();
      tasksCounter.Interval = new TimeSpan(0, 0, 0, 0, 500);
      tasksCounter.Tick += new EventHandler(TasksCounter_Tick);
      tasksCounter.Start();

      // BeginInvoke only queues the call; it runs once the dispatcher gets back to its queue after
      // the constructor returns.
      Dispatcher.BeginInvoke(new Action(InitTrayIcon));

      try
      {
        WPFMessageBox.MessageBox.MainWindow = this;
        InitPanels();

        Dispatcher.BeginInvoke(new Action(InitLogManager));
        logger.Trace("Init Main window: Set UI state");
        // window init
        SetWindowInitState();

        // init IPC server
        Thread serverThread = new Thread(NamedPipeServerThread) { IsBackground = true };
        // The window itself is the thread's start argument; as a background thread it does not
        // keep the process alive after the last foreground thread ends.
        serverThread.Start(this);


        // Inverted setting: when finished downloads are cleared on restart, completed tasks are
        // not persisted.
        TaskManager.Instance.PersisCompletedTasks = !ApplicationSettings.Instance.ClearFinishedDownloadsOnRestart;

        // A saved feed set is handled the same way as new RSS items.
        FeedsManager.Instance.OnSaved += new EventHandler(Instance_OnSaved);

        Dispatcher.BeginInvoke(new Action(InitActivityHandlers));

        try
        {
          Dispatcher.BeginInvoke(new Action(InitProxyHandler));
        }
        catch (Exception e)
        {
          logger.TraceException("PerformOptionalChecks InitProxyHandler failed", e);
        }

        // FindResource throws if no Window style is found; the outer catch would then skip every
        // step below, including the file watcher and selecting the browser tab.
        Style = (Style)FindResource(typeof(Window));

        ((App)Application.Current).HideCustomSplashScreen();

        // Set before InitExtendedFunctionality, which runs synchronously two lines below rather
        // than being queued.
        FunctionalityManagementCore.Instance.HostAssembly = Assembly.GetExecutingAssembly();
        Dispatcher.BeginInvoke(new Action(InitEventItemStoryboard));
        InitExtendedFunctionality();

        Dispatcher.BeginInvoke(new Action(InitFileWatcher));
        ((App)Application.Current).IsMainFormActive = true;

        // Raised when the display resolution changes; the handler only adjusts a window in the
        // Normal state.
        SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);

        // Startup switches to the Browser work area, although the resource above was seeded with
        // Downloader; the tab is checked next to match.
        SetWorkAreaState(WorkAreaState.Browser);

        tabBrowser.IsChecked = true;
      }
      catch (Exception e)
      {
        // Any failure in the try ends the remaining setup; the error is logged at debug level and
        // the window is still built.
        logger.DebugException("Exception during main window creation", e);
      }
    }
#endregion Ctors

#region Event Handlers

    void PanelBrowser_UpdateRequested(object sender, EventArgs e)
    {
      // Both flags are passed as true for update requests coming from the browser panel.
      DoUpdate(true, true);
    }

    void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
    {
      // Maximized and minimized windows are left as they are.
      if (WindowState == WindowState.Normal)//do nothing if maximized
      {
        double screenHeight = SystemParameters.PrimaryScreenHeight; 
        double screenWidth = SystemParameters.PrimaryScreenWidth;
        // Both sizes must be too small. Example: a min size of 800x600 on a 640x480 screen moves
        // the window to 0,0 and sets it to 640x420; on a 1024x500 screen nothing changes, because
        // the width still fits.
        if (screenHeight < MinHeight && screenWidth < MinWidth)
        {
          //screen resolution is smaller than window: move the window to the upper left corner and fit it to the screen
          Left = 0;
          Top = 0;
          //lock window size
          MinHeight = Height = screenHeight - 60;
          MinWidth = Width = screenWidth;
        }
      }
    }

    void PanelDisk_OutputProfileChanged(object sender, EventArgs e)
    {
      // Pushes the disk panel's profile to the other five panels and skips the source, as each
      // handler below does for its own panel.
      ProfileGroup pg = panelDisk.SelectedOutputProfile;

      panelDownload.SelectedOutputProfile = pg;
      panelSearch.SelectedOutputProfile = pg;
      panelRSS.SelectedOutputProfile = pg;
      panelHistory.SelectedOutputProfile = pg;
      panelBrowser.SelectedOutputProfile = pg;
    }

    void PanelBrowser_OutputProfileChanged(object sender, EventArgs e)
    {
      // Same as the disk handler, with the browser panel as the source.
      ProfileGroup pg = panelBrowser.SelectedOutputProfile;

      panelDownload.SelectedOutputProfile = pg;
      panelSearch.SelectedOutputProfile = pg;
      panelRSS.SelectedOutputProfile = pg;
      panelHistory.SelectedOutputProfile = pg;
      panelDisk.SelectedOutputProfile = pg;
    }

    void PanelHistory_OutputProfileChanged(object sender, EventArgs e)
    {
      // Same, with the history panel as the source.
      ProfileGroup pg = panelHistory.SelectedOutputProfile;

      panelDownload.SelectedOutputProfile = pg;
      panelSearch.SelectedOutputProfile = pg;
      panelRSS.SelectedOutputProfile = pg;
      panelDisk.SelectedOutputProfile = pg;
      panelBrowser.SelectedOutputProfile = pg;
    }

    void PanelRSS_OutputProfileChanged(object sender, EventArgs e)
    {
      // Same, with the RSS panel as the source.
      ProfileGroup pg = panelRSS.SelectedOutputProfile;

      panelDownload.SelectedOutputProfile = pg;
      panelSearch.SelectedOutputProfile = pg;
      panelDisk.SelectedOutputProfile = pg;
      panelHistory.SelectedOutputProfile = pg;
      panelBrowser.SelectedOutputProfile = pg;
    }

    void PanelSearch_OutputProfileChanged(object sender, EventArgs e)
    {
      // Same, with the search panel as the source.
      ProfileGroup pg = panelSearch.SelectedOutputProfile;

      panelDownload.SelectedOutputProfile = pg;
      panelDisk.SelectedOutputProfile = pg;
      panelRSS.SelectedOutputProfile = pg;
      panelHistory.SelectedOutputProfile = pg;
      panelBrowser.SelectedOutputProfile = pg;
    }

    void PanelDownload_OutputProfileChanged(object sender, EventArgs e)
    {
      // Same, with the download panel as the source.
      ProfileGroup pg = panelDownload.SelectedOutputProfile;

      panelDisk.SelectedOutputProfile = pg;
      panelSearch.SelectedOutputProfile = pg;
      panelRSS.SelectedOutputProfile = pg;
      panelHistory.SelectedOutputProfile = pg;
      panelBrowser.SelectedOutputProfile = pg;
    }

    private void Instance_OnSaved(object sender, EventArgs e)
    {
      // Passes a fresh EventArgs, because the RSS handler does not use the sender or arguments
      // from the save event.
      _rssPanelViewModel_OnNewItems(this, new EventArgs());
    }

    void TasksCounter_Tick(object sender, EventArgs e)
    {
      // A task counts as active if it has any of these eight statuses, or if it is in shadow pause
      // mode whatever its status.
      var activeTasks = TaskManager.Instance.Tasks.Where(t => t.Status == VD.Core.Tasks.TaskStatus.Queuing
        || t.IsInShadowPauseMode
        || t.Status == VD.Core.Tasks.TaskStatus.Running
        || t.Status == VD.Core.Tasks.TaskStatus.Started
        || t.Status == VD.Core.Tasks.TaskStatus.Waiting
        || t.Status == VD.Core.Tasks.TaskStatus.WaitingForOtherRequest
        || t.Status == VD.Core.Tasks.TaskStatus.Postposed
        || t.Status == VD.Core.Tasks.TaskStatus.Paused).ToList();

      int count = (activeTasks == null || activeTasks.Count == 0) ? 0 : activeTasks.Count;

      // With zero active tasks the badge is collapsed, so it takes no space; otherwise it shows
      // the count.
      grdActiveTasks.Visibility = (count == 0) ? Visibility.Collapsed : Visibility.Visible;
      txtActiveTasks.Text = count.ToString();
    }
#endregion Event Handlers

#region Sharing

    private void PublishToFaceBook(IList<MovieInfo> videos)
    {
      // A null or empty token starts the connect prompt; answering No returns without sharing
      // anything.
      if (string.IsNullOrEmpty(ApplicationSettings.Instance.FacebookAccessToken))
      {
        if (WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), "You are not connected to Facebook. Would you like to connect now?", WPFMessageBox.WPFMessageBoxButtons.YesNo, WPFMessageBox.WPFMessageBoxImage.Question) == WPFMessageBox.WPFMessageBoxResult.No)
        {
          return;
        }

        VD.Core.Integration.WebAuthenticationBroker authWindow = new VD.Core.Integration.WebAuthenticationBroker(VD.Core.Integration.WebAuthenticationType.Facebook);
        authWindow.ShowDialog();
        // Only an explicit false result stops here; a null DialogResult goes on to token
        // processing.
        if (authWindow.DialogResult == false)
        {
          authWindow.Close();
          return;
        }
        var viewModel = (VD.Core.Integration.WABViewModel)authWindow.DataContext;
        // Takes the first integration option of this type; if there is none, the token is not
        // stored but sharing still goes ahead below.
        var foi = ApplicationSettings.Instance.IntegrationOptions.Values.FirstOrDefault(io => io is VD.Core.Integration.FacebookIntegrationOption) as VD.Core.Integration.FacebookIntegrationOption;
        if (foi != null)
        {
          foi.ProcessToken(viewModel.ResponseData, viewModel);
        }
        authWindow.Close();
      }
      // One share call per video, in list order; an empty list shares nothing.
      foreach (MovieInfo video in videos)
      {
        IntegrationHelper.ShareVideoOnFaceBook(this, video.VideoName, video.LinkUrl, video.IsGroup);
      }
    }

    private void PublishToTwitter(IList<MovieInfo> videos)
    {
      if (string.IsNullOrEmpty(ApplicationSettings.Instance.TwitterAccessToken))
      {
        if (WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), "You are not connected to Twitter. Would you like to connect now?", WPFMessageBox.WPFMessageBoxButtons.YesNo, WPFMessageBox.WPFMessageBoxImage.Question) == WPFMessageBox.WPFMessageBoxResult.No)
        {
          return;
        }

        VD.Core.Integration.WebAuthenticationBroker authWindow = new VD.Core.Integration.WebAuthenticationBroker(VD.Core.Integration.WebAuthenticationType.Twitter);
        authWindow.ShowDialog();
        if (authWindow.DialogResult == false)
        {
          authWindow.Close();
          return;
        }
        var viewModel = (VD.Core.Integration.WABViewModel)authWindow.DataContext;
        // The received token is given to a new option instance, not to one taken from
        // IntegrationOptions.
        new VD.Core.Integration.TwitterIntegrationOption().AuthenticationWindow_TokenReceived(viewModel.ResponseData);

      }
      foreach (MovieInfo video in videos)
      {
        // The third argument is always false here, unlike the group flag passed for the other
        // network.
        IntegrationHelper.ShareVideoOnTwitter(this, video.LinkUrl, false);
      }
    }
#endregion Sharing

#region Initializations

    private void InitSoundManager()
    {
      // A missing sound setting passes a null file name; the setting is then replaced by a wrapper
      // of whatever sound the manager now holds, so the settings match the manager.
      string fileName = ApplicationSettings.Instance.DownloadCompletedSound == null ? null : ApplicationSettings.Instance.DownloadCompletedSound.File;
      SoundManager.Instance.SetDownloadCompletedSound(fileName);
      ApplicationSettings.Instance.DownloadCompletedSound = new SerializableSound(SoundManager.Instance.DownloadCompletedSound);

      fileName = ApplicationSettings.Instance.ConversionCompletedSound == null ? null : ApplicationSettings.Instance.ConversionCompletedSound.File;
      SoundManager.Instance.SetConversionCompletedSound(fileName);
      ApplicationSettings.Instance.ConversionCompletedSound = new SerializableSound(SoundManager.Instance.ConversionCompletedSound);

      fileName = ApplicationSettings.Instance.ErrorOccurredSound == null ? null : ApplicationSettings.Instance.ErrorOccurredSound.File;
      SoundManager.Instance.SetErrorOccurredSound(fileName);
      ApplicationSettings.Instance.ErrorOccurredSound = new SerializableSound(SoundManager.Instance.ErrorOccurredSound);
    }

    private void InitProxyHandler()
    {
      try
      {
        // Loads cached items into the history view model; any exception is ignored, so startup
        // goes on without history.
        this.ApplicationFileCache = ((App)Application.Current).CacheManager;
        if (this.ApplicationFileCache != null && this.ApplicationFileCache.CachedItems != null)
        {
          this._historyViewModel.SetItems(this.ApplicationFileCache.CachedItems);
        }
      }
      catch { }
    }

    private void InitExtendedFunctionality()
    {
      //optional checks
      try
      {
        SetExtendedFunctionalityAvailability();
      }
      catch (Exception e)
      {
        logger.TraceException("PerformOptionalChecks:SetExtendedFunctionalityAvailability failed", e);
      }
    }

    private void InitUpdateTimer()
    {
      logger.Trace("Init Main window: Add Updates timer");
      // timer tick event handler, checks for Updates
      tmrUpdate.Interval = new TimeSpan(6, 0, 0);
      tmrUpdate.Tick += new EventHandler(tmrUpdate_Tick);
      tmrUpdate.IsEnabled = true;
      // A manual tick runs the first check at startup instead of six hours later.
      tmrUpdate_Tick(tmrUpdate, new EventArgs());
    }

    private void InitLocationMenu()
    {
      #region Location Menu
      // Lists every specific culture; many share one region, for example en-US and es-US.
      System.Globalization.CultureInfo[] cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
      List<MenuItem> menuItems = new List<MenuItem>(cultures.Length);

      // The detected country is added straight to the menu, ahead of the sorted list, and is
      // checked by default.
      System.Globalization.RegionInfo region = new System.Globalization.RegionInfo(Utils.Country);
      MenuItem menuItem = new MenuItem()
      {
        Header = region.EnglishName,
        Tag = region.TwoLetterISORegionName,
        IsCheckable = true,
        IsChecked = true
      };
      menuItem.Click += new RoutedEventHandler(mnuAutoDetectLocation_Click);
      mnuAutoDetectLocation.Items.Add(menuItem);

      foreach (System.Globalization.CultureInfo culture in cultures)
      {
        region = new System.Globalization.RegionInfo(culture.Name);

        menuItem = new MenuItem()
        {
          Header = region.EnglishName,
          Tag = region.TwoLetterISORegionName,
          IsCheckable = true
        };
        menuItem.Click += new RoutedEventHandler(mnuAutoDetectLocation_Click);

        // Removes duplicates by two-letter region code, so en-US and es-US give a single "US"
        // entry and the first one found is kept.
        if (menuItems.FirstOrDefault(mi => object.Equals(mi.Tag, menuItem.Tag)) == null)
        {
          menuItems.Add(menuItem);
        }
      }

      // Sorted by English region name; the list is then cleared, since its items now belong to the
      // menu.
      PopulateAutoDetectLocationMenu(menuItems.OrderBy(mi => mi.Header));
      menuItems.Clear();
      menuItems = null;
      #endregion Location Menu
    }

    private void InitSystemLanguagesMenu()
    {
      // The first entry is the installed UI culture, checked, with no Click handler; its Tag is a
      // CultureInfo, while the entries below carry a code string.
      mnuSystemLanguage.Items.Add(new MenuItem()
      {
        Header = System.Globalization.CultureInfo.InstalledUICulture.DisplayName,
        Tag = System.Globalization.CultureInfo.InstalledUICulture,
        IsCheckable = true,
        IsChecked = true
      });
      foreach (SupportedLanguage item in SupportedLanguages.Languages)
      {
        MenuItem mni = new MenuItem()
        {
          Header = item.Name,
          Tag = item.Code,
          IsCheckable = true
        };
        mni.Click += new RoutedEventHandler(mnuSystemLanguage_Click);
        mnuSystemLanguage.Items.Add(mni);
      }
    }

    private void InitActivityHandlers()
    {
      // Reading downloadViewModel here also creates it and attaches all its handlers on first use.
      downloadViewModel.ActivityChange += new EventHandler(panelDownload_ActivityChange);
    }

    private void _burningViewModel_OperationCompleted(object sender, EventArgs e)
    {
      // Closes the burning window when its operation completes; any error while closing is
      // ignored.
      if (_burningWindow != null)
      {
        try
        {
          _burningWindow.Close();
        }
        catch { }
      }
    }
#endregion Initializations

#region View-Model Proprties
    public WindowBurningViewModel VMWindowBurning
    {
      get
      {
        // Created on first read, so the completion handler is attached only once.
        if (_burningViewModel == null)
        {
          _burningViewModel = new WindowBurningViewModel();
          _burningViewModel.OperationCompleted += new EventHandler<EventArgs>(_burningViewModel_OperationCompleted);
        }
        return _burningViewModel;
      }
    }

    private WindowBurningViewModel _burningViewModel;
    private WindowBurning _burningWindow;
    private DispatcherTimer tasksCounter;
    private PlayTabViewModel _playTabViewModel;
    private RssPanelViewModel _rssPanelViewModel;
    private SearchPanelViewModel _searchPanelViewModel;
    private BrowserTabViewModel _browserTabViewModel;
    private SettingsViewModel _settingsViewModel;
    private BurnerViewModel _burnerViewModel;
    private HistoryTabViewModel _historyViewModel;
    private DownloadTabViewModel _downloadViewModel;

    private DownloadTabViewModel downloadViewModel
    {
      get
      {
        if (_downloadViewModel == null)
        {
          // Needs panelDownload, so the first read must come after InitializeComponent; in the
          // constructor it happens through the queued InitActivityHandlers.
          _downloadViewModel = new DownloadTabViewModel(this.panelDownload);
          _downloadViewModel.OnYouTubeLivePlay += new EventHandler<UrlEventArgs>(_downloadViewModel_OnYouTubeLivePlay);
          _downloadViewModel.Download += new EventHandler<DownloadEventArgs>(panelDownload_Download);
          _downloadViewModel.OnBatchDownload += new EventHandler<EventArgs>(_downloadViewModel_OnBatchDownload);
          _downloadViewModel.Redownload += new EventHandler<RedownloadEventArgs>(panelDownload_Redownload);
          _downloadViewModel.AddToDVD += new EventHandler<FileEventArgs>(panel_AddToDVD);
          _downloadViewModel.VideoCut += new EventHandler<EventArgs>(_downloadViewModel_VideoCut);
          _downloadViewModel.OpenSettings += new EventHandler<EventArgs<string>>(panel_OpenSettings);
        }
        return _downloadViewModel;
      }
    }

    private void _downloadViewModel_OnBatchDownload(object sender, EventArgs e)
    {
      // The batch dialog is modeless and gets this window's Download method as a delegate; the
      // output profile is taken when the dialog opens.
      var batchDialog = new BatchDownload(new BatchDownloadViewModel.Download(Download), this.panelDownload.SelectedOutputProfile);
      batchDialog.Show();
    }

    private void _downloadViewModel_OnYouTubeLivePlay(object sender, UrlEventArgs e)
    {
      // Only one Viewer may be open at a time; the request is ignored while any Viewer window
      // exists.
      if (Application.Current.Windows.OfType<Viewer>().Any())
      {
        return;
      }
      Window v = new Viewer(e.Url);
      v.Owner = this;
      v.Show();
    }

    private void _downloadViewModel_VideoCut(object sender, EventArgs e)
    {
      // The selected profile group is turned into a conversion profile before the cut dialog
      // opens.
      _downloadViewModel.ShowCutVideoDialog(ConversionProfileManager.Instance.FromProfileGroup(this.panelDownload.SelectedOutputProfile));
    }
#endregion View-Model Proprties

  }
}
