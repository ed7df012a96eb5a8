/*
 * Handles requests that other processes send to the main window through Windows messages, and the
 * window's menu, button and keyboard handlers. A WM_COPYDATA text payload is routed to one of
 * three paths: '/'-separated file and url arguments, a single link to download, or an "#exists#"
 * probe that replies whether any download handler accepts a link. The other handlers switch work
 * areas, run batch import, report bugs and refresh registration-dependent menus. They also resize
 * the events list row and sidebar column of grdMain, scroll the sidebar, and save window geometry.
 * Much of the layout state lives in the shared ApplicationSettings instance, so settings values
 * and the grid's rows and columns stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using LorleVia;
using System.Windows.Threading;
using LorleVia.SideContent;
using LorleVia.WorkContent;
using WPFLocalization;
using VD.Core.ErrorManagement;
using VD.Core.Video;
using VD.Core.Tasks;
using Utils = VD.Core.Utils;
using System.Threading;
using System.IO;
using VD.Core.VideoConversion;
using System.Diagnostics;
using System.Windows.Input;
using System.Runtime.InteropServices;
using VD.Core.Settings;
using System.Windows.Media.Animation;
using LorleVia.VideoEvents;
using LorleVia.Controls;
using System.Runtime.CompilerServices;
using System.Collections;
using VD.Core;
using RalveVo;
using VD.Core.Updates;

namespace TelmeLin
{
    public partial class Main : Window
    {
        #region UI controls event handlers

        /// <summary>
        /// Window message hook. Its return value is the reply to the sending process: 1 when a
        /// probed link has a download handler, zero in every other case. It sets handled only for a
        /// probe with a non-empty link, so all other messages still reach later hooks.
        /// </summary>
        private IntPtr HandleInstanceMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // WM_COPYDATA, the standard Win32 message for passing a block of bytes between
            // processes; cbData holds the block's length in bytes.
            const int WmCopyData = 0x004A;
            const int WmShowApp = 4232;

            if (msg == WmCopyData)
            {
                log.Trace("Received video file links from external process");
                Win32.COPYDATASTRUCT copyData = (Win32.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.COPYDATASTRUCT));
                String unicodeContent = Marshal.PtrToStringUni(copyData.lpData, (int)(copyData.cbData / 2));
                try
                {
                    // Reads the payload as ANSI text, which stops at the first null byte.
                    string content = Marshal.PtrToStringAnsi(copyData.lpData);
                    try
                    {
                        // Trims the text to cbData characters, since ANSI uses one byte per
                        // character. If the text is already shorter, Remove throws and the empty
                        // catch keeps it as is: with cbData 12 and the text "abc", Remove(12)
                        // throws and "abc" stays.
                        content = content.Remove(copyData.cbData);
                    }
                    catch
                    {
                    }
                    
                    // A "#!#" payload is parsed as arguments. The tag stays in the string, but
                    // after splitting on '/' it forms its own first segment, which matches neither
                    // "file=" nor "url=" and is ignored: "#!#/file=a.mp4" yields only a.mp4.
                    if (content.StartsWith("#!#"))
                    {
                        EnqueueFromCommandLine(content);
                    }
                    else
                    {
                        string url;
                        // Any payload that is not a probe is treated as a link to download.
                        if (!content.StartsWith("#exists#"))
                        {
                            // An index below 1 means the "*url*" marker is missing or sits at the
                            // very start; in both cases the whole payload, minus any "#file#"
                            // tags, becomes the link.
                            int urlIndex = content.IndexOf("*url*");
                            if (urlIndex < 1)
                            {
                                url = content.Replace("#file#", string.Empty);
                            }
                            else
                            {
                                url = content.Substring(urlIndex).Replace("*url*", string.Empty);
                                string prefix = content.Substring(0, urlIndex);
                                if (!string.IsNullOrEmpty(prefix))
                                {
                                    int prefixValue;
                                    int.TryParse(prefix, out prefixValue);
                                }
                            }

                            // The Downloads area is shown and the window made visible before the
                            // link is put into the download panel and queued.
                            SwitchWorkArea(WorkAreaState.Downloads);
                            Show();
                            if (WindowState == WindowState.Minimized && WindowState == WindowState.Minimized)
                            {
                                WindowState = WindowState.Normal;
                            }
                            panelDownload.Url = url;
                            Download(url);
                        }
                        else if (content.Length > "#exists#".Length)
                        {
                            // Probe request: the sender asks whether any handler supports a link.
                            // The link starts directly after the "#exists#" tag.
                            url = content.Substring("#exists#".Length);
                            // A payload of exactly "#exists#" fails the length test above, gets no
                            // reply value and falls through to window activation like a download
                            // request.
                            if (!string.IsNullOrEmpty(url))
                            {
                                // The handler is looked up only to answer the probe; nothing is
                                // queued and the window is not activated on this path.
                                VideoDownloadHandler handler = VideoDownloadExtension.GetHandlerByURL(url);
                                handled = (handler != null);
                                return (handler != null) ? (IntPtr)1 : IntPtr.Zero;
                            }
                            return IntPtr.Zero;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure is logged and swallowed, so the window is still activated
                    // below.
                    log.TraceException("Error when parsing content sent from external process", ex);
                }

                // Reached after command-line and download payloads and after parse errors; a probe
                // with a non-empty link has already returned.
                Activate();
                Focus();
            }
            else if (msg == WmShowApp)
            {
                // This message carries no data; it only restores the window, shows the Downloads
                // area and gives it focus.
                log.Trace("Received plugin request to show app");
                Show();
                if (WindowState == WindowState.Minimized && WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;
                }
                SwitchWorkArea(WorkAreaState.Downloads);
                Activate();
                Focus();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Splits the argument string on '/' and handles each segment by its prefix. "file=" values
        /// are gathered and queued together for conversion, "url=" values are passed one at a time
        /// to HandleOutputArgument, and segments with any other prefix are skipped. A null or empty
        /// string does nothing.
        /// </summary>
        private void EnqueueFromCommandLine(String url)
        {
            if (String.IsNullOrEmpty(url))
            {
                return;
            }
            string[] urls = url.Split('/');
            App app = (App)Application.Current;

            IList<string> fileToConvert = new List<string>();
            foreach (string item in urls)
            {
                if (item.StartsWith("file="))  //then this is a file name
                {
                    string fileName = item.Substring("file=".Length);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        fileName = fileName.Trim();
                        // One pair of surrounding double quotes is stripped, so a quoted name such
                        // as file="a b.mp4" yields a b.mp4.
                        if (!string.IsNullOrEmpty(fileName) && fileName.StartsWith("\"") && fileName.EndsWith("\""))
                        {
                            fileName = fileName.Substring(1, fileName.Length - 2);
                        }
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            fileToConvert.Add(fileName);
                        }
                    }
                }
                else if (item.StartsWith("url="))
                {
                    string text = item.Substring("url=".Length);
                    if (!string.IsNullOrEmpty(text))
                    {
                        text = text.Trim();
                        if (!string.IsNullOrEmpty(text) && text.StartsWith("\"") && text.EndsWith("\""))
                        {
                            text = text.Substring(1, text.Length - 2);
                        }
                        if (!string.IsNullOrEmpty(text))
                        {
                            HandleOutputArgument(text);
                        }
                    }
                }
            }
            // All gathered files go to the task manager in one call, using the profile group
            // currently selected in outputProfilesControl. When no file segment was found, nothing
            // is queued.
            if (fileToConvert.Count > 0)
            {
                TaskManager.Instance.AddConversionTasks(fileToConvert.ToArray<string>(), ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)this.outputProfilesControl.SelectedItem));
            }
        }

        private void HandleOutputArgument(string argument)
        {
        }

        private void OnDownloadsAreaClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Play list button clicked");
            SwitchWorkArea(WorkAreaState.PlayList);
        }

        private void OnMinimizeClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Minimize button clicked");
            WindowState = WindowState.Minimized;
        }

        private void OnSettingsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Hiding main window to tray");
            HideToTray();
        }

        /// <summary>
        /// Batch import reads BatchDownload.txt from the executable's folder, one link per line,
        /// and asks for a target folder. The links, folder and currently selected profile then go
        /// to a BatchImportWorker. If the file is missing, a warning is added to the event log list
        /// instead.
        /// </summary>
        private void OnBatchFileImportClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Batch file import clicked");
            if (LorleVia.MessageBox.Show(LocExtension.GetString("BatchImportPrompt"), LocExtension.GetString("BatchImportTitle"), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Error) == WPFMessageBoxResult.No)
            {
                // StartupPath is the folder containing the running executable, so the batch file
                // must be placed beside it.
                string batchFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "BatchDownload.txt");
                if (File.Exists(batchFile))
                {
                    BatchImportState state = new BatchImportState();
                    state.videoURLs = File.ReadAllLines(batchFile);
                    BrowseButton browseButton = new BrowseButton();
                    System.Windows.Forms.DialogResult result = browseButton.GetFolder(null, out state.folderPath);
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // The task manager is suspended only while the worker is built and its
                        // thread started. The finally block resumes it even if that setup throws,
                        // and the handler does not wait for the thread to finish.
                        TaskManager.Instance.Suspend();
                        try
                        {
                            BatchImportWorker worker = new BatchImportWorker();
                            worker.Request = state;
                            worker.Owner = this;
                            worker.profile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)this.outputProfilesControl.SelectedItem);
                            // QueueDownloads runs on its own thread, so reading and queuing a long
                            // link list does not block the UI thread.
                            Thread thread = new Thread(new ThreadStart(worker.QueueDownloads));
                            thread.Start();
                        }
                        finally
                        {
                            TaskManager.Instance.Resume();
                        }
                    }
                }
                else
                {
                    // A missing batch file shows up as a warning entry in the events list, not as
                    // a dialog.
                    VD.Core.ErrorManagement.LogManager.Instance.Add(new LogItem()
                    {
                        Type = LogItemType.Warning,
                        Description = LocExtension.GetString("BatchImportFileMissing")
                    });
                }
            }
        }

        private void OnLicenseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Show registration window");
            new WindowLicense()
            {
                Owner = this
            }.ShowDialog();
            // Menus are refreshed after the license dialog closes, because registration may have
            // changed while it was open.
            RefreshRegistrationMenus();
        }

        /// <summary>
        /// Recomputes which menu items are enabled from registration status and feature
        /// availability, then updates the version label. Register is enabled for !registered
        /// &amp;&amp; !available, and PlusSupport for registered || available, which is exactly the
        /// negation. So exactly one of the two is enabled at any time. History, proxy and scheduler
        /// items need both registration and their own feature to be available.
        /// </summary>
        private void RefreshRegistrationMenus()
        {
            log.Trace("Checking application functionality");
            RegisterMenuItem.IsEnabled = (!FunctionalityManagementCore.Instance.IsRegistered && !FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Registration, false, null));
            PlusSupport.IsEnabled = (FunctionalityManagementCore.Instance.IsRegistered || FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Registration, false, null));
            EnableHistoryMenuItem.IsEnabled = (FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.HistoryManagement, false, null));
            EnableProxyMenuItem.IsEnabled = (FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Proxy, false, null));
            EnableSchedulerMenuItem.IsEnabled = (FunctionalityManagementCore.Instance.IsRegistered && FunctionalityManagementCore.Instance.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Scheduler, false, null));
            UpdateVersionLabel();
        }

        /// <summary>
        /// With no newer version, the bug report window opens directly. With a newer version, a
        /// prompt shows the current and latest versions: Yes opens the report and any other answer
        /// starts the update. The wait cursor is reset in finally even if the version check throws.
        /// </summary>
        private void OnReportBugClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Report button clicked");
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                bool updateAvailable = IsNewerVersionAvailable();
                if (!updateAvailable || LorleVia.MessageBox.Show(LocExtension.GetString("PleaseCorrectExceptionPrompt"), string.Format(LocExtension.GetString("ReportMessage"), WindowAbout.ShortVersion, GetLatestVersion()), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question) == WPFMessageBoxResult.Yes)
                {
                    ShowReportABugWindow();
                }
                else
                {
                    StartUpdate(true);
                }
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void ShowReportABugWindow()
        {
            new ReportABug()
            {
                Owner = this
            }.ShowDialog();
        }

        private void OnMainWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The first branch needs both Shift and Control and lets other modifiers such as Alt
            // be held too. The else branch needs Control alone, so Ctrl+Shift+S toggles the
            // scheduler item and never opens Settings.
            if ((e.KeyboardDevice.Modifiers & System.Windows.Input.ModifierKeys.Shift) != System.Windows.Input.ModifierKeys.None && (e.KeyboardDevice.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control)
            {
                System.Windows.Input.Key key = e.Key;
                switch (key)
                {
                    case System.Windows.Input.Key.P:
                        // Only the checked state of the menu items changes here. Their own
                        // handlers, wired elsewhere, react to the change.
                        EnableProxyMenuItem.IsChecked = !EnableProxyMenuItem.IsChecked;
                        break;
                    case System.Windows.Input.Key.S:
                        EnableSchedulerMenuItem.IsChecked = !EnableSchedulerMenuItem.IsChecked;
                        break;
                    case System.Windows.Input.Key.H:
                        EnableHistoryMenuItem.IsChecked = !EnableHistoryMenuItem.IsChecked;
                        break;
                }
            }
            else if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.A:
                        SwitchWorkArea(WorkAreaState.Downloads);
                        break;
                    case System.Windows.Input.Key.B:
                        SwitchWorkArea(WorkAreaState.BatchConversion);
                        break;
                    case System.Windows.Input.Key.D:
                        SwitchWorkArea(WorkAreaState.PlayList);
                        break;
                    case System.Windows.Input.Key.F:
                        SwitchWorkArea(WorkAreaState.GrabFrame);
                        break;
                    case System.Windows.Input.Key.H:
                        SwitchWorkArea(WorkAreaState.History);
                        break;
                    case System.Windows.Input.Key.R:
                        // Ctrl+R writes a support report to a ZIP path the user chooses;
                        // cancelling the dialog writes nothing.
                        log.Trace("Export report requested");
                        {
                            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                            saveFileDialog.FileName = "Video Downloader Support Report";
                            saveFileDialog.Filter = "ZIP files (*.zip)|*.zip";
                            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                VideoDownloadExtension.GenerateReport(saveFileDialog.FileName);
                            }
                        }
                        break;
                    case System.Windows.Input.Key.S:
                        SwitchWorkArea(WorkAreaState.Settings);
                        break;
                    case System.Windows.Input.Key.W:
                        SwitchWorkArea(WorkAreaState.Search);
                        break;
                }
            }
            // F1 is tested outside both modifier branches, so it opens help whatever modifiers are
            // held.
            if (e.Key == System.Windows.Input.Key.F1)
            {
                Utils.OpenByShell(TextUtil.EmbedLang("http://docs.example/help/latest/xxuserxechdca.html"));
            }
        }

        private void ApplyEventsListState(EventsListStates state)
        {
            // The enum's integer value is used directly as the pixel height of grid row 4, so each
            // EventsListStates member's number sets the list's height.
            grdMain.RowDefinitions[4].Height = new System.Windows.GridLength((double)((int)state));
            switch (state)
            {
                case EventsListStates.Normal:
                    VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState = "Normal";
                    DisplayEventsListMenuItem.IsChecked = true;
                    return;
                // Hidden does not overwrite LastEventsListViewState, so showing the list again
                // restores the last Normal or Maximized state.
                case EventsListStates.Hidden:
                    DisplayEventsListMenuItem.IsChecked = false;
                    return;
                case EventsListStates.Maximized:
                    VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState = "Maximized";
                    DisplayEventsListMenuItem.IsChecked = true;
                    return;
                default:
                    return;
            }
        }

        private void OnMessageColumnHeaderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Sorting event messages");
            SortEventMessages(sender as System.Windows.Controls.GridViewColumnHeader);
        }

        private void OnMessagesListDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            log.Trace("Event list item clicked");
            LogItem logItem = this.messagesList.SelectedItem as LogItem;
            if (logItem != null)
            {
                if (logItem.Exception == null)
                {
                    // A log item without an exception shows only its description, with a warning
                    // icon for warnings and an error icon for any other type.
                    LorleVia.MessageBox.Show(LocExtension.GetString("DescriptionLabel"), logItem.Description, WPFMessageBoxButtons.Remove, (logItem.Type == LogItemType.Warning) ? WPFMessageBoxImage.Warning : WPFMessageBoxImage.Error);
                    return;
                }
                // For an FFMpegException the text also includes the conversion parameters and the
                // FFmpeg log; other exceptions show only their message.
                LorleVia.MessageBox.Show(LocExtension.GetString("FFMpegError"), (!(logItem.Exception is FFMpegException)) ? string.Format("Exception: {0}", logItem.Exception.Message) : string.Format("Exception: {0}\nParameters: {1}\n\nFFmpeg Log: {2}", new object[]
				{
					logItem.Exception.Message,
					((FFMpegException)logItem.Exception).ConversionParameters,
					((FFMpegException)logItem.Exception).FFmpegLog
				}), logItem.Description, WPFMessageBoxButtons.Remove, (logItem.Type == LogItemType.Warning) ? WPFMessageBoxImage.Warning : WPFMessageBoxImage.Error);
            }
        }

        private void OnLogsAreaClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Grab frame clicked");
            SwitchWorkArea(WorkAreaState.GrabFrame);
        }

        public void DisplayBackMessageNotify(Broadcast message, string baloonText)
        {
            // The broadcast is stored on the tray icon before the balloon is shown, so the message
            // stays attached to the icon after the balloon appears.
            this.notificationIcon().NotificationTag = message;
            this.notificationIcon().DisplayBalloonTip(message.Title, baloonText, System.Windows.Forms.ToolTipIcon.Info);
        }

        private void OnHistoryAreaClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("History button clicked");
            SwitchWorkArea(WorkAreaState.BatchConversion);
        }

        private void SaveWindowPosition(object sender, System.EventArgs e)
        {
            // Position is saved only for a normal window with both coordinates positive. A
            // minimized or maximized window, or one at Left 0, keeps the previous saved value.
            if (this.WindowState == WindowState.Normal && this.Left > 0.0 && this.Top > 0.0)
            {
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowPosLeft = this.Left;
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowPosTop = this.Top;
            }
        }

        private void OnWorkAreaMenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            log.Trace("Switching work area");
            // The menu item's Tag must name a WorkAreaState member; case is ignored. A null or
            // unknown tag makes Enum.Parse throw an ArgumentException or its subclass
            // ArgumentNullException, which is swallowed, so the current area stays.
            string tag = ((System.Windows.Controls.MenuItem)sender).Tag as string;
            try
            {
                object area = Enum.Parse(typeof(WorkAreaState), tag, true);
                SwitchWorkArea((WorkAreaState)area);
            }
            catch (ArgumentException)
            {
            }
        }

        private bool ReadEventsListVisible()
        {
            return VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList;
        }

        /// <summary>
        /// The new flag is stored first, then the layout is rebuilt from settings. Showing the list
        /// restores the saved Normal or Maximized state by name, and hiding collapses the row.
        /// </summary>
        private void ApplyEventsListVisible(bool value)
        {
            VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList = value;
            if (VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList)
            {
                this.ApplyEventsListState((EventsListStates)Enum.Parse(typeof(EventsListStates), VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState, true));
                return;
            }
            this.ApplyEventsListState(EventsListStates.Hidden);
        }

        private bool ReadSidebarVisible()
        {
            return VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar;
        }

        private void ApplySidebarVisible(bool value)
        {
            VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar = value;
            this.DisplaySidebarListMenuItem.IsChecked = VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar;
            // The sidebar is column 0 of grdMain: 93 pixels wide when shown and 0 when hidden,
            // with the menu check mark kept in step with the setting.
            this.grdMain.ColumnDefinitions[0].Width = new System.Windows.GridLength(VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar ? 93.0 : 0.0);
        }

        private void OnEventsListMenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplyEventsListVisible(((System.Windows.Controls.MenuItem)sender).IsChecked);
        }

        private void OnSidebarMenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ApplySidebarVisible(((System.Windows.Controls.MenuItem)sender).IsChecked);
        }

        /// <summary>
        /// Finds a child control of the button's parent using a predicate delegate built once and
        /// cached in a field. It treats that control as a ScrollBar and moves it up by a fifth of
        /// its Maximum, then scrolls svSideScroll to the same offset. With Maximum 500, each click
        /// moves 100 units, and WPF clamps Value to the bar's range.
        /// </summary>
        private void OnScrollUpClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.DependencyObject parent = ((System.Windows.Controls.Primitives.RepeatButton)sender).Parent;
            if (isControlEnabled == null)
            {
                isControlEnabled = new Func<System.Windows.Controls.Control, bool>(IsNamedControl);
            }
            System.Windows.Controls.Control control = UIHelper.FindChild<System.Windows.Controls.Control>(parent, isControlEnabled);
            if (control != null)
            {
                System.Windows.Controls.Primitives.ScrollBar scrollBar = (System.Windows.Controls.Primitives.ScrollBar)control;
                scrollBar.Value -= scrollBar.Maximum / 5.0;
                this.svSideScroll.ScrollToVerticalOffset(scrollBar.Value);
            }
        }

        /// <summary>
        /// Mirrors the scroll-up handler with its own cached predicate, adding a fifth of Maximum
        /// each click.
        /// </summary>
        private void OnScrollDownClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.DependencyObject parent = ((System.Windows.Controls.Primitives.RepeatButton)sender).Parent;
            if (isControlVisible == null)
            {
                isControlVisible = new Func<System.Windows.Controls.Control, bool>(IsAlternateNamedControl);
            }
            System.Windows.Controls.Control control = UIHelper.FindChild<System.Windows.Controls.Control>(parent, isControlVisible);
            if (control != null)
            {
                System.Windows.Controls.Primitives.ScrollBar scrollBar = (System.Windows.Controls.Primitives.ScrollBar)control;
                scrollBar.Value += scrollBar.Maximum / 5.0;
                this.svSideScroll.ScrollToVerticalOffset(scrollBar.Value);
            }
        }

        private void SaveWindowSize(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Size is saved only while the window is in the normal state, so maximizing or
            // minimizing never replaces the stored normal size.
            if (this.Width > 0.0 && this.Height > 0.0 && this.WindowState == WindowState.Normal)
            {
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowWidth = this.Width;
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowHeight = this.Height;
            }
        }

        private void OnOpenLinkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.FrameworkElement frameworkElement = sender as System.Windows.FrameworkElement;
            // Only elements whose Tag is a string act as links; the string is passed through
            // TextUtil.EmbedLang and then opened by the shell.
            if (frameworkElement != null && frameworkElement.Tag != null && frameworkElement.Tag is string)
            {
                string uri = (string)frameworkElement.Tag;
                Utils.OpenByShell(TextUtil.EmbedLang(uri));
            }
        }

        #endregion
    }
}
