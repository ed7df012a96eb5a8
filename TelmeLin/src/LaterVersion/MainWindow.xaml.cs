using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Timers;
using
VD.Core;
using
VD.Core.Common;
using
VD.Core.Common.BackMessages;
using
VD.Core.ErrorManagement;
using
VD.Core.ExceptionHandling;
using
VD.Core.Functionality;
using
VD.Core.Management;
using
VD.Core.Model;
using
VD.Core.Net;
using
VD.Core.Service;
using
VD.Core.Settings;
using
VD.Core.Tasks;
using
VD.Core.Translation;
using
VD.Core.Video;
using
VD.Core.VideoConversion;
using
VD.Core.VidPackage;
using
VD.RESTCore;
using
LorleVia;
using
LorleVia.ViewModel;
using
LorleVia.ViewModels;
using
LorleVia.Helpers;
using
LorleVia.APIHelpers;
using
LorleVia.utils;
using
LorleVia.Connectivity;
using GAMeasurement;
using
Microsoft.Win32;
using
RalveVo;
using WPFLocalization;
using WPFMessageBox;
using Application = System.Windows.Application;
using
EventArgs = System.EventArgs;
using
System.Configuration;
using
System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using
ListView = System.Windows.Controls.ListView;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = WPFMessageBox.MessageBox;
using Button = RalveVo.Button;
using Cursors = System.Windows.Input.Cursors;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using Point = System.Windows.Point;
using RadioButton = System.Windows.Controls.RadioButton;
using ThreadState = System.Threading.ThreadState;
using LorleVia.ViewModels.UserAccount.Services;
using RSSUpdate = VD.Core.Settings.ApplicationSettings.RSSUpdate;
using Microsoft.ApplicationInsights;

namespace TelmeLin
{
    public partial class Main
    {
        private void InitConnectionMonitor()
        {
            // User notifier init
            _internetConnectionUnavailableMessage = new Broadcast
            {
                Buttons = new SerializableList<Button>(),
                Urgent = true
            };
            _internetConnectionUnavailableMessage.Buttons.Add(new Button
                                                                  {
                                                                      Text="Open Setting",
                                                                      Link = "opensetting",
                                                                      OnClickHandler = OnInternetConnectionUnavailableBackMessageSettingClick
                                                                  });
            _internetConnectionUnavailableMessage.Buttons.Add(new Button
            {
                Text = "Hide",
                Link = "cancel",
                OnClickHandler = OnInternetConnectionUnavailableBackMessageCancelClick
            });
            _internetConnectionUnavailableMessageTimer.Elapsed += InternetConnectionUnavailableMessageTimerProc;

            NetworkManager.Instance.InternetConnectionUnavailableEvent += InternetConnectionUnavailable;
            NetworkManager.Instance.InternetConnectionAvailableEvent += InternetConnectionAvailable;
            
        }

        private void InitLogManager()
        {
            var logManager = LogManager.Instance;
            logManager.CreatorDispatcher = Dispatcher;
            logManager.CollectionChanged += logManager_CollectionChanged;
            messagesList.ItemsSource = logManager;
            messagesList.Items.SortDescriptions.Add(new SortDescription("Occured", ListSortDirection.Descending));
        }

        private void InitPanels()
        {

            logger.Trace("Init Main window: Register handlers");

            panelDisk.AddToDVD += panel_AddToDVD;
            backMessagePanel.WindowClose += backMessagePanel_WindowClose;
            panelDisk.SwitchToDownloadPanel += panelDisk_SwitchToDownloadPanel;
            panelDisk.ActivityChange += panel_ActivityChange;
            backMessagePanel.PropertyChanged += backMessagePanel_PropertyChanged;
        }

        private void panelDisk_SwitchToDownloadPanel(object sender, EventArgs e)
        {
            SetWorkAreaState(WorkAreaState.Download);
        }

