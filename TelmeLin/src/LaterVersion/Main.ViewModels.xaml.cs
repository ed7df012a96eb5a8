/*
 * Builds and wires the main window's panel view models, and moves video playback between the
 * embedded player and a separate window. Each VM property creates its view model on first read and
 * subscribes that model's events to handlers on this window, which are shared across panels. The
 * player handlers copy volume, source, duration and position between the embedded player's view
 * model and one held in _playerWindow, and store the popout state in ApplicationSettings. Burn
 * requests go to a single WindowBurning kept in _burningWindow. A static named-pipe loop waits for
 * a "showwindow" message and brings the window forward on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VD.Core.Common;
using VD.Core;
using VD.Core.AntiVirus;
using VD.Core.Feeds;
using VD.Core.Instrumentation;
using VD.Core.OperationsMgmt;
using VD.Core.OperationsMgmt.DownloadTasks;
using VD.Core.Settings;
using VD.Core.Sites;
using VD.Core.Sites.SiteManagers;
using VD.Core.Tasks;
using VD.Core.Tasks.Disc;
using VD.Core.Tasks.Song;
using VD.Core.Tasks.Video;
using LorleVia;
using LorleVia.Controls;
using LorleVia.ViewModel;
using WPFLocalization;
using MediaPlayer = LorleVia.MediaPlayer;

namespace TelmeLin
{
	/// <summary>
	/// Interaction logic for Main.xaml
	/// </summary>

	public partial class Main : Window
	{
		private App VDApp => (App)Application.Current;

		/// <summary>
		/// Forwards Return presses in the main text field to the active tab, only when that tab
		/// implements IActionTextTab; other keys, no active tab, or a tab without text support do
		/// nothing.
		/// </summary>
		private void txtMainTextField_KeyDown(object sender, KeyEventArgs e)
		{
			logger.Trace("txtMainTextField_KeyDown");
			if (ActiveActionTab == null)
				return;	
			var tab = ActiveActionTab as IActionTextTab;
			if (tab == null)
				return;

			if (e.Key == Key.Return)
			{
				(ActiveActionTab as IActionTextTab).TextFieldCompleted_Handler(sender, e);
			}
		}

		private void tabPlay_Checked(object sender, RoutedEventArgs e)
		{
			logger.Trace("tabPlay_Checked");
			SetWorkAreaState(WorkAreaState.Play);
		}

		#region <Resources> / <DataContext>

		/// <summary>
		/// Gets the ViewModel which controls the RSS feeds panel
		/// </summary>
		/// <value>The VM rss tab.</value>
		public RssPanelViewModel VMRssTab
		{
			get
			{
				// Events are subscribed only inside this null check, so repeated reads of the
				// property by bindings or code attach each handler once. Play, Download, publish
				// and settings handlers are the same ones the search panel uses.
				if (_rssPanelViewModel == null)
				{
					_rssPanelViewModel = new RssPanelViewModel();
					_rssPanelViewModel.OnNewItems += _rssPanelViewModel_OnNewItems;
					_rssPanelViewModel.OnGoBack += _rssPanelViewModel_OnGoBack;
					_rssPanelViewModel.Play += panelSearch_Play;
					_rssPanelViewModel.Download += panel_Download;
					_rssPanelViewModel.Browse += panelSearch_Browse;
					_rssPanelViewModel.PublishToFacebook += _searchPanelViewModel_PublishToFacebook;
					_rssPanelViewModel.PublishToTwitter += _searchPanelViewModel_PublishToTwitter;
					_rssPanelViewModel.OpenSettings += panel_OpenSettings;
					_rssPanelViewModel.NewDownloadTasks += panelRSS_NewDownloadTasks;
					_rssPanelViewModel.ActivityChange += panel_ActivityChange;
					_rssPanelViewModel.BrowseStarted += _rssPanelViewModel_BrowseStarted;
					_rssPanelViewModel.SelectedFeedRefreshOptionSet += _rssPanelViewModel_SelectedFeedRefreshOptionSet;
				}
				return _rssPanelViewModel;
			}
		}

		/// <summary>
		/// Maps the selected feed's flags to a mode name; later checks overwrite earlier ones, so
		/// AutoUpdate off always gives "Disabled". Example: AutoDownload true and AutoUpdate false
		/// gives "Disabled"; AutoDownload false and AutoUpdate true gives "AutoRefresh". Assumes
		/// SelectedGroup is set when the event fires.
		/// </summary>
		private void _rssPanelViewModel_SelectedFeedRefreshOptionSet(object sender, EventArgs e)
		{
			string selectedOption = "AutoRefresh";
			if (_rssPanelViewModel.SelectedGroup.Feed.AutoDownload)
				selectedOption = "AutoDownload";

			if ( !_rssPanelViewModel.SelectedGroup.Feed.AutoUpdate )
				selectedOption = "Disabled";

			panelRSS.SetSelectedFeedMode(selectedOption);
		}

		/// <summary>
		/// A new browse resets the RSS panel scroll first, then calls SetEndScrollAction on the
		/// panel for the new results.
		/// </summary>
		private void _rssPanelViewModel_BrowseStarted(object sender, EventArgs e)
		{
			panelRSS.ResetScroll();
			panelRSS.SetEndScrollAction();
		}

		

		void _rssPanelViewModel_OnNewItems(object sender, EventArgs e)
		{
			// BeginInvoke queues the badge update on the window's dispatcher, so the UI changes
			// run on the UI thread whatever thread raises OnNewItems, and the raiser does not
			// wait.
			Dispatcher.BeginInvoke(new System.Action(() =>
			{
				try
				{
					// Counts IsNew items across every feed. Above 50 the badge shows "50+" (73 new
					// shows "50+", 50 shows "50"); a count of zero hides the badge. Any exception
					// in counting or updating is swallowed, leaving the badge as it was.
					int newItems = FeedsManager.Instance.FeedDescriptions.SelectMany(f => f.FeedItems).Where(x => x.IsNew == true).Count();
					if (newItems > 0)
					{
						txtNewFeeds.Text = (newItems > 50) ? "50+" : newItems.ToString();
						grdNewFeeds.Visibility = Visibility.Visible;

					}
					else
						grdNewFeeds.Visibility = Visibility.Collapsed;
				}
				catch (Exception)
				{
				}
			}));
		}

		void _rssPanelViewModel_OnGoBack(object sender, EventArgs e)
		{
			panelRSS.ControlScroll();
		}

		/// <summary>
		/// Gets the viewmodel which controls the Search panel
		/// </summary>
		/// <value>The VM search tab.</value>
		public SearchPanelViewModel VMSearchTab
		{
			get
			{
				if (_searchPanelViewModel == null)
				{
					// Created once, like the RSS panel model; SearchStarted resets the search
					// panel scroll.
					_searchPanelViewModel = new SearchPanelViewModel();
					_searchPanelViewModel.Play += panelSearch_Play;
					_searchPanelViewModel.Download += panel_Download;
					_searchPanelViewModel.ActivityChange += panel_ActivityChange;
					_searchPanelViewModel.PublishToFacebook += _searchPanelViewModel_PublishToFacebook;
					_searchPanelViewModel.PublishToTwitter += _searchPanelViewModel_PublishToTwitter;
					_searchPanelViewModel.AddFeeds += panelSearch_AddFeeds;
					_searchPanelViewModel.BatchDownload += panelSearch_BatchDownload;
					_searchPanelViewModel.SearchStarted += _searchPanelViewModel_SearchStarted;
					_searchPanelViewModel.OpenSettings += panel_OpenSettings;
				}
				return _searchPanelViewModel;
			}
		}

		void _searchPanelViewModel_SearchStarted(object sender, EventArgs e)
		{
			panelSearch.ResetScroll();
		}

		void _searchPanelViewModel_PublishToTwitter(object sender, VD.Core.Common.EventArgs<IList<MovieInfo>> e)
		{
			// Unwraps the selected MovieInfo list from the event and passes it on; the RSS panel
			// raises these events through the same handlers.
			PublishToTwitter(e.Value);
		}

		void _searchPanelViewModel_PublishToFacebook(object sender, VD.Core.Common.EventArgs<IList<MovieInfo>> e)
		{
			PublishToFaceBook(e.Value);
		}

		public BrowserTabViewModel VMBrowserTab
		{
			get
			{
				if (_browserTabViewModel == null)
				{
					// Needs panelBrowser and the app's CacheManager, so the first read must come
					// after panelBrowser exists, or the model is built with a null panel.
					_browserTabViewModel = new BrowserTabViewModel(panelBrowser, VDApp.CacheManager);
					_browserTabViewModel.AddFeeds += panelSearch_AddFeeds;
					_browserTabViewModel.ActivityChange += panel_ActivityChange;
					_browserTabViewModel.Download += panel_Download;
					_browserTabViewModel.OpenSettings += panel_OpenSettings;
				}
				return _browserTabViewModel;
			}
		}


		public BurnerViewModel VMBurnerTab
		{
			get
			{
				if (_burnerViewModel == null)
				{
					_burnerViewModel = new BurnerViewModel();
					_burnerViewModel.InitBurning += _burnerViewModel_InitBurning;
				}
				return _burnerViewModel;
			}
		}

		public HistoryTabViewModel VMHistoryTab
		{
			get
			{
				if (_historyViewModel == null)
				{
					_historyViewModel = new HistoryTabViewModel((UserControl) panelHistory);

					// Both delegates point at Download, so history download and navigate requests
					// go through the same method.
					_historyViewModel.DownloadProc = Download;
					_historyViewModel.NavigateProc = Download;

					_historyViewModel.Download += panel_Download;
					_historyViewModel.Play += panelSearch_Play;
					_historyViewModel.AddToDVD += panel_AddToDVD;
					_historyViewModel.OpenSettings +=panel_OpenSettings;
				}
				return _historyViewModel;
			}
		}

		protected void _burnerViewModel_InitBurning(object sender, LorleVia.utils.BurningCommandEventArgs e)
		{
			// A new burn request is ignored while one is running. Otherwise the window is shown
			// before StartBurning, with a task built from the event's files, title, device, image
			// file and formats.
			if (VMWindowBurning.IsBurning)
				return;

			ShowBurningWindow();

			VMWindowBurning.StartBurning(new BurningTask(e.Files, e.DiscTitle, e.TargetDevice, e.TargetImageFile, e.VideoFormat, e.DiscFormat));
		}

		private void ShowBurningWindow()
		{
			// Reuses an open burning window; once it closes, the Closed handler clears the field
			// so the next call makes a fresh one, since WPF cannot show a window again after
			// Close. DataContext is reassigned on each call.
			if (_burningWindow == null)
			{
				_burningWindow = new WindowBurning();
				_burningWindow.Closed += _burningWindow_Closed;
			}

			_burningWindow.DataContext = VMWindowBurning;
			_burningWindow.Show();
		}

		private void _burningWindow_Closed(object sender, EventArgs e)
		{
			_burningWindow.Closed -= _burningWindow_Closed;
			_burningWindow = null;
		}

		public DownloadTabViewModel VMDownloadTab
		{
			// Not created lazily: returns the current field value, which is null until it is
			// assigned.
			get { return downloadViewModel; }
		}

		/// <summary>
		/// Gets the viewmodel which controls the Play panel
		/// </summary>
		/// <value>The VM play tab.</value>
		public PlayTabViewModel VMPlayTab
		{
			get
			{
				if (_playTabViewModel == null)
				{
					// Built over the completed operations list. The embedded player's full-screen
					// and popout events subscribed here are the only entry points to the separate
					// player window.
					_playTabViewModel = new PlayTabViewModel(CompletedOperationsManager.Instance.CompletedOperations, this);
					_playTabViewModel.Play += PlayTabViewModel_Play;
					(panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel).OnFullScreen += OnMediaFullScreenToggle;
					(panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel).OnPopout += OnMediaPopout;

					_playTabViewModel.SwitchToDownloadPanel += panelDisk_SwitchToDownloadPanel;
					_playTabViewModel.AddToDVD += panel_AddToDVD;
					_playTabViewModel.VideoCut += _playTabViewModel_VideoCut;
				}
				return _playTabViewModel;
			}
		}

		private void OnMediaPopout(object sender, EventArgs args)
		{


			// First popout: builds a bordered window with its own MediaPlayer, copies playback
			// state from the embedded player's view model, and subscribes the new model's events
			// to these handlers so the popped player can later go full screen or pop back in.
			if (_playerWindow == null)
			{
				MediaPlayer mediaPlayer = new MediaPlayer();
				_playerWindow = new Window()
				{
					WindowState = WindowState.Normal,
					WindowStyle = System.Windows.WindowStyle.SingleBorderWindow,
					Content = mediaPlayer
				};
				var oldVM = (panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel);
				var newVM = (mediaPlayer.DataContext as MediaPlayerViewModel);
				
				// Closing stops the popped player; Closed clears _playerWindow so the next popout
				// or full screen builds a new window.
				_playerWindow.Closing += _playerWindow_Closing;
				_playerWindow.Closed += _playerWindow_Closed;
				// Once the new player's media is ready, OnMediaReady sets its position again from
				// the embedded player.
				mediaPlayer.OnMediaReady += OnMediaReady;

				newVM.IsPopout = true;
				newVM.Volume = oldVM.Volume;
				newVM.MediaSource = oldVM.MediaSource;
				newVM.VideoDurationInSeconds = oldVM.VideoDurationInSeconds;
				newVM.Position = oldVM.Position;


				newVM.OnFullScreenExit += OnMediaFullScreenExit;
				newVM.OnFullScreen += OnMediaFullScreenToggle;
				newVM.OnPopout += OnMediaPopout;
				newVM.OnPopin += OnMediaPopin;

				// Pauses the embedded player before the new one starts, so only one plays, and
				// hides the embedded player layout.
				panelPlay.MediaPlayer.Pause();
				mediaPlayer.Play();

				panelPlay.SetPlayerLayout(false);
				

				ApplicationSettings.Instance.IsPlayerPopout = true;
                ApplicationSettings.Instance.Save();
				// Owner keeps the player window tied to the main window. ShowDialog blocks until
				// the player window closes, so the return after it runs only then.
				_playerWindow.Owner = this;
				_playerWindow.Background = new SolidColorBrush(Colors.Black);
				_playerWindow.ShowDialog();

				return;
			}
			else
			{
				// A window already exists, for example from full screen: mark its model as popped
				// out, persist the setting, and show the window only if it is hidden.
				MediaPlayerViewModel newVM = ((_playerWindow.Content as MediaPlayer).DataContext as MediaPlayerViewModel);
                panelPlay.SetPlayerLayout(false);
				if (newVM.IsPopout == false)
				{
					newVM.IsPopout = true;
				}
                ApplicationSettings.Instance.IsPlayerPopout = true;
                ApplicationSettings.Instance.Save();
				if (!_playerWindow.IsVisible)
					_playerWindow.ShowDialog();
			}

		}

		private void _playerWindow_Closed(object sender, EventArgs e)
		{
			_playerWindow = null;
		}

		private void _playerWindow_Closing(object sender, CancelEventArgs e)
		{
			(_playerWindow.Content as MediaPlayer).Stop();
		}

		private void OnMediaPopin(object sender, EventArgs args)
		{
			if (_playerWindow == null)
				return;

			// Reverses the popout. The position is read from the popped player before the window
			// closes, then set on the embedded player before Play or Pause, so playback resumes at
			// the same point. The embedded player plays only if the popped one was playing.
			MediaPlayer mediaPlayer = (_playerWindow.Content as MediaPlayer);
			MediaPlayerViewModel newVM = (mediaPlayer.DataContext as MediaPlayerViewModel);
			var oldVM = (panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel);
			oldVM.IsFullScreen = false;
			oldVM.Position = newVM.Position;
			newVM.IsPopout = false;
            oldVM.Volume = newVM.Volume;
			if (newVM.IsPlaying)
			{
				mediaPlayer.Pause();
				panelPlay.MediaPlayer.SetPosition(mediaPlayer.GetPosition());
				panelPlay.MediaPlayer.Play();
			}
			else
			{
				panelPlay.MediaPlayer.SetPosition(mediaPlayer.GetPosition());
				panelPlay.MediaPlayer.Pause();
			}

            panelPlay.SetPlayerLayout(true);
			// Close raises Closing, which stops the popped player, and Closed, which clears the
			// field. The explicit null assignment is repeated here.
			_playerWindow.Close();
			_playerWindow = null;

			ApplicationSettings.Instance.IsPlayerPopout = false;
            ApplicationSettings.Instance.Save();
		}

		private void OnMediaFullScreenExit(object sender, EventArgs args)
		{
			if (_playerWindow == null)
				return;

			// If the separate window was opened only for full screen (not popped out), playback is
			// handed back to the embedded player, as in pop-in, and the window closes. A
			// popped-out window just returns to a normal bordered window.
			MediaPlayer mediaPlayer = (_playerWindow.Content as MediaPlayer);

			
			MediaPlayerViewModel newVM = (mediaPlayer.DataContext as MediaPlayerViewModel);
			
			if (newVM.IsPopout == false)
			{
				var oldVM = (panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel);
				oldVM.IsFullScreen = false;
				oldVM.Position = newVM.Position;
				oldVM.Volume = newVM.Volume;
				if (newVM.IsPlaying)
				{
					mediaPlayer.Pause();
					panelPlay.MediaPlayer.SetPosition(mediaPlayer.GetPosition());
					panelPlay.MediaPlayer.Play();
				}
				else
				{
					panelPlay.MediaPlayer.SetPosition(mediaPlayer.GetPosition());
					panelPlay.MediaPlayer.Pause();
				}
				_playerWindow.Close();
				_playerWindow = null;
				return;
			}

			newVM.IsFullScreen = false;
			_playerWindow.WindowState = WindowState.Normal;
			_playerWindow.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
		}

		/// <summary>
		/// Runs when the separate player's media is ready and copies the embedded player's current
		/// position to it; does nothing once the window is gone.
		/// </summary>
		private void OnMediaReady(object sender, MediaReadyArgs args)
		{
			if (_playerWindow == null)
			{
				return;
			}
			else
			{
				MediaPlayer mediaPlayer = (_playerWindow.Content as MediaPlayer);
				mediaPlayer.SetPosition(panelPlay.MediaPlayer.GetPosition());
			}
		}

		private void OnMediaFullScreenToggle(object sender, EventArgs args)
		{

			MediaPlayer mediaPlayer = null;
			// With no separate window, builds a maximized borderless one, copying state the same
			// way as popout but with IsFullScreen instead of IsPopout. ShowDialog blocks until it
			// closes.
			if (_playerWindow == null)
			{
				mediaPlayer = new MediaPlayer();

				_playerWindow = new Window()
				{
					WindowState = WindowState.Maximized,
					WindowStyle = System.Windows.WindowStyle.None,
					Content = mediaPlayer
				};
				var oldVM = (panelPlay.MediaPlayer.DataContext as MediaPlayerViewModel);
				var newVM = (mediaPlayer.DataContext as MediaPlayerViewModel);

				_playerWindow.Closing += _playerWindow_Closing;
				_playerWindow.Closed += _playerWindow_Closed;
				mediaPlayer.OnMediaReady += OnMediaReady;
				newVM.IsFullScreen = true;
				newVM.Volume = oldVM.Volume;
				newVM.MediaSource = oldVM.MediaSource;
				newVM.VideoDurationInSeconds = oldVM.VideoDurationInSeconds;
				newVM.Position = oldVM.Position;


				newVM.OnFullScreenExit += OnMediaFullScreenExit;
				newVM.OnFullScreen += OnMediaFullScreenToggle;
				newVM.OnPopout += OnMediaPopout;
				newVM.OnPopin += OnMediaPopin;

				panelPlay.MediaPlayer.Pause();
				mediaPlayer.Play();
				_playerWindow.Owner = this;
				_playerWindow.Background = new SolidColorBrush(Colors.Black);
				_playerWindow.ShowDialog();
				return;
			}

			// An existing popped-out window is switched to full screen in place and shown only if
			// it is hidden.
			mediaPlayer = _playerWindow.Content as MediaPlayer;
			(mediaPlayer.DataContext as MediaPlayerViewModel).IsFullScreen = true;
			(mediaPlayer.DataContext as MediaPlayerViewModel).OnFullScreenExit += OnMediaFullScreenExit;
			_playerWindow.WindowState = System.Windows.WindowState.Maximized;
			_playerWindow.WindowStyle = System.Windows.WindowStyle.None;
			if (!_playerWindow.IsVisible)
				_playerWindow.ShowDialog();

		}


		void _playTabViewModel_VideoCut(object sender, EventArgs e)
		{
			// Opens the cut dialog with the conversion profile that matches the output profile
			// selected in the download panel.
			_playTabViewModel.ShowCutVideoDialog(VD.Core.VideoConversion.ConversionProfileManager.Instance.FromProfileGroup(panelDownload.SelectedOutputProfile));
		}

		private void PlayTabViewModel_Play(object sender, UrlEventArgs e)
		{
			// Null events or empty URLs are ignored. With the external player setting on, the URL
			// goes to Process.Start. Otherwise an existing local file plays in the embedded
			// player, and the view switches to Play unless the player is popped out.
			if (e != null && !string.IsNullOrEmpty(e.Url))
			{
				try
				{
					if (ApplicationSettings.Instance.IsExternalPlayer)
					{
						Process.Start(e.Url);
					}
					else
					{
						try
						{
							if (System.IO.File.Exists(e.Url))
							{
								panelPlay.MediaPlayer.Play(e.Url);
								if ( !ApplicationSettings.Instance.IsPlayerPopout )
								{
									SetWorkAreaState(WorkAreaState.Play);	
								}
							}
							else
							{
								// Anything that is not an existing file, or any error in the
								// embedded attempt, falls back to Process.Start. If that also
								// throws, the outer catch logs the error and shows a message box.
								Process.Start(e.Url);
							}
						}
						catch (Exception ex)
						{
							string err = ex.Message;
							Process.Start(e.Url);
						}
					}
				}
				catch (Exception ex)
				{
					logger.DebugException("Unable to play specified file", ex);
					WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("UnableToPlayFile"), WPFMessageBox.WPFMessageBoxButtons.OK, WPFMessageBox.WPFMessageBoxImage.Error, "");
				}
			}
		}

		#endregion

		#region <Event> handlers

		private void BurningButton_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Clicking the burning indicator reopens the progress window, but only while a burn is
			// running.
			if (VMWindowBurning.IsBurning)
			{
				ShowBurningWindow();
			}
		}
		#endregion

		private static void NamedPipeServerThread(object userToken)
		{
			// Runs forever on a worker thread that receives the main window as userToken. Each
			// pass creates an inbound pipe server, blocks until a client connects, and reads one
			// line.
			Main mainWindow = (Main)userToken;

			while (true)
			{
				try
				{
					// Disposing the pipe at the end of each pass lets the next pass create a new
					// server under the same name. An exception is logged and the loop starts a new
					// pipe.
					using (var namedPipe = new NamedPipeServerStream(NamedPipeName, PipeDirection.In))
					{
						namedPipe.WaitForConnection();
						using (var reader = new StreamReader(namedPipe))
						{
							string message = reader.ReadLine();
							// Only the exact line "showwindow" does anything; other messages are
							// read and dropped.
							if (message == "showwindow")
							{
								// Invoke runs the activation on the window's UI thread and blocks
								// this thread until it finishes.
								mainWindow.Dispatcher.Invoke(new System.Action(() =>
								{
									mainWindow.ActivateMainForm(WindowState.Normal);
								}
								));
							}
						}
					}
				}
				catch (Exception ex)
				{
					logger.Error(ex.Message);
				}
			}
		}
	}
}
