/*
 * Part of the main window class: a static constructor sets up the class logger, helper methods
 * show a one-time old-license notice and match controls by name, and small nested classes carry
 * captured state into callbacks that run later. The batch worker pauses the task manager, queues
 * every URL as a download into one folder with one profile, and then resumes it. The RTMP and
 * file-watch closures send captured data to the download panel, after checking the profile
 * selection or bringing the window back.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.VideoConversion;
using TelmeLin.FileWatcher;
using TelmeLin.Properties;
using LorleVia;
using LorleVia.Controls;
using WPFLocalization;
using MessageBox = LorleVia.MessageBox;


namespace TelmeLin
{
	public partial class Main : Window, IComponentConnector, IStyleConnector
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Main()
		{
			// The logger is assigned once, before any static member runs, so ShowOldLicenseNotice
			// can log its failures.
			log = NLog.LogManager.GetCurrentClassLogger();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ShowOldLicenseNotice()
		{
			try
			{
				if (FunctionalityManagementCore.Instance.IsOldLicense)
				{
					// Nothing happens unless the license is flagged as old. Cancel opens the
					// change-history page and any other result opens the latest-version page, both
					// with the UI culture's two-letter language code added.
					if (MessageBox.Show(LocExtension.GetString("DurationReachedAutomaticUpgradeExplanationV4"), LocExtension.GetString("WarningCapital"), WPFMessageBoxButtons.OKCancel, WPFMessageBoxImage.Asterisk) == WPFMessageBoxResult.Cancel)
					{
						Process.Start(string.Format("http://www.vendor.example/support/video-downloader/change-history?displaylanguage={0}", LocalizationManager.UICulture.TwoLetterISOLanguageName));
					}
					else
					{
						Process.Start(string.Format("http://www.vendor.example/get-latest-version/video-downloader?displaylanguage={0}", LocalizationManager.UICulture.TwoLetterISOLanguageName));
					}
					// The notice is recorded as shown after either choice and saved at once.
					ApplicationSettings.Instance.OldLicenseNotified = true;
					ApplicationSettings.Instance.Save();
				}
			}
			catch (Exception e)
			{
				// Any failure here, including a failed save, is only logged, so the caller never
				// sees an exception.
				log.TraceException("Error showing the old license notice", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsNamedControl(Control e)
		{
			// This is an exact, case-sensitive comparison of the control's Name.
			return e.Name == "menuButton";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsAlternateNamedControl(Control e)
		{
			return e.Name == "minimizeButton";
		}

		private sealed class ApplicationHistoryInitializer
		{
			public App currentApp;

			public void RunWindowCaptureInit()
			{
				currentApp.IntiWinCapSettings();
			}
		}

		private sealed class LocationMenuBuilder
		{
			public MenuItem menuItem;

			public bool MatchesTag(MenuItem mi)
			{
				// Two menu items with null tags count as a match, and boxed value tags compare by
				// value.
				return object.Equals(mi.Tag, menuItem.Tag);
			}
		}

		private sealed class ActivityToggleClosure
		{
			public bool isActive;

			public Main Owner;

			public void UpdateActivityAnimation()
			{
				if (isActive)
				{
					Owner.animActivity.Show();
				}
				else
				{
					Owner.animActivity.Hide();
				}
				Owner.UpdateActivityStoryboards();
			}
		}

		private sealed class BatchImportState
		{
			public string[] videoURLs;

			public string folderPath;
		}

		private sealed class BatchImportWorker
		{
			public BatchImportState Request;

			public VideoConversionProfile profile;

			public Main Owner;

			public void QueueDownloads()
			{
				// New tasks are added while the task manager is suspended, and it is resumed only
				// after the whole list has been queued.
				TaskManager.Instance.Suspend();
				string[] videoURLs = Request.videoURLs;
				foreach (string empty in videoURLs)
				{
					try
					{
						// Every URL gets the same target folder and conversion profile. The other
						// optional arguments are left null or false.
						Owner.panelDownload.AddDownloadTask(empty, null, false, Request.folderPath, profile, null, false);
					}
					catch (Exception e)
					{
						// A URL that fails is logged as an error and the loop moves on to the next
						// one.
						LogManager.Instance.Add(new LogItem
						{
							Type = LogItemType.Error,
							Exception = e,
							Occured = DateTime.Now,
							Description = "full download url successful parsed",
							TaskEventType = TaskEventType.NA
						});
					}
				}
				TaskManager.Instance.Resume();
			}
		}

		private sealed class CountryMenuFilter
		{
			public string countryNameStartsWith;

			public bool MatchesCountryPrefix(MenuItem mi)
			{
				// The Header must be a string for this cast. The match is a case-sensitive,
				// culture-sensitive prefix test.
				return ((string)mi.Header).StartsWith(countryNameStartsWith);
			}
		}

		private sealed class RtmpCaptureClosure
		{
			public Main Owner;

			public string rtmpdumpParameters;

			public RtmpCapturedData rtmpCapturedData;

			public bool showFileDialog;

			public string path;

			public void StartRtmpDownload()
			{
				// The selected profile group is turned into a conversion profile. With nothing
				// selected, a warning is shown and no task is added.
				if (Owner.outputProfilesControl.SelectedItem != null)
				{
					Owner.panelDownload.AddCapturedRtmpDownloadTask(rtmpdumpParameters, rtmpCapturedData, showFileDialog, path, ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)Owner.outputProfilesControl.SelectedItem));
				}
				else
				{
					MessageBox.Show(LocExtension.GetString("PoorSelectConversionTypeV3"), LocExtension.GetString("WarningCapital"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Hand);
				}
			}
		}

		private sealed class FileWatchClosure
		{
			public Main Owner;

			public FileWatcherEventArgs Args;

			public void ShowAndDownload()
			{
				Owner.SwitchWorkArea(WorkAreaState.Main);
				Owner.Show();
				// A minimized window is set back to Normal before the download starts.
				if (Owner.WindowState == System.Windows.WindowState.Minimized && Owner.WindowState == System.Windows.WindowState.Minimized)
				{
					Owner.WindowState = System.Windows.WindowState.Normal;
				}
				// The page URL is placed in the panel's URL field and then passed to Download.
				Owner.panelDownload.Url = Args.PageUrl;
				Owner.Download(Args.PageUrl);
			}
		}
	}
}