        /// <summary>
        ///     Performs procedures specified in startup parameters.
        /// </summary>
        private void HandleStartupParameters(App currentApp)
        {
            if (!String.IsNullOrEmpty(currentApp.StartupDownloadUrl))
            {
                Download(currentApp.StartupDownloadUrl);
            }

            if (currentApp.StartupConversionPath != null && currentApp.StartupConversionPath.Count > 0)
            {
                TaskManager.Instance.AddConversionTasks(currentApp.StartupConversionPath.ToArray(),
                                                        ConversionProfileManager.Instance.FromProfileGroup(
                                                            panelDownload.SelectedOutputProfile));
            }
        }

        private void InitBackMessager()
        {
            if (_broadcastMessenger == null)
                return;
            _notificationBackMessageHandler = new NotificationMessageHandler(this);
            _broadcastMessenger.MessageBrowser = _notificationBackMessageHandler;
            _broadcastMessenger.MessageDisplayInterval = TimeSpan.FromHours(24);
            _broadcastMessenger.BroadcastLocation =
                new Uri(@"https://app.example/xml/broadcasts.xml");

			_broadcastMessenger.UpdateInterval = TimeSpan.FromHours(6);
            _broadcastMessenger.DisplayedMessages = MessageManager.Instance.Messages;
            if (_broadcastMessenger.DisplayedMessages != null)
                _broadcastMessenger.DisplayedMessages.Clear();
            _broadcastMessenger.LastMessageDisplayTime = new DateTime();
            DevMessagesWindow.Instance.MessagesURL = _broadcastMessenger.BroadcastLocation.ToString();
        }

        private void PerformOptionalChecks()
        {
            try
            {
                Dispatcher.BeginInvoke((ThreadStart) (() => { OptionalChecks(); }));
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks failed", e);
            }
        }

        private void OptionalChecks()
        {
            try
            {
                InitUpdateTimer();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks InitUpdateTimer failed", e);
            }

            try
            {
                UpdateActivityState();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks UpdateActivityState failed", e);
            }

            try
            {
                CheckIfUpgradeRequired();
                AutoUpdate(false);
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks:CheckIfUpgradeRequired failed", e);
            }

            try
            {
                InitBackMessager();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks:InitBackMessager failed", e);
            }
            if (!ApplicationSettings.Instance.IsFirstStart && _broadcastMessenger != null)
                try
                {
                    if (_broadcastMessenger.Country == null)
                        _broadcastMessenger.Country = Utils.Country;
                    _broadcastMessenger.Start();
                }
                catch (Exception e)
                {
                    logger.TraceException("PerformOptionalChecks:BroadcastManager start failed", e);
                }
            TaskManager.Instance.ActiveStateChanged += Instance_ActiveStateChanged;
            try
            {
                TaskManager.Instance.Resume();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks TaskManager.Instance.Resume failed", e);
            }

            try
            {
                InitConnectionMonitor();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks:InitConnectionMonitor failed", e);
            }
            try
            {
                InitSoundManager();
            }
            catch (Exception e)
            {
                logger.TraceException("PerformOptionalChecks:InitSoundManager failed", e);
            }
        }

        private void InitTrayIcon()
        {
            logger.Trace("InitTrayIcon");
            try
            {
                VDApp.NotificationBaloonClick += notifyIcon_BalloonTipClicked;
                VDApp.NotificationIconUpdatesClick += updatesItem_Click;
                VDApp.NotificationIconVisitSiteClick += visitSiteItem_Click;
                VDApp.NotificationIconHideClick += showHideItem_Click;
                VDApp.NotificationIconMaximizeClick += maximizeItem_Click;
                VDApp.NotificationIconExitClick += exitItem_Click;
                VDApp.NotificationIconSchedulerClick += schedulerItem_Click;
                VDApp.NotificationIconClick += notifyIcon_Click;
            }
            catch (Exception e)
            {
                logger.TraceException("InitTrayIcon failed", e);
            }
        }

