/*
 * Handles the main window's menu, keyboard and list events, and turns command strings, playlists
 * and test lists into download or conversion work. The output profile for new work is always read
 * from panelDownload.SelectedOutputProfile, and the work is handed to the shared TaskManager or to
 * a BatchDownload window. A playlist goes through DownloadPlaylist, then a BackgroundWorker's
 * DoWork and RunWorkerCompleted, and then DownloadBatch, which opens the batch window or shows an
 * empty-list notice. Window size and position, the events list state and sidebar visibility are
 * written to ApplicationSettings.Instance, and the ShowEventsList and ShowSidebar setters read
 * those settings back to lay out grdMain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace TelmeLin
{
    using UI.ViewModel;
    using LorleVia;
    using VD.Core.Instrumentation;
    using VD.Core.Tasks;
    using VD.Core.VideoConversion;
    using WPFMessageBox;
    using WPFLocalization;

    using Forms = System.Windows.Forms;
    public partial class Main: Window
    {
        /// <summary>Handles /command tokens passed to the application</summary>
        void HandleMessageCommands(string command)
        {
            // A null or empty command does nothing, so no tasks are queued.
            if (string.IsNullOrEmpty(command)) return;

            // Each token starts with a keyword followed by its value, for example "/file
            // \"C:\\a.mp4\"". Splitting on '/' gives an empty first token, which matches no branch
            // and is skipped. A value that itself contains '/' is cut at that character.
            var tokens = command.Split('/');
            var app = Application.Current as App;
            IList<string> urls = new List<string>();

            foreach (var token in tokens)
            {
                // Worked example: the token "file \"C:\\a.mp4\"" keeps " \"C:\\a.mp4\"" after the
                // keyword. Trimming and removing the outer quotes leaves C:\a.mp4, which is added
                // to urls.
                if (token.StartsWith("file"))
                {
                    string str = token.Substring("file".Length);
                    if (!String.IsNullOrEmpty(str))
                    {
                        str = str.Trim();
                        if (!string.IsNullOrEmpty(str) && str.StartsWith("\"") && str.EndsWith("\""))
                        {
                            str = str.Substring(1, str.Length - 2);
                        }

                        if (!String.IsNullOrEmpty(str))
                        {
                            urls.Add(str);
                        }
                    }
                }
                else if (token.StartsWith("profileid"))
                {
                    string id = token.Substring("profileid".Length);
                    if (!String.IsNullOrEmpty(id))
                    {
                        id = id.Trim();
                        if (!String.IsNullOrEmpty(id) && id.StartsWith("\"") && id.EndsWith("\""))
                        {
                            id = id.Substring(1, id.Length - 2);
                        }
                    }
                }
                else if (token.StartsWith("profile"))
                {
                    string profile = token.Substring("profile".Length);
                    if (!String.IsNullOrEmpty(profile))
                    {
                        profile = profile.Trim();
                        if (!String.IsNullOrEmpty(profile) && profile.StartsWith("\"") && profile.EndsWith("\""))
                        {
                            profile = profile.Substring(1, profile.Length - 2);
                        }
                    }
                }
            }

            // All collected files are queued in one call with a single conversion profile, built
            // from the download panel's current selection.
            if (urls.Count > 0)
            {
                TaskManager.Instance.AddConversionTasks(urls.ToArray(), ConversionProfileManager.Instance.FromProfileGroup(panelDownload.SelectedOutputProfile));
            }
        }

        ///<summary>Displays the Disk view when the corresponding tab is clicked</summary>
        private void tabDisk_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabDisk_Checked");
            this.SetWorkAreaState(WorkAreaState.Disk);
        }

        /// <summary>Minimizes the window</summary>
        private void MinimizeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("MinimizeMenuItem_Click");
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>Minimizes the window to the system tray</summary>
        private void MinimizeTrayMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("MinimizeTrayMenuItem_Click");
            MinimizeToTray();
        }

        /// <summary>Downloads every address of the test list into a chosen folder</summary>
        private void TestAllMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("TestAllMenuItem_Click");
            // The test run starts only when the user answers Yes; any other answer returns before
            // any file or folder is touched.
            if (MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("TestSitesMessage"),
                        WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Information) != WPFMessageBoxResult.Yes)
            {
                return;
            }

            // The list is read from TestList.txt beside the executable, one address per line.
            string testListPath = System.IO.Path.Combine(Forms.Application.StartupPath, "TestList.txt");
            if (!File.Exists(testListPath))
            {
                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem
                {
                    Type = VD.Core.ErrorManagement.LogItemType.Error,
                    Description = LocExtension.GetString("LatestVersionAlreadyInstalled")
                });
                return;
            }

            string[] videoUrls = File.ReadAllLines(testListPath);
            string folderPath;
            // The run stops here if the user cancels the folder picker.
            if (!new BrowseButton().GetFolderVista(null, out folderPath)) return;

            // This outer Suspend/Resume pair covers only the profile lookup and the thread start.
            // The finally block resumes as soon as Start returns, not when the thread finishes.
            TaskManager.Instance.Suspend();
            try
            {
                var profile = ConversionProfileManager.Instance.FromProfileGroup(panelDownload.SelectedOutputProfile);
                var testThread = new Thread(() =>
                {
                    // The worker thread suspends the task manager again for the whole loop and
                    // resumes it after the last address. A failing address is logged as Critical
                    // and the loop goes on with the next one.
                    TaskManager.Instance.Suspend();
                    foreach (var url in videoUrls)
                    {
                        try
                        {
                            downloadViewModel.AddDownloadTask(url, null, false, folderPath, profile, null, false);
                        }
                        catch (Exception ex)
                        {
                            VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem
                            {
                                Type = VD.Core.ErrorManagement.LogItemType.Critical,
                                Exception = ex,
                                Occured = DateTime.Now,
                                Description = "Download test failed",
                                TaskEventType = VD.Core.ErrorManagement.TaskEventType.None
                            });
                        }
                    }
                    TaskManager.Instance.Resume();
                });
                testThread.Start();
            }
            finally
            {
                TaskManager.Instance.Resume();
            }
        }

        /// <summary>
        /// The menu item and ShowRegisterWindow both use Register, so the license dialog and the
        /// feature refresh after it stay in one place.
        /// </summary>
        private void RegisterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("RegisterMenuItem_Click");
            Register();
        }

        /// <summary>Opens the license window and refreshes the available features</summary>
        private void Register()
        {
            // ShowDialog is modal, so SetExtendedFunctionalityAvailability runs only after the
            // license window closes. This lets any new registration show up at once in the menus.
            var licenseWindow = new WindowLicense();
            licenseWindow.Owner = this;
            licenseWindow.ShowDialog();
            SetExtendedFunctionalityAvailability();
        }

        private void ShowRegisterWindow(object delay)
        {
            // Dispatcher.Invoke runs Register on the UI thread, which the window needs, so this
            // method can be called from another thread. Invoke is synchronous, so the calling
            // thread waits until the modal dialog closes.
            Application.Current.Dispatcher.Invoke(new Action(() => Register()));
        }

        /// <summary>Enables the menu items that depend on the registration state</summary>
        private void SetExtendedFunctionalityAvailability()
        {
            logger.Trace("SetExtendedFunctionalityAvailability");
            var functionality = VD.Core.FunctionalityManagementCore.Instance;
            // RegisterMenuItem and PlusSupport are exact opposites: Register is enabled only while
            // the app is unregistered and PlusSupport is unavailable. History, Proxy and Scheduler
            // each need both registration and their own availability check.
            RegisterMenuItem.IsEnabled = !functionality.IsRegistered && !functionality.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.PlusSupport, false, null);
            PlusSupport.IsEnabled = functionality.IsRegistered || functionality.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.PlusSupport, false, null);
            EnableHistoryMenuItem.IsEnabled = functionality.IsRegistered && functionality.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.History, false, null);
            EnableProxyMenuItem.IsEnabled = functionality.IsRegistered && functionality.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.Proxy, false, null);
            EnableSchedulerMenuItem.IsEnabled = functionality.IsRegistered && functionality.CheckAvailability(VD.Core.FunctionalityManagementCore.LimitedFunctions.Scheduler, false, null);
            DisplayVersion();
        }

        /// <summary>Offers an available update or opens the bug report window</summary>
        private void ReportAProblemMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ReportAProblemMenuItem_Click");
            this.Cursor = System.Windows.Input.Cursors.Wait;
            try
            {
                // The check short-circuits: with no new version, no question is asked and the bug
                // report opens. Otherwise, answering No opens the report, and any other answer
                // starts DoUpdate.
                if (!IsNewVersionAvailable || MessageBox.Show(LocExtension.GetString("ApplicationName"), string.Format(LocExtension.GetString("BugReportNewVersionNotification"), WindowAbout.ShortVersion, LatestAvailableVersion),
                            WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question) == WPFMessageBoxResult.No)
                {
                    ReportABug();
                }
                else
                {
                    DoUpdate(true, false);
                }
            }
            finally
            {
                // Restoring the arrow cursor in finally keeps the wait cursor from sticking if the
                // update or report throws.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>Opens the bug report window</summary>
        private void ReportABug()
        {
            var reportWindow = new ReportABug();
            reportWindow.Owner = this;
            reportWindow.ShowDialog();
        }

        /// <summary>Switches between different views with hotkeys</summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {            
            // Ctrl+Shift toggles feature menu items. Plain Ctrl switches views, so Ctrl+S opens
            // Settings while Ctrl+Shift+S toggles the scheduler. The first test only needs Shift
            // and Control to be held. The second needs Control to be the only modifier.
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0 && (e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.P:
                        // Only IsChecked is flipped here. Whatever acts on the change is wired to
                        // the menu item, not to this handler.
                        this.EnableProxyMenuItem.IsChecked = !EnableProxyMenuItem.IsChecked;
                        break;
                    case Key.S:
                        this.EnableSchedulerMenuItem.IsChecked = !EnableSchedulerMenuItem.IsChecked;
                        break;
                    case Key.H:
                        this.EnableHistoryMenuItem.IsChecked = !EnableHistoryMenuItem.IsChecked;
                        break;
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.R:
                        logger.Trace("Window_KeyDown");
                        Forms.SaveFileDialog sfd = new Forms.SaveFileDialog();
                        sfd.FileName = "websites.csv";
                        sfd.Filter = "CSV files (*.csv)|*.csv";
                        // Cancelling the save dialog returns before the report is generated.
                        if (sfd.ShowDialog() != Forms.DialogResult.OK) return;
                        VD.Core.Video.VideoDownloadExtension.GenerateReport(sfd.FileName);
                        break;
                    case Key.A:
                        this.SetWorkAreaState(WorkAreaState.About); break;
                    case Key.S:
                        this.SetWorkAreaState(WorkAreaState.Settings); break;
                    case Key.W:
                        this.SetWorkAreaState(WorkAreaState.Browser); break;
                    case Key.F:
                        this.SetWorkAreaState(WorkAreaState.RSS); break;
                    case Key.H:
                        this.SetWorkAreaState(WorkAreaState.History); break;
                    case Key.D:
                        this.SetWorkAreaState(WorkAreaState.Disk); break;
                    case Key.B:
                        this.SetWorkAreaState(WorkAreaState.Burn); break;
                }
            }

            // F1 is checked apart from the modifier branches, so it opens the documentation with
            // or without modifiers held.
            if (e.Key == Key.F1)
            {
                VD.Core.Utils.OpenByShell(VD.Core.TextUtil.EmbedLang(URL_TEMPLATE_DOCUMENTATION));
            }
        }

        /// <summary>Changes the events list view between Minimized, Open and Closed</summary>
        private void SetListViewState(EventsListStates state)
        {   
            // The enum's numeric value is used directly as the row height in pixels, so each
            // EventsListStates member's value is also its height.
            grdMain.RowDefinitions[4].Height = new GridLength((double)state);
            switch (state)
            {
                case EventsListStates.Closed:
                    // Closed is stored as its lowercase name and Opened as "opened". The
                    // ShowEventsList setter parses these back case-insensitively. Minimized is not
                    // stored, so the last open or closed state is restored when the list is shown
                    // again.
                    VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState = EventsListStates.Closed.ToString().ToLower();
                    DisplayEventsListMenuItem.IsChecked = true;
                    break;
                case EventsListStates.Opened:
                    VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState = "opened";
                    DisplayEventsListMenuItem.IsChecked = true;
                    break;
                case EventsListStates.Minimized:
                    DisplayEventsListMenuItem.IsChecked = false;
                    break;
            }           
        }

        /// <summary>Sorts the events list by the clicked column</summary>
        private void SortEventsClick(object sender, RoutedEventArgs e)
        {
            logger.Trace("SortEventsClick");
            SortEventMessages(sender as GridViewColumnHeader);
        }

        /// <summary>Shows the details of an event when it is double-clicked</summary>
        private void messagesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            logger.Trace("downloadList_MouseDoubleClick");
            // A double-click on empty space or on a non-LogItem leaves SelectedItem unusable, and
            // the handler does nothing.
            var item = messagesList.SelectedItem as VD.Core.ErrorManagement.LogItem;
            if (item == null) return;

            if (item.Exception == null)
            {
                WPFMessageBoxImage icon = WPFMessageBoxImage.None;
                // Types not listed here, such as Critical, keep the None icon.
                switch (item.Type)
                {
                    case VD.Core.ErrorManagement.LogItemType.Success:
                        icon = WPFMessageBoxImage.Information;
                        break;
                    case VD.Core.ErrorManagement.LogItemType.Error:
                        icon = WPFMessageBoxImage.Exclamaition;
                        break;
                    case VD.Core.ErrorManagement.LogItemType.Warning:
                        icon = WPFMessageBoxImage.Warning;
                        break;
                }
                MessageBox.Show(LocExtension.GetString("ApplicationName"), item.Description, WPFMessageBoxButtons.OK, icon);
            }
            else
            {
                // For an FFMpegException, the message body adds the conversion parameters and the
                // FFmpeg log after the exception message. Other exceptions show only their
                // message, and the item's description is passed as an extra argument.
                MessageBox.Show(LocExtension.GetString("ApplicationName"),
                                ((item.Exception is VD.Core.FFMpegException) ? 
                                    string.Format("{0}\n{1}\n\n{2}", item.Exception.Message, (item.Exception as VD.Core.FFMpegException).ConversionParameters, (item.Exception as VD.Core.FFMpegException).FFmpegLog) : 
                                    string.Format("{0}", item.Exception.Message)),
                                item.Description,
                                WPFMessageBoxButtons.OK,
                                item.Type == VD.Core.ErrorManagement.LogItemType.Error ? WPFMessageBoxImage.Exclamaition : WPFMessageBoxImage.Information);
            }
        }

        #region Events and methods

        ///<summary>Displays the RSS view when the corresponding tab is clicked</summary>
        private void tabRss_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabRss_Checked");
            this.SetWorkAreaState(WorkAreaState.RSS);
        }

        /// <summary>Displays Back office notification balloon</summary>
        public void DisplayBackMessageNotify(RalveVo.Broadcast message, string baloonText)
        {
            // The broadcast is stored in VDApp.NotificationTag first, then the balloon shows its
            // title with the given text.
            VDApp.NotificationTag = message;
            VDApp.DisplayBalloonTip(message.Title, baloonText, Forms.ToolTipIcon.Info);
        }

        /// <summary>Displays the Burn tab when the corresponding tab toolbar option is clicked</summary>
        private void tabBurn_Checked(object sender, RoutedEventArgs e)
        {
            logger.Trace("tabBurn_Checked");
            this.SetWorkAreaState(WorkAreaState.Burn);
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Position is saved only in the Normal state and only when both coordinates are above
            // zero. Minimized or maximized positions, and positions at or left of or above the
            // screen origin, do not overwrite the last saved place.
            if (this.WindowState == WindowState.Normal && this.Left > 0 && this.Top > 0)
            {
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowPosLeft = Left;
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowPosTop = Top;
            }
        }

        #endregion

        #region Menu toolbar events



        /// <summary>Switches to the work area named by the clicked menu item's tag</summary>
        private void ViewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("ViewMenuItem_Click");            
            // The tag must name a WorkAreaState member and is matched without regard to case, for
            // example "settings" gives WorkAreaState.Settings.
            string tag = (sender as MenuItem).Tag as string;
            try
            {
                object newState = Enum.Parse(typeof(WorkAreaState), tag, true);
                SetWorkAreaState((WorkAreaState)newState);
            }
            catch (ArgumentException)
            {
            }
        }
        #endregion

        /// <summary> Shows or hides the Events view box </summary>
        private bool ShowEventsList
        {
            get { return VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList; }
            set
            {                
                // The setting is written before the layout is changed, and the branch below reads
                // it back.
                VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList = value;
                
                if (VD.Core.Settings.ApplicationSettings.Instance.DisplayEventsList)
                {
                    // Showing the list restores the last stored open or closed state. Hiding it
                    // always minimizes the row without touching the stored state.
                    SetListViewState((EventsListStates)Enum.Parse(typeof(EventsListStates), VD.Core.Settings.ApplicationSettings.Instance.LastEventsListViewState, true));
                }
                else
                {
                    SetListViewState(EventsListStates.Minimized);
                }
            }
        }

        /// <summary>Shows or hides main window sidebar</summary>
        private bool ShowSidebar
        {
            get { return VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar; }
            set
            {
                VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar = value;
                DisplaySidebarListMenuItem.IsChecked = VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar;
                // The sidebar is grid column 0: 93 pixels when shown and 0 when hidden.
                grdMain.ColumnDefinitions[0].Width = new GridLength(VD.Core.Settings.ApplicationSettings.Instance.DisplaySidebar ? 93 : 0.0);
            }
        }

        /// <summary>Toggles Events view box when its menu item is clicked</summary>
        private void DisplayEventsListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ShowEventsList = (sender as MenuItem).IsChecked;
        }

        /// <summary>Toggles main window sidebar when its menu item is clicked</summary>
        private void DisplaySidebarListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ShowSidebar = (sender as MenuItem).IsChecked;
        }

        /// <summary>Scrolls the sidebar up</summary>
        private void btnSideScrollUp_Click(object sender, RoutedEventArgs e)
        {
            // The scroll bar is looked up by name under the clicked button's parent. If it is not
            // found, the click does nothing.
            var vsb = UI.UIHelper.FindChild<Control>((sender as RepeatButton).Parent, (control) =>  { return control.Name == "vsbSideScroll"; });
            if (vsb != null)
            {
                var sb = (System.Windows.Controls.Primitives.ScrollBar)vsb;
                // Each click moves a fifth of the scroll range. With Maximum 500 the step is 100,
                // and the scroll bar keeps Value within its range, so repeated clicks stop at the
                // top. The ScrollViewer is then moved to the same value.
                sb.Value -= sb.Maximum / 5.0;
                svSideScroll.ScrollToVerticalOffset(sb.Value);
            }
        }

        /// <summary>Scrolls the sidebar down</summary>
        private void btnSideScrollDown_Click(object sender, RoutedEventArgs e)
        { 
            var vsb = UI.UIHelper.FindChild<Control>((sender as RepeatButton).Parent, (control) => { return control.Name == "vsbSideScroll"; });
            if (vsb != null)
            {
                var sb = (System.Windows.Controls.Primitives.ScrollBar)vsb;                
                // Same step as scrolling up, in the other direction. With Maximum 500, Value goes
                // from 400 to 500 and stays there on later clicks.
                sb.Value += sb.Maximum / 5.0;
                svSideScroll.ScrollToVerticalOffset(sb.Value);
            }
        }

        /// <summary>Remembers window size on file</summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size is saved only in the Normal state, so maximizing or minimizing does not
            // overwrite the last restored size.
            if (this.Width > 0 && this.Height > 0 && this.WindowState == WindowState.Normal)
            {
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowWidth = this.Width;
                VD.Core.Settings.ApplicationSettings.Instance.LastWindowHeight = this.Height;
            }
        }

        /// <summary>
        /// The menu item's Tag holds an address template. EmbedLang fills in the language before
        /// the shell opens it, and items without a string tag are ignored.
        /// </summary>
        private void NavigateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                if (fe.Tag != null && fe.Tag is string)
                {
                    VD.Core.Utils.OpenByShell(VD.Core.TextUtil.EmbedLang(fe.Tag as string));
                }
            }
        }

        /// <summary>
        /// The down button's visibility controls both grid rows 0 and 2 of its parent. Both are
        /// collapsed to zero together or restored to 26 pixels together. The parent is cast to
        /// Grid, so this handler expects to sit inside one.
        /// </summary>
        private void btnSideScrollDown_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe != null)
            {
                if (fe.IsVisible == false)
                {
                    ((Grid)fe.Parent).RowDefinitions[0].Height = new GridLength(0);
                    ((Grid)fe.Parent).RowDefinitions[2].Height = new GridLength(0);
                }
                else
                {
                    ((Grid)fe.Parent).RowDefinitions[0].Height = new GridLength(26);
                    ((Grid)fe.Parent).RowDefinitions[2].Height = new GridLength(26);
                }
            }
        }

        /// <summary>
        /// The context menu Copy item and Ctrl+C on the list share CopySelectedActions.
        /// </summary>
        private void MenuContextItemCopy_Click(object sender, RoutedEventArgs e)
        {
            CopySelectedActions();
        }

        /// <summary>Copies the contents of the selected events to the clipboard</summary>
        private void CopySelectedActions()
        {
            var sb = new StringBuilder();
            foreach (var o in messagesList.SelectedItems)
            {
                // Each selected event is written on its own line using its ToString text, in
                // selection order.
                sb.AppendLine(o.ToString());
            }
            Clipboard.SetText(sb.ToString());
        }

        private void messagesList_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C with no other modifier copies the selection.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
            {
                CopySelectedActions();
            }
        }

        private void messagesList_LayoutUpdated(object sender, EventArgs e)
        {
            // This runs on every layout pass and stretches column 2 to fill the rest of the list.
            // For example, ActualWidth 600 with columns of 100 and 150 gives 348. Widths of zero
            // or less are skipped.
            var view = messagesList.View as GridView;
            if (view != null)
            {
                var width = messagesList.ActualWidth - view.Columns[0].ActualWidth - view.Columns[1].ActualWidth - 2;
                if (width > 0)
                {
                    view.Columns[2].Width = width;
                }
            }
        }

        private void ExportSettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new ExportSettingsWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private void ImportSettingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var window = new ImportSettingsWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private void mnuDevIP_Click(object sender, RoutedEventArgs e)
        {
            string ip = VD.Core.Common.Ip2coutry.PublicIpAddress;
            // When no public address is found, the country lookup is skipped and "Not detected" is
            // shown next to an empty IP.
            string country = "Not detected";
            if (!string.IsNullOrEmpty(ip))
            {
                country = VD.Core.Common.Ip2coutry.Ip2Country(ip);
            }
            MessageBox.Show(LocExtension.GetString("ApplicationName"),
                    string.Format("IP: {0}\nLocation: {1}", ip, country),
                    WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
        }

        private void setCursorSafe(Cursor cursor)
        {
            logger.Trace("SetCursorSafe");
            // This only sets the cursor and traces the call. It has no thread marshalling of its
            // own.
            this.Cursor = cursor;
        }

        /// <summary>Opens the batch download window for the given addresses</summary>
        private void DownloadMultipleUrls(List<string> urls)
        {
            // The wait cursor is set first, and finally restores the arrow even when DownloadBatch
            // throws. The empty catch swallows that exception.
            setCursorSafe(System.Windows.Input.Cursors.Wait);
            try
            {
                DownloadBatch(urls, panelDownload.SelectedOutputProfile);
            }
            catch
            {
            }
            finally
            {
                setCursorSafe(System.Windows.Input.Cursors.Arrow);
            }
        }

        /// <summary>Extracts the videos of a playlist in the background</summary>
        private void DownloadPlaylist(string url, VD.Core.Video.PlaylistDownloadHandler handler)
        {
            setCursorSafe(System.Windows.Input.Cursors.Wait);
            try
            {
                // handler.Type is created by reflection, so it needs a public parameterless
                // constructor and must implement IPlaylistDownloader, or the cast fails.
                var playlistDownloader = (VD.Core.Video.IPlaylistDownloader)Activator.CreateInstance(handler.Type);
                var playlistGetter = new BackgroundWorker();
                playlistGetter.DoWork += BwPlaylistGetter_DoWork;
                playlistGetter.RunWorkerCompleted += BwPlaylistGetter_RunWorkerCompleted;
                playlistGetter.WorkerSupportsCancellation = true;
                playlistGetter.WorkerReportsProgress = true;
                // The downloader and the address travel as one object array.
                // BwPlaylistGetter_DoWork reads index 0 as the downloader and index 1 as the
                // address, so the order must match.
                object[] arguments = new object[] { playlistDownloader, url };
                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem
                {
                    Type = VD.Core.ErrorManagement.LogItemType.Warning,
                    Occured = DateTime.Now,
                    TaskEventType = VD.Core.ErrorManagement.TaskEventType.None,
                    Description = "Extracting playlist videos. Please, wait..."
                });
                // The wait cursor set above stays on until RunWorkerCompleted restores it.
                playlistGetter.RunWorkerAsync(arguments);
            }
            catch
            {
            }
        }

        private void BwPlaylistGetter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker was started from the UI thread, so BackgroundWorker raises this event
            // there, and the cursor and log can be touched directly.
            setCursorSafe(System.Windows.Input.Cursors.Arrow);
            VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem
            {
                Type = VD.Core.ErrorManagement.LogItemType.Success,
                Occured = DateTime.Now,
                TaskEventType = VD.Core.ErrorManagement.TaskEventType.None,
                Description = "Playlist videos extraction finished"
            });
            // If DoWork threw, the result is ignored and urls is null. DownloadBatch then shows
            // the empty-playlist notice instead of a batch window.
            var urls = e.Error == null ? e.Result as List<string> : null;
            DownloadBatch(urls, panelDownload.SelectedOutputProfile);
        }

        private void BwPlaylistGetter_DoWork(object sender, DoWorkEventArgs e)
        {
            var playlistDownloader = (e.Argument as object[])[0] as VD.Core.Video.IPlaylistDownloader;
            string url = (e.Argument as object[])[1] as string;
            // This runs on the worker thread and must not touch UI controls. The item list is
            // copied into a List so that RunWorkerCompleted can read it as List<string>.
            List<string> urls = playlistDownloader.GetPlaylistItems(url, false).ToList();
            e.Result = urls;
        }

        private void panelSearch_BatchDownload(object sender, BatchDownloadEventArgs e)
        {
            logger.Trace("panelSearch_BatchDownload");
            // Search results take the same batch path as playlists, with the download panel's
            // current profile.
            DownloadBatch(e.Urls, panelDownload.SelectedOutputProfile);
        }

        /// <summary>Shows the batch download window, or a notice when there is nothing to download</summary>
        private void DownloadBatch(IList<string> urls, LorleVia.Controls.ProfileGroup conversionProfile)
        {
            // A null or empty list shows the PlayListEmpty notice. This is how a failed or empty
            // playlist extraction is reported.
            if (urls != null && urls.Count > 0)
            {
                // The batch window gets the Download method as its callback and is shown without
                // blocking, so the main window stays usable while it is open.
                var batchWindow = new BatchDownload(new BatchDownloadViewModel.Download(Download), conversionProfile);
                (batchWindow.DataContext as BatchDownloadViewModel).Urls = urls;
                batchWindow.Show();
            }
            else
            {
                MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("PlayListEmpty"),
                        WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information);
            }
        }

        /// <summary>Describes the work currently in progress</summary>
        private string GetActivityStatus()
        {
            // One line is added for each active area, in a fixed order: download, conversion and
            // burning status, then web, search and RSS activity. With nothing active, the result
            // is an empty string.
            var status = new StringBuilder();

            string downloadStatus = TaskManager.Instance.DownloadStatus;
            if (!string.IsNullOrEmpty(downloadStatus))
            {
                status.AppendLine(downloadStatus);
            }

            string conversionStatus = TaskManager.Instance.ConversionStatus;
            if (!string.IsNullOrEmpty(conversionStatus))
            {
                status.AppendLine(conversionStatus);
            }

            string burningStatus = TaskManager.Instance.BurningStatus;
            if (!string.IsNullOrEmpty(burningStatus))
            {
                status.AppendLine(burningStatus);
            }

            // The browser view model is checked for null before use, unlike the search and RSS
            // view models.
            if (_browserTabViewModel != null && _browserTabViewModel.IsActive)
            {
                status.AppendLine(LocExtension.GetString("ActivityStatusLoadingWeb"));
            }
            if (_searchPanelViewModel.IsActive)
            {
                status.AppendLine(LocExtension.GetString("ActivityStatusSearch"));
            }
            if (_rssPanelViewModel.IsActive)
            {
                status.AppendLine(LocExtension.GetString("ActivityStatusRSS"));
            }

            return status.ToString();
        }

        /// <summary>Builds a pulsing glow animation for an activity indicator</summary>
        private Storyboard InitActivityAnimation(Color color, RadioButton animationTarget)
        {
            // A zero-radius shadow is set first, so the "Effect.BlurRadius" property path has
            // something to animate.
            animationTarget.Effect = new DropShadowEffect { BlurRadius = 0, ShadowDepth = 0, Color = color };

            var storyboard = new Storyboard();
            if (storyboard.Children.Count == 0)
            {
                // The duration is 12000 ticks, or 1.2 milliseconds. With SpeedRatio 0.001 it plays
                // 1000 times slower, so each pass grows the blur from 0 to 15 over about 1.2
                // seconds and then repeats forever.
                var glow = new DoubleAnimation(0, 15, new Duration(new TimeSpan(12000)));
                glow.SpeedRatio = 0.001;
                glow.FillBehavior = FillBehavior.HoldEnd;
                glow.RepeatBehavior = RepeatBehavior.Forever;
                glow.BeginTime = new TimeSpan(0, 0, 0);
                storyboard.Children.Add(glow);
                Storyboard.SetTarget(glow, animationTarget);
                Storyboard.SetTargetProperty(glow, new PropertyPath("Effect.BlurRadius"));
            }
            // The storyboard is returned without being started; the caller decides when to begin
            // it.
            return storyboard;
        }

        /// <summary>
        /// The tooltip is rebuilt from GetActivityStatus on every hover, so it shows the work in
        /// progress at that moment.
        /// </summary>
        private void animActivity_MouseEnter(object sender, MouseEventArgs e)
        {
            ((FrameworkElement)sender).ToolTip = GetActivityStatus();
        }
    }
}
