/*
 * Runs the main window's startup, tab switching, tray hiding and shutdown, and saves and restores
 * window settings through ApplicationSettings.Instance. At startup ApplyStartupSettings restores
 * the window's bounds, culture, view menu and panels, then either hides the window to the tray or
 * restores its saved state; ScheduleStartup posts a deferred action to the dispatcher. Tab
 * handlers funnel into SwitchWorkArea, which shows one panel through SetTabPanelVisibility; that
 * call also records the active action tab and sets up the shared action button, text field and
 * profile selector. OnWindowClosing either hides to the tray or, once confirmed, disposes tasks,
 * saves settings and shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;

using TelmeLin;
using LorleVia;
using System.Windows.Threading;
using WPFLocalization;
using VD.Core;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using VD.Core.Tasks;
using VD.Core.VideoConversion;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using VD.Core.Settings;
using VD.Core.ErrorManagement;
using LorleVia;
using LorleVia.Controls;
using GAMeasurement;


namespace TelmeLin
{
	public partial class Main : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// Runs when the window is activated. It logs the event to the trace log and to LogManager,
		/// then brings the window forward unless a certain command-line switch is present or the
		/// window is not in the Normal state. DispatchStartupAction is then called in every case.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void HandleInstanceActivation(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8290));
			LogManager.Instance.Add(new LogItem{
				Type = LogItemType.Info,
				Description = LocExtension.GetString(LookupStrings.StringTable.GetString(8316)),
				Occured = DateTime.Now
			});
			string[] @as = Environment.GetCommandLineArgs();
			bool au = @as.Contains(LookupStrings.StringTable.GetString(8366));
			if (base.WindowState == WindowState.Normal && !au)
			{
				// Setting Topmost to true and straight back to false puts the window above other
				// windows without leaving it pinned there.
				base.Activate();
				base.Topmost = true;
				base.Topmost = false;
				this.Focus();
			}
			DispatchStartupAction();
		}

		/// <summary>
		/// Queues the deferred startup action on the window's dispatcher with BeginInvoke, so it
		/// runs after the current dispatcher work finishes rather than inside this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void ScheduleStartup()
		{
			Dispatcher e = base.Dispatcher;
			// The delegate is created once and kept in a static field; later calls queue the same
			// cached delegate again.
			if (Main.deferredStartupAction == null)
			{
				Main.deferredStartupAction = new Action(this.ShowOldLicenseNotice);
			}
			e.BeginInvoke(Main.deferredStartupAction, new object[0]);
		}

		/// <summary>
		/// Does nothing unless string-table flag 76 is set. Otherwise it applies saved settings in
		/// order: window bounds, version label, UI culture, the Download List work area, and then
		/// visibility.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void ApplyStartupSettings()
		{
			if (LookupStrings.StringTable.IsFlagSet(76))
			{
				Main.log.Trace(LookupStrings.StringTable.GetString(8384));
				// Bounds are restored before RestoreWindowState further down, so a window that was
				// maximised keeps its earlier normal-size bounds to return to.
				RestoreWindowPosition();
				this.lblAppVersion.Text = WindowAbout.DetailedVersion;
				this.UpdateVersionLabel();
				this.ApplyUiCulture(ApplicationSettings.Instance.Language);
				this.SwitchWorkArea(WorkAreaState.DownloadList);
				string[] e = Environment.GetCommandLineArgs();
				// With this switch the window starts hidden and out of the taskbar, and goes
				// straight to the tray instead of restoring its saved state.
				bool o = e.Contains(LookupStrings.StringTable.GetString(8424));
				this.Visibility = (o ? Visibility.Hidden : Visibility.Visible);
				base.ShowInTaskbar = !o;
				if (o)
				{
					HideToTray();
				}
				else
				{
					RestoreWindowState();
				}
				ActivityMonitor.Instance.LogUserAction(UserActions.ApplicationLaunched);
				this.clipboardTimer.IsEnabled = true;
				// Ticks the view menu item that matches the saved download-list explorer mode; a
				// mode outside the three cases leaves every item as it was.
				switch (ApplicationSettings.Instance.ActivityExplorerMode)
				{
				case ExplorerMode.Detail:
					this.mnuDetailsView.IsChecked = true;
					break;
				case ExplorerMode.Tile:
					this.mnuTilesView.IsChecked = true;
					break;
				case ExplorerMode.Content:
					this.mnuContentView.IsChecked = true;
					break;
				}
				// The saved state name is matched without regard to case; a name that is not a
				// member of EventsListStates makes Enum.Parse throw.
				this.ApplyEventsListState((EventsListStates)Enum.Parse(typeof(EventsListStates), ApplicationSettings.Instance.LastEventsListViewState, true));
				this.ApplyEventsListVisible(ApplicationSettings.Instance.DisplayEventsList);
				this.ApplySidebarVisible(ApplicationSettings.Instance.DisplaySidebar);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void UpdateVersionLabel()
		{
			this.lblAppVersion.Text = WindowAbout.DetailedVersion;
		}

		/// <summary>
		/// Sets the localisation culture from a culture name such as "de-DE". A null or empty name
		/// falls back to the culture installed with the OS; an unknown name makes the CultureInfo
		/// constructor throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void ApplyUiCulture(string e)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8442));
			if (!string.IsNullOrEmpty(e))
			{
				LocalizationManager.UICulture = new CultureInfo(e);
				return;
			}
			LocalizationManager.UICulture = CultureInfo.InstalledUICulture;
		}

		/// <summary>
		/// Shows the window again after HideToTray. The parameter gives the state to take only if
		/// the window is still minimised, so an already normal or maximised window is left as it
		/// is. The Download List is always selected, and the tray flag is then cleared.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void RestoreFromTray(WindowState e)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8472));
			base.ShowInTaskbar = true;
			this.Show();
			if (base.WindowState == WindowState.Minimized)
			{
				base.WindowState = e;
			}
			this.SwitchWorkArea(WorkAreaState.DownloadList);
			this.Activate();
			this.isHiddenToTray = false;
		}

		/// <summary>
		/// Opens the batch-download dialog modally, owned by this window. It passes the Download
		/// method as the callback and the selected profile group; if the selection is not a
		/// ProfileGroup, the group passed is null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OpenBatchDownload(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8508));
			ApplicationTrackManager.Instance.LogScreen(LookupStrings.StringTable.GetString(8540), (int)base.Width, (int)base.Height);
			BatchDownload batchDownload = new BatchDownload(new BatchDownload.Download(this.Download), this.outputProfilesControl.SelectedItem as ProfileGroup);
			batchDownload.Owner = this;
			batchDownload.ShowDialog();
		}

		/// <summary>
		/// Sets isClipboardWatching before closing; OnWindowClosing reads that flag to skip the
		/// hide-to-tray choice, so this path really exits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void ExitApplication(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8560));
			this.isClipboardWatching = true;
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OpenSettingsClick(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8600));
			this.OpenSettings(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void CheckForUpdatesClick(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8648));
			this.AutoUpdate(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void ShowAboutDialog(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8710));
			WindowAbout windowAbout = new WindowAbout();
			windowAbout.Owner = this;
			windowAbout.ShowDialog();
		}

		/// <summary>
		/// Maps a work area to the limited function that guards it. History, disk explorer, RSS and
		/// DVD burner each map to their own value; every other area, such as SearchList, maps to
		/// Downloading.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private FunctionalityManagementCore.LimitedFunctions GetLimitedFunction(WorkAreaState e)
		{
			WorkAreaState @as = e;
			FunctionalityManagementCore.LimitedFunctions result;
			if (@as != WorkAreaState.HistoryList)
			{
				if (@as != WorkAreaState.DiskFileExplorer)
				{
					if (@as != WorkAreaState.RSSList)
					{
						if (@as != WorkAreaState.DVDBurner)
						{
							result = FunctionalityManagementCore.LimitedFunctions.Downloading;
						}
						else
						{
							result = FunctionalityManagementCore.LimitedFunctions.Burner;
						}
					}
					else
					{
						result = FunctionalityManagementCore.LimitedFunctions.RSS;
					}
				}
				else
				{
					result = FunctionalityManagementCore.LimitedFunctions.Disk;
				}
			}
			else
			{
				result = FunctionalityManagementCore.LimitedFunctions.History;
			}
			return result;
		}

		/// <summary>
		/// Holds the tab that currently drives the main action button. SwitchWorkArea clears it,
		/// and SetTabPanelVisibility sets it again only when the shown panel implements IActionTab.
		/// </summary>
		protected IActionTab ActiveActionTab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.activeTab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.activeTab = value;
			}
		}

		/// <summary>
		/// Shows or hides one panel and keeps its tab button and the shared toolbar in step.
		/// Nothing happens when string-table flag 76 is not set... rather, nothing happens when
		/// flag 80 is set. Hidden is used rather than Collapsed, so hidden panels still keep their
		/// layout space.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void SetTabPanelVisibility(object e, RadioButton o, bool @as)
		{
			if (LookupStrings.StringTable.IsFlagSet(80))
			{
				return;
			}
			if (e == null && !(e is UIElement))
			{
				return;
			}
			UIElement uIElement = (UIElement)e;
			uIElement.Visibility = (@as ? Visibility.Visible : Visibility.Hidden);
			// A tab button that is not checked is set to match its panel's visibility; a button
			// that is already checked is left alone.
			if (!o.IsChecked.GetValueOrDefault() || !o.IsChecked.HasValue)
			{
				o.IsChecked = new bool?(uIElement.Visibility == Visibility.Visible);
			}
			// Only the panel being shown changes the shared controls. An IActionTab gets the
			// action button with its caption and the profile selector, and an IActionTextTab gets
			// the text field with its caption as tooltip and watermark.
			if (@as)
			{
				if (e is IActionTab)
				{
					IActionTab actionTab = (IActionTab)e;
					this.ActiveActionTab = actionTab;
					this.btnMainActionButton.Content = actionTab.MainButtonCaption;
					this.btnMainActionButton.Visibility = Visibility.Visible;
					this.outputProfilesControl.Visibility = Visibility.Visible;
				}
				else
				{
					this.btnMainActionButton.Visibility = Visibility.Hidden;
					this.outputProfilesControl.Visibility = Visibility.Hidden;
				}
				if (e is IActionTextTab)
				{
					this.txtMainTextField.Visibility = Visibility.Visible;
					this.txtMainTextField.ToolTip = ((IActionTextTab)e).TextFieldCaption;
					this.txtMainTextField.Watermark = ((IActionTextTab)e).TextFieldCaption;
					return;
				}
				this.txtMainTextField.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Switches the visible work area; does nothing unless flag 84 is set. Search, download and
		/// browser areas switch freely. The four limited areas switch only if CheckAvailability
		/// allows the matching function, and a refusal leaves the current panels showing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void SwitchWorkArea(WorkAreaState e)
		{
			if (LookupStrings.StringTable.IsFlagSet(84))
			{
				Main.log.Trace(LookupStrings.StringTable.GetString(8752));
				this.ActiveActionTab = null;
				if (e != WorkAreaState.HistoryList && e != WorkAreaState.DiskFileExplorer && e != WorkAreaState.RSSList && e != WorkAreaState.DVDBurner || FunctionalityManagementCore.Instance.CheckAvailability(this.GetLimitedFunction(e), true, this))
				{
					this.SetTabPanelVisibility(this.panelSearch, this.tabSearch, e == WorkAreaState.SearchList);
					this.SetTabPanelVisibility(this.panelDownload, this.tabDownload, e == WorkAreaState.DownloadList);
					this.SetTabPanelVisibility(this.panelBrowser, this.tabBrowser, e == WorkAreaState.InternetBrowser);
					this.SetTabPanelVisibility(this.panelHistory, this.tabHistory, e == WorkAreaState.HistoryList);
					this.SetTabPanelVisibility(this.panelDisk, this.tabDisk, e == WorkAreaState.DiskFileExplorer);
					this.SetTabPanelVisibility(this.panelRSS, this.tabRss, e == WorkAreaState.RSSList);
					this.SetTabPanelVisibility(this.panelDVD, this.tabBurn, e == WorkAreaState.DVDBurner);
					HierarchicalComboBox hierarchicalComboBox = this.outputProfilesControl;
					bool? isChecked = this.tabBurn.IsChecked;
					// The profile selector is hidden only while the burn tab is checked; any other
					// tab shows it again after SetTabPanelVisibility.
					hierarchicalComboBox.Visibility = ((!isChecked.GetValueOrDefault() || !isChecked.HasValue) ? Visibility.Visible : Visibility.Hidden);
					if (this.panelBrowser.Visibility == Visibility.Visible)
					{
						this.panelBrowser.Activate();
					}
					if (this.panelDisk.Visibility == Visibility.Visible)
					{
						// A wait cursor is shown while the disk explorer activates, and the arrow
						// cursor comes back once Activate returns.
						this.Cursor = Cursors.Wait;
						this.panelDisk.Activate();
						this.Cursor = Cursors.Arrow;
					}
				}
				else
				{
					// On refusal the download, search and browser panels are re-applied with their
					// current visibility, so the shared toolbar matches whichever of them is still
					// shown.
					this.SetTabPanelVisibility(this.panelDownload, this.tabDownload, this.panelDownload.Visibility == Visibility.Visible);
					this.SetTabPanelVisibility(this.panelSearch, this.tabSearch, this.panelSearch.Visibility == Visibility.Visible);
					this.SetTabPanelVisibility(this.panelBrowser, this.tabBrowser, this.panelBrowser.Visibility == Visibility.Visible);
				}
				// Stores the requested state in the application's resources under a string-table
				// key, so anything that looks up that resource sees the new area. This happens
				// even when the switch was refused.
				Application.Current.Resources[LookupStrings.StringTable.GetString(8788)] = e;
				if (e == WorkAreaState.DownloadList)
				{
					// Each list area has its own saved explorer mode; the view menu items are
					// re-ticked to match the area just selected. Browser and DVD areas leave the
					// menu as it was.
					this.mnuDetailsView.IsChecked = (ApplicationSettings.Instance.ActivityExplorerMode == ExplorerMode.Detail);
					this.mnuTilesView.IsChecked = (ApplicationSettings.Instance.ActivityExplorerMode == ExplorerMode.Tile);
					this.mnuContentView.IsChecked = (ApplicationSettings.Instance.ActivityExplorerMode == ExplorerMode.Content);
				}
				else if (e == WorkAreaState.SearchList)
				{
					this.mnuDetailsView.IsChecked = (ApplicationSettings.Instance.SearchExplorerMode == ExplorerMode.Detail);
					this.mnuTilesView.IsChecked = (ApplicationSettings.Instance.SearchExplorerMode == ExplorerMode.Tile);
					this.mnuContentView.IsChecked = (ApplicationSettings.Instance.SearchExplorerMode == ExplorerMode.Content);
				}
				else if (e == WorkAreaState.RSSList)
				{
					this.mnuDetailsView.IsChecked = (ApplicationSettings.Instance.RssExplorerMode == ExplorerMode.Detail);
					this.mnuTilesView.IsChecked = (ApplicationSettings.Instance.RssExplorerMode == ExplorerMode.Tile);
					this.mnuContentView.IsChecked = (ApplicationSettings.Instance.RssExplorerMode == ExplorerMode.Content);
				}
				else if (e == WorkAreaState.HistoryList)
				{
					this.mnuDetailsView.IsChecked = (ApplicationSettings.Instance.HistoryExplorerMode == ExplorerMode.Detail);
					this.mnuTilesView.IsChecked = (ApplicationSettings.Instance.HistoryExplorerMode == ExplorerMode.Tile);
					this.mnuContentView.IsChecked = (ApplicationSettings.Instance.HistoryExplorerMode == ExplorerMode.Content);
				}
				else if (e == WorkAreaState.DiskFileExplorer)
				{
					this.mnuDetailsView.IsChecked = (ApplicationSettings.Instance.DiskExplorerMode == ExplorerMode.Detail);
					this.mnuTilesView.IsChecked = (ApplicationSettings.Instance.DiskExplorerMode == ExplorerMode.Tile);
					this.mnuContentView.IsChecked = (ApplicationSettings.Instance.DiskExplorerMode == ExplorerMode.Content);
				}
				// The screen is logged under the enum member's name, for example "DownloadList",
				// together with the window size truncated to whole numbers.
				ApplicationTrackManager.Instance.LogScreen(Enum.GetName(typeof(WorkAreaState), e), (int)base.Width, (int)base.Height);
			}
		}

		/// <summary>
		/// Works out whether the download, browser, search or RSS panel is busy. It then runs the
		/// closure's animation update on the dispatcher at Render priority with Invoke, which waits
		/// for that update to finish.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void RefreshActivityStatus()
		{
			Main.ActivityToggleClosure closure = new Main.ActivityToggleClosure();
			closure.Owner = this;
			closure.isActive = this.panelDownload.IsActive || this.panelBrowser.IsActive || this.panelSearch.IsActive || this.panelRSS.IsActive;
			base.Dispatcher.Invoke(DispatcherPriority.Render, new ThreadStart(closure.UpdateActivityAnimation));
		}

		/// <summary>
		/// Starts or stops each activity animation to match its panel's IsActive; storyboards that
		/// are null are skipped. Does nothing unless flag 88 is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void UpdateActivityStoryboards()
		{
			if (LookupStrings.StringTable.IsFlagSet(88))
			{
				if (this.browserActivityStoryboard != null)
				{
					if (this.panelBrowser.IsActive)
					{
						this.browserActivityStoryboard.Begin();
					}
					else
					{
						this.browserActivityStoryboard.Stop();
					}
				}
				if (this.searchActivityStoryboard != null)
				{
					if (this.panelSearch.IsActive)
					{
						this.searchActivityStoryboard.Begin();
					}
					else
					{
						this.searchActivityStoryboard.Stop();
					}
				}
				if (this.blinkStoryboard != null)
				{
					if (this.panelRSS.IsActive)
					{
						this.blinkStoryboard.Begin();
					}
					else
					{
						this.blinkStoryboard.Stop();
					}
				}
				// The disc-burning and download animations can run only while the download panel
				// is active. Inside it, one follows IsBurningDisc and the other
				// HasActiveNonBurningTasks; otherwise both are stopped.
				if (this.panelDownload.IsActive)
				{
					if (this.burningDiscStoryboard != null)
					{
						if (TaskManager.Instance.IsBurningDisc)
						{
							this.burningDiscStoryboard.Begin();
						}
						else
						{
							this.burningDiscStoryboard.Stop();
						}
					}
					if (this.downloadActivityStoryboard != null)
					{
						if (TaskManager.Instance.HasActiveNonBurningTasks)
						{
							this.downloadActivityStoryboard.Begin();
							return;
						}
						this.downloadActivityStoryboard.Stop();
						return;
					}
				}
				else
				{
					if (this.burningDiscStoryboard != null)
					{
						this.burningDiscStoryboard.Stop();
					}
					if (this.downloadActivityStoryboard != null)
					{
						this.downloadActivityStoryboard.Stop();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OnDownloadTabChecked(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8826));
			this.SwitchWorkArea(WorkAreaState.DownloadList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OnSearchTabChecked(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8868));
			this.SwitchWorkArea(WorkAreaState.SearchList);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OnBrowserTabChecked(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8906));
			this.SwitchWorkArea(WorkAreaState.InternetBrowser);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OnHistoryTabChecked(object e, RoutedEventArgs o)
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(8946));
			this.SwitchWorkArea(WorkAreaState.HistoryList);
		}

		/// <summary>
		/// Decides between hiding to the tray and really exiting. When flag 92 is set it returns at
		/// once and the close goes ahead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void OnWindowClosing(object e, CancelEventArgs o)
		{
			if (LookupStrings.StringTable.IsFlagSet(92))
			{
				return;
			}
			Main.log.Trace(LookupStrings.StringTable.GetString(8986));
			ApplicationSettings.CloseActions defaultCloseAction = ApplicationSettings.Instance.DefaultCloseAction;
			// A plain close, not from ExitApplication, hides to the tray if the setting is
			// HideAndContinue, or if it is AskMe and the user answers No; the close is then
			// cancelled.
			if (!this.isClipboardWatching)
			{
				if (defaultCloseAction == ApplicationSettings.CloseActions.HideAndContinue || (defaultCloseAction == ApplicationSettings.CloseActions.AskMe && UI.MessageBox.Show(LocExtension.GetString(LookupStrings.StringTable.GetString(9018)), string.Format(LookupStrings.StringTable.GetString(9052), LocExtension.GetString(LookupStrings.StringTable.GetString(9076)), LocExtension.GetString(LookupStrings.StringTable.GetString(9100))), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question) == WPFMessageBoxResult.No))
				{
					o.Cancel = true;
					this.HideToTray();
				}
			}
			if (!o.Cancel)
			{
				// If tasks are still running, answering No keeps the window open. Otherwise tasks
				// are disposed and the window position, conversion profile, column layout and
				// settings are saved before shutdown.
				if (TaskManager.Instance.IsActive && UI.MessageBox.Show(LocExtension.GetString(LookupStrings.StringTable.GetString(9130)), LocExtension.GetString(LookupStrings.StringTable.GetString(9164)), WPFMessageBoxButtons.YesNo, WPFMessageBoxImage.Question) == WPFMessageBoxResult.No)
				{
					o.Cancel = true;
				}
				else
				{
					TaskManager.Instance.Dispose();
					this.SaveWindowPosition();
					this.SaveConversionProfile();
					this.panelDownload.SaveColumnsState();
					ApplicationSettings.Instance.Save();
				}
			}
			// The exit flag is reset whatever the outcome, so a cancelled exit does not make the
			// next close skip the tray choice.
			this.isClipboardWatching = false;
			if (!o.Cancel)
			{
				try
				{
					// Any exception from stopping Fiddler is swallowed, so it cannot block
					// Application.Current.Shutdown.
					FiddlerStop.StopFiddler();
				}
				catch
				{
				}
				Application.Current.Shutdown();
			}
		}

		/// <summary>
		/// Saves the left, top, width and height only in the Normal state, so a maximised or
		/// minimised window does not overwrite its restorable bounds. The state itself is saved
		/// every time; errors are only logged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void SaveWindowPosition()
		{
			try
			{
				if (base.WindowState == WindowState.Normal)
				{
					ApplicationSettings.Instance.LastWindowPosLeft = base.Left;
					ApplicationSettings.Instance.LastWindowPosTop = base.Top;
					ApplicationSettings.Instance.LastWindowWidth = base.Width;
					ApplicationSettings.Instance.LastWindowHeight = base.Height;
				}
				ApplicationSettings.Instance.LastWindowState = base.WindowState;
			}
			catch (Exception ex)
			{
				Main.log.DebugException(LookupStrings.StringTable.GetString(9214), ex);
			}
		}

		/// <summary>
		/// Applies the saved bounds only when RestoreDefaultPosition is on; exceptions from bad
		/// stored values are logged and the defaults remain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void RestoreWindowPosition()
		{
			if (ApplicationSettings.Instance.RestoreDefaultPosition)
			{
				try
				{
					base.Left = ApplicationSettings.Instance.LastWindowPosLeft;
					base.Top = ApplicationSettings.Instance.LastWindowPosTop;
					base.Width = ApplicationSettings.Instance.LastWindowWidth;
					base.Height = ApplicationSettings.Instance.LastWindowHeight;
				}
				catch (Exception ex)
				{
					Main.log.DebugException(LookupStrings.StringTable.GetString(9272), ex);
				}
			}
		}

		/// <summary>
		/// With RestoreDefaultPosition on, the saved state is applied and errors are only logged;
		/// otherwise the window always opens in the Normal state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void RestoreWindowState()
		{
			if (ApplicationSettings.Instance.RestoreDefaultPosition)
			{
				try
				{
					base.WindowState = ApplicationSettings.Instance.LastWindowState;
				}
				catch (Exception ex)
				{
					Main.log.DebugException(LookupStrings.StringTable.GetString(9342), ex);
				}
				return;
			}
			base.WindowState = WindowState.Normal;
		}

		/// <summary>
		/// Stores the identity of the selected profile group; with nothing selected, the earlier
		/// stored identity is kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void SaveConversionProfile()
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(9406));
			if (this.outputProfilesControl.SelectedItem != null)
			{
				ApplicationSettings.Instance.ConversionProfileIdentify = (this.outputProfilesControl.SelectedItem as ProfileGroup).Identity;
			}
		}

		/// <summary>
		/// Binds the profile selector to all groups and selects the stored profile. An empty
		/// identity, or one FindById cannot find, is first replaced by DEFAULT_PROFILE_ID, and the
		/// selector's DataContext follows the selected item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void LoadConversionProfiles()
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(9448));
			this.outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;
			Main.log.Trace(LookupStrings.StringTable.GetString(9476));
			if (string.IsNullOrEmpty(ApplicationSettings.Instance.ConversionProfileIdentify) || ConversionProfileManager.Instance.FindById(ApplicationSettings.Instance.ConversionProfileIdentify) == null)
			{
				ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;
			}
			this.outputProfilesControl.SelectedItem = this.outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
			this.outputProfilesControl.DataContext = this.outputProfilesControl.SelectedItem;
		}

		/// <summary>
		/// Minimises and hides the window and sets isHiddenToTray. While isStartupComplete is true
		/// the tray icon's first-time notification is shown, and the flag is then cleared so it
		/// shows only once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]

		private void HideToTray()
		{
			Main.log.Trace(LookupStrings.StringTable.GetString(9524));
			base.WindowState = WindowState.Minimized;
			base.Hide();
			if (this.isStartupComplete)
			{
				this.GetTrayIcon().ShowFirstTimeNotification();
				this.isStartupComplete = false;
			}
			this.isHiddenToTray = true;
		}

		/// <summary>
		/// Builds a folder path under the user's local application-data folder, with the folder
		/// name taken from the string table, and traces the result. The folder is not created here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]

		private string ResolveAppDataPath()
		{
			string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LookupStrings.StringTable.GetString(9556));
			Main.log.Trace(string.Format(LookupStrings.StringTable.GetString(9582), text));
			return text;
		}
	}
}