        private void notifyIcon_Click(object sender, EventArgs e)
        {
            logger.Trace("notifyIcon_Click");
            if (((MouseEventArgs) e).Button == System.Windows.Forms.MouseButtons.Left)
            {
                ActivateMainForm(WindowState.Normal);
            }
        }

        private void InitEventItemStoryboard()
        {
            var anim = new ColorAnimation();
            anim.From = Color.FromRgb(0x74, 0xd8, 0x3f); // #74D83F
            anim.To = Colors.White;
            anim.Duration = new Duration(TimeSpan.FromSeconds(1));
            anim.FillBehavior = FillBehavior.HoldEnd;
            anim.RepeatBehavior = new RepeatBehavior(1.0);
            anim.BeginTime = TimeSpan.FromSeconds(0);
            eventItemStoryboard.Children.Add(anim);
            Storyboard.SetTargetProperty(eventItemStoryboard, new PropertyPath("Background.Color"));
        }

        private void Main_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Trace("Main_Loaded");
            LogManager.Instance.Add(new LogItem
                                        {
                                            Type = LogItemType.Success,
                                            Description = LocExtension.GetString("ApplicationStartedEvent"),
                                            Occured = DateTime.Now
                                        });
            var IsSilentHiding = Environment.GetCommandLineArgs().Contains("/silent");
            if (WindowState == WindowState.Normal && !IsSilentHiding)
            {
                Activate();
                Topmost = true;
                Topmost = false;
                Focus();
            }

            PerformOptionalChecks();
        }

        private void CheckIfUpgradeRequired()
        {
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      try
                                                      {
                                                          if (FunctionalityManagementCore.Instance.IsOldLicense)
                                                          {
                if (MessageBox.Show(LocExtension.GetString("ApplicationName"),
                                    LocExtension.GetString("OldLicense"),
                                    WPFMessageBoxButtons.YesNoCancel, WPFMessageBoxImage.Queries, String.Empty) ==
                    WPFMessageBoxResult.Yes)
                {
                    Process.Start(string.Format("http://app.example/{0}/update-license",
                                                LocalizationManager.UICulture.TwoLetterISOLanguageName));
                }
                else
                {
                    Process.Start(string.Format("http://app.example/{0}/revert-update",
                                                LocalizationManager.UICulture.TwoLetterISOLanguageName));
                }
                // Mark it so it doesn't show any more
                ApplicationSettings.Instance.OldLicenseNotified = true;
            }
                                                      }
                                                      catch (Exception e)
                                                      {
                                                          logger.TraceException("CheckIfUpgradeRequired failed", e);
                                                      }
                                                  }));
        }

        /// <summary>
        ///     Final initializations when window is fully shown
        /// </summary>
        private void SetWindowInitState()
        {
            logger.Trace("SetWindowInitState");
            // Last state restore
            RestoreWindowPos();
            lblAppVersion.Text = WindowAbout.DetailedVersion;
            DisplayVersion();
            SetUILanguage(ApplicationSettings.Instance.Language);
            SetWorkAreaState(WorkAreaState.Download);

            var minimized = Environment.GetCommandLineArgs().Contains("/silent");

            Visibility = minimized ? Visibility.Hidden : Visibility.Visible;
            ShowInTaskbar = !minimized;
            if (minimized)
            {
                MinimizeToTray();
            }
            else
            {
                RestoreWindowState();
            }
            // Initial state 
            ActivityMonitor.Instance.LogUserAction(UserActions.StartUp);
            // Restore explorer view mode
            switch (ApplicationSettings.Instance.ViewExplorerMode)
            {
                case ExplorerMode.Details:
                    mnuDetailsView.IsChecked = true;
                    break;
                case ExplorerMode.Tiles:
                    mnuTilesView.IsChecked = true;
                    break;
                default:
                    break;
            }
            // Set previously stored state
            SetListViewState((EventsListStates) Enum.Parse(typeof (EventsListStates),
                                                           ApplicationSettings.Instance.LastEventsListViewState, true));
            ShowEventsList = ApplicationSettings.Instance.DisplayEventsList;
            ShowSidebar = ApplicationSettings.Instance.DisplaySidebar;
        }

        private void DisplayVersion()
        {
            lblAppVersion.Text = WindowAbout.DetailedVersion;
        }

        private void SetUILanguage(string language)
        {
            logger.Trace("SetUILanguage");
            if (!string.IsNullOrEmpty(language))
            {
                LocalizationManager.UICulture = new CultureInfo(language);
            }
            else
            {
                LocalizationManager.UICulture = CultureInfo.InstalledUICulture;
            }
        }

        private void ActivateMainForm(WindowState windowState)
        {
            logger.Trace("ActivateMainForm");
            ShowInTaskbar = true;
            Show();

            if (WindowState == WindowState.Minimized)
                WindowState = windowState;
            SetWorkAreaState(WorkAreaState.Download);

            Activate();
            _isHiddenToTray = false;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var batchForm = new BatchDownload(Download, panelDownload.SelectedOutputProfile);
            batchForm.Show();
        }

        private void ExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ExitMenuItem_Click");
            silentClose = true;
            Close();
        }

        private void SettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("SettingsMenuItem_Click");
            OpenSettings(null);
        }

        private void CheckForUpdatesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("CheckForUpdatesMenuItem_Click");
            AutoUpdate(true);
        }

        private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("AboutMenuItem_Click");
            Window wnd = new WindowAbout();
            wnd.Owner = this;
            wnd.ShowDialog();
        }

        private FunctionalityManagementCore.LimitedFunctions StateToFunctions(WorkAreaState state)
        {
            switch (state)
            {
                case WorkAreaState.History:
                    return FunctionalityManagementCore.LimitedFunctions.WorkStateHistory;
                case WorkAreaState.VidPackages:
                    return FunctionalityManagementCore.LimitedFunctions.WorkStateVidPackages;
                case WorkAreaState.Rss:
                    return FunctionalityManagementCore.LimitedFunctions.WorkStateRss;
                case WorkAreaState.Burn:
                    return FunctionalityManagementCore.LimitedFunctions.WorkStateBurn;
                default:
                    return FunctionalityManagementCore.LimitedFunctions.WorkStateSearch;
            }
        }
        
        protected IActionTab ActiveActionTab { get; set; }

        private void SetPanelState(object panel, IActionTab actionTabObject, RadioButton relatedButton, bool isEnabled)
        {
            if (panel == null && panel is UIElement == false)
            {
                return;
            }
            var element = (UIElement) panel;
            element.Visibility = isEnabled ? Visibility.Visible : Visibility.Hidden;

            if (relatedButton.IsChecked != true)
            {
                relatedButton.IsChecked = element.Visibility == Visibility.Visible;
            }

            if (isEnabled)
            {
                if (actionTabObject != null)
                {
                    ActiveActionTab = actionTabObject;
                }
                else
                {
                    if (panel is IActionTab)
                    {
                        var actionTab = (IActionTab) panel;

                        ActiveActionTab = actionTab;
                    }
                }
            }
        }

        private void SetWorkAreaState(WorkAreaState state)
        {
            ActiveActionTab = null;

            var Visible = Visibility == Visibility.Visible ? true : false;

            if ((state == WorkAreaState.History || state == WorkAreaState.VidPackages
                 || state == WorkAreaState.Rss || state == WorkAreaState.Burn)
                && !FunctionalityManagementCore.Instance.CheckAvailability(StateToFunctions(state), Visible, this))
            {
                SetPanelState(panelDownload, downloadViewModel, tabDownload,
                              panelDownload.Visibility == Visibility.Visible);
                SetPanelState(panelSearch, _searchPanelViewModel, tabSearch,
                              panelSearch.Visibility == Visibility.Visible);
                SetPanelState(panelBrowser, _browserTabViewModel, tabBrowser,
                              panelBrowser.Visibility == Visibility.Visible);
            }
            else
            {
                // __TAB: 1
                SetPanelState(panelSearch, _searchPanelViewModel, tabSearch, state == WorkAreaState.Search);

                // __TAB: 2
                SetPanelState(panelDownload, downloadViewModel, tabDownload, state == WorkAreaState.Download);

                // __TAB: 4
                SetPanelState(panelBrowser, _browserTabViewModel, tabBrowser, state == WorkAreaState.Browser);

                // __TAB: 5
                SetPanelState(panelHistory, _historyViewModel, tabHistory, state == WorkAreaState.History);

                // __TAB :9
                SetPanelState(panelDisk, panelDisk, tabDisk, state == WorkAreaState.VidPackages);

                // __TAB: 6
                SetPanelState(panelRSS, _rssPanelViewModel, tabRss, state == WorkAreaState.Rss);

                //:7
                SetPanelState(panelDVD, null, tabBurn, state == WorkAreaState.Burn);

                // __TAB: 8
                SetPanelState(panelPlay, _playTabViewModel, tabPlay, state == WorkAreaState.Player);

                if (state == WorkAreaState.VidPackages)
                {
                    panelDisk.Refresh();
                }

                if(panelBrowser.Visibility == Visibility.Visible)
                {
                   if (_browserTabViewModel == null)
                    {
                        _browserTabViewModel = new BrowserTabViewModel(panelBrowser, ((App)Application.Current).CacheManager);
                        _browserTabViewModel.AddFeeds += panelSearch_AddFeeds;
                        _browserTabViewModel.ActivityChange += panel_ActivityChange;
                        _browserTabViewModel.Download += panel_Download;
                        _browserTabViewModel.OpenSettings += panel_OpenSettings;
                    }
                    _browserTabViewModel.Activate();
                }

                if (state == WorkAreaState.VidPackages)
                {
                    Cursor = Cursors.Wait;
                    panelDisk.Activate();
                    Cursor = Cursors.Arrow;
                }
            }
            
            Application.Current.Resources["SelectedWorkState"] = state;
            SetViewMenuState(ApplicationSettings.Instance.ViewExplorerMode);
            // __TUTORIAL 
            if (state == WorkAreaState.History)
            {
                if (!ApplicationSettings.Instance.RewindUpgradeShown)
                {
                    if (FunctionalityManagementCore.Instance.Version == FunctionalityManagementCore.ApplicationVersion.FreeVersion)
                    {

                        ApplicationSettings.Instance.RewindUpgradeShown = true;
                        ApplicationSettings.Instance.Save();
                        WindowPlusFeatures window = new WindowPlusFeatures(PlusFeatureWarnings.TimeShifting);
                        window.ShowDialog();
                    }
                }
            }

            ApplicationTrackManager.Instance.LogScreen(Enum.GetName(typeof (WorkAreaState), state), (int) Width,
                                                       (int) Height);
        }

        private void SetViewMenuState(ExplorerMode mode)
        {
            mnuDetailsView.IsChecked = mode == ExplorerMode.Details || mode == ExplorerMode.MondegreensDetails;
            mnuTilesView.IsChecked = mode == ExplorerMode.Tiles || mode == ExplorerMode.MondegreensTitles;
        }

        private void UpdateActivityState()
        {
            var isActive = downloadViewModel.IsActive || (_browserTabViewModel != null && _browserTabViewModel.IsActive) || _searchPanelViewModel.IsActive ||
                _rssPanelViewModel.IsActive || panelDisk.IsActive;
            Dispatcher.Invoke(DispatcherPriority.Render, (ThreadStart) (() => 
                {
                                                      if (isActive)
                animActivity.Show();
                else
                animActivity.Hide();
                                                  }));    
        }
        
        private void tabDownload_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabDownload_Checked");
            SetWorkAreaState(WorkAreaState.Download);
        }

        private void tabSearch_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabSearch_Checked");
            SetWorkAreaState(WorkAreaState.Search);
        }

        private void tabBrowser_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabBrowser_Checked");
            SetWorkAreaState(WorkAreaState.Browser);
        }

        
        private void tabHistory_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabHistory_Checked");
            SetWorkAreaState(WorkAreaState.History);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            logger.Trace("Window_Closing");
            ApplicationSettings.CloseActions defaultCloseAction = ApplicationSettings.Instance.DefaultCloseAction;

#if !DEBUG
            if (!silentClose)
            {
                // Minimize instead of closing when not in silent mode
                if (defaultCloseAction == ApplicationSettings.CloseActions.Minimize ||
                    (defaultCloseAction == ApplicationSettings.CloseActions.ShowPrompt && MessageBox.Show(LocExtension.GetString("ApplicationName"),
                             string.Format("{0}\n\n({1})", LocExtension.GetString("ExitPrompt"), LocExtension.GetString("CanBeAdjusted")),
                             WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question)
                     ==
                     WPFMessageBoxResult.No))
                {
                    e.Cancel = true;
                    MinimizeToTray();
                    return;
                }
            }
#endif
            if (!e.Cancel)
            {
                if (!silentClose)
                {
                    if (TaskManager.Instance.IsActive)
                    {
                        WPFMessageBoxResult result = MessageBox.Show(LocExtension.GetString("ApplicationName"),
                                                                     LocExtension.GetString("ActiveTasksNotification"),

                                                                     WPFMessageBoxButtons.YesNo,
                                                                     WPFMessageBoxImage.Question);
                        if (result == WPFMessageBoxResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                TaskManager.Instance.Dispose();

                SaveWindowState();
                downloadViewModel.SaveColumns();
            }
            silentClose = false;

            if (!e.Cancel)
                Application.Current.Shutdown();
        }

        private void SaveWindowState()
        {
            try
            {
                if (WindowState == WindowState.Normal)
                {
                    ApplicationSettings.Instance.LastWindowPosLeft = Left;
                    ApplicationSettings.Instance.LastWindowPosTop = Top;
                    ApplicationSettings.Instance.LastWindowWidth = Width;
                    ApplicationSettings.Instance.LastWindowHeight = Height;
                }
                ApplicationSettings.Instance.LastWindowState = WindowState;
            }
            catch (Exception e)
            {
                logger.DebugException("Unable to save window state", e);
            }
        }

        private void RestoreWindowPos()
        {
            var height = System.Windows.SystemParameters.PrimaryScreenHeight;
            var width = System.Windows.SystemParameters.PrimaryScreenWidth;

            if (ApplicationSettings.Instance.RestoreDefaultPosition)
            {
                try
                {
                    if (height < MinHeight && width < MinWidth)
                    {
                        Left = 0;
                        Top = 0;
                        MinHeight = Height = height - 60;
                        MinWidth = Width = width;
                    }
                    else
                    {
                        Left = ApplicationSettings.Instance.LastWindowPosLeft;
                        Top = ApplicationSettings.Instance.LastWindowPosTop;
                        Width = ApplicationSettings.Instance.LastWindowWidth;
                        Height = ApplicationSettings.Instance.LastWindowHeight;
                    }
                }
                catch (Exception e)
                {
                    logger.DebugException("Unable to restore window position", e);
                }
            }
            else
            {
                if (height < MinHeight && width < MinWidth)
                {
                    Left = 0;
                    Top = 0;
                    MinHeight = Height = height - 60;
                    MinWidth = Width = width;
                }
            }
        }

        private void RestoreWindowState()
        {
            if (ApplicationSettings.Instance.RestoreDefaultPosition)
            {
                try
                {
                    WindowState = ApplicationSettings.Instance.LastWindowState;
                }
                catch (Exception e)
                {
                    logger.DebugException("Unable to restore window state", e);
                }
            }
            else
            {
                WindowState = WindowState.Normal;
            }
        }

        private void MinimizeToTray()
        {
            logger.Trace("MinimizeToTray");
            WindowState = WindowState.Minimized;
            Hide();

            if (isFirstTimeMinimized)
            {
                VDApp.ShowFirstTimeNotification();
                isFirstTimeMinimized = false;
            }
            _isHiddenToTray = true;
        }

        private string ApplicationDataFolder
        {
            get
            {
                string ApplicationDataFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TelmeLin");
                logger.Trace(string.Format("ApplicationDataFolder={0}", ApplicationDataFolder));
                return ApplicationDataFolder;
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            var msgId = (uint) msg;
            switch (msgId)
            {
                case Win32.WM_DESTROY:
                    {
                        logger.Trace("WndProc WM_DESTROY");
                        Win32.RemoveClipboardFormatListener(new WindowInteropHelper(this).Handle);
                        break;
                    }
                case Win32.WM_CLIPBOARDUPDATE:
                    {
                        logger.Trace("WndProc WM_CLIPBOARDUPDATE");
                        ApplyUrl(ApplicationSettings.Instance.MonitorClipboard);
                        break;
                    }
                case Win32.WM_COPYDATA:
                    {
                        logger.Trace("WndProc WM_COPYDATA");
                        var cds = (Win32.COPYDATASTRUCT) Marshal.PtrToStructure(lParam, typeof (Win32.COPYDATASTRUCT));
                        try
                        {
                            var url = Marshal.PtrToStringAnsi(cds.lpData);
                            try
                            {
                                url = url.Remove(cds.cbData);
                            }
                            catch
                            {
                            }
                            if (url.Equals(WM_UPGRADE))
                            {
                                ShowInTaskbar = true;
                                Show();
                                WindowState = WindowState.Normal;
                                Activate();
                                Focus();
                                Topmost = true;
                                Topmost = false;
                                new Thread(ShowRegisterWindow).Start(1000);
                            }
                            else
                            {
                            if (url.StartsWith("/"))
                                {
                                    // Interprocess commands
                                    HandleMessageCommands(url);
                                }
                                else if(!url.StartsWith(WM_PREFIX_ISSUPPORTED))
                                {
                                    var startPos = url.IndexOf("\n");
                                    string videoInfo;
                                    if (startPos<1)
                                    {
                                        videoInfo = url.Replace("\n", string.Empty);
                                    }
                                    else
                                    {
                                        videoInfo = url.Substring(startPos).Replace("\n", string.Empty);
                                        var userId = url.Substring(0,startPos);
                                        if (!string.IsNullOrEmpty(userId))
                                        {
                                            int UserIdValue;
                                            int.TryParse(userId, out UserIdValue);
                                        }
                                    }
                                    SetWorkAreaState(WorkAreaState.Download);
                                    Show();
                                    if (WindowState == WindowState.Minimized)
                                        if (WindowState == WindowState.Minimized)
                                        {
                                            WindowState = WindowState.Normal;
                                        }
                                    Download(videoInfo);
                                }
                                else if(url.Length > WM_PREFIX_ISSUPPORTED.Length)
                                {
                                    var videoUrl = url.Substring(WM_PREFIX_ISSUPPORTED.Length + 1);
                                    
                                    if (!string.IsNullOrEmpty(videoUrl))
                                    {
                                        var handler = videoUrl.GetHandlerByURL();
                                        handled = handler != null;
                                        return handler != null ? new IntPtr(1) : IntPtr.Zero;
                                    }
                                    
                                    return IntPtr.Zero;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            logger.TraceException("WndProc WM_COPYDATA", e);
                        }
                        Activate();
                        Focus();
                        break;
                    }
                case 4232:
                    logger.Trace("WndProc WM_ACTIVATE_APP");
                    Show();
                    if (WindowState == WindowState.Minimized)
                        if (WindowState == WindowState.Minimized)
                        {
                            WindowState = WindowState.Normal;
                        }
                    SetWorkAreaState(WorkAreaState.Download);
                    Activate();
                    Focus();
                    break;
                case 16:
                    if (wParam.ToInt64().Equals(Convert.ToInt64(268380317u)))
                        silentClose = true;
                    break;
            }

            return IntPtr.Zero;
        }
    }
}
