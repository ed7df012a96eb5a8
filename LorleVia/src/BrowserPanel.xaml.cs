using System;
using System.Windows.Controls;
using VD.Core.VideoConversion;
using LorleVia.Controls;
using LorleVia.Models;
using System.Windows.Input;
using System.Resources;
using System.Diagnostics;
using VD.Core.Instrumentation;
using System.IO;
using mshtml;
using System.Threading;
using System.Windows.Navigation;
using Microsoft.Win32;
using Settings = VD.Core.Settings;

namespace LorleVia
{
	/// <summary>
	/// Interaction logic for BrowserPanel.xaml
	/// </summary>
	public partial class BrowserPanel : UserControl
	{
		#region Events

		public event EventHandler OutputProfileChanged;
		public event EventHandler UpdateRequested;

		#endregion

		#region Constructor

		public BrowserPanel()
		{
			// The emulation value is written before InitializeComponent creates browserHost, so
			// the embedded browser starts in that mode.
			int browserVersion = this.GetSystemIEVersion();
			SetWebBrowserControlVersion(browserVersion);

			InitializeComponent();

			this.outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;

			// A missing or no longer existing stored profile id is replaced by the default, so the
			// Search below has an id it can find.
			if (string.IsNullOrEmpty(Settings.ApplicationSettings.Instance.ConversionProfileIdentify) ||
				ConversionProfileManager.Instance.FindById(Settings.ApplicationSettings.Instance.ConversionProfileIdentify) == null)
			{
				Settings.ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;
			}

			this.outputProfilesControl.SelectedItem = this.outputProfilesControl.Search(Settings.ApplicationSettings.Instance.ConversionProfileIdentify);
			// The DataContext follows the selected item so the picker shows it. The setter below
			// keeps the same pair in step.
			this.outputProfilesControl.DataContext = this.outputProfilesControl.SelectedItem;

			var hook = new BrowserEventsHook(this.browserHost);
			hook.Refreshed += Hook_Refreshed;
		}

		#endregion

		#region Properties

		public ProfileGroup SelectedOutputProfile
		{
			get { return outputProfilesControl.SelectedItem as ProfileGroup; }
			set
			{
				outputProfilesControl.SelectedItem = value;
				outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
			}
		}

		#endregion

		#region Methods

		/// <remarks>http://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation</remarks>
		private void SetWebBrowserControlVersion(int ieVersion)
		{
			// Unknown versions, including the 0 returned when nothing parses, fall back to the
			// same value as IE8.
			int InternetExplorerVersion = 8888;
			switch (ieVersion)
			{
				case 8:
					// Webpages displayed in IE8 Standards mode, regardless of !DOCTYPE directive.
					InternetExplorerVersion = 8888;
					break;
				case 9:
					// Webpages containing standards-based !DOCTYPE directives are displayed in IE9 mode.
					InternetExplorerVersion = 9999;
					break;
				case 10:
					// Webpages containing standards-based !DOCTYPE directives are displayed in IE10 mode.
					InternetExplorerVersion = 10000;
					break;
				case 11:
					// Webpages containing standards-based !DOCTYPE directives are displayed in IE11 Standards mode. Default value for IE11.
					InternetExplorerVersion = 11001;
					break;
				default:
					InternetExplorerVersion = 8888;
					break;
			}
			try
			{
				// The entry is keyed by executable file name only, and it is rewritten each time a
				// panel is built. Registry failures are ignored and leave the browser's default
				// mode.
				string appName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
				appName = System.IO.Path.GetFileName(appName);
				//Set the appropriate registry key to the required IE version
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION",
									 appName, InternetExplorerVersion, RegistryValueKind.DWord);

				if (Environment.Is64BitOperatingSystem)
					Registry.SetValue("HKEY_CURRENT_USER\\Software\\Wow6432Node\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION",
									 appName, InternetExplorerVersion, RegistryValueKind.DWord);
			}
			catch { }
		}

		private int GetSystemIEVersion()
		{
			try
			{
				string keyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer";

				// Keeps the largest major number among the four values, e.g. "11.0.9600" counts as
				// 11. Values that are missing or unparsable are skipped. An exception returns 8.
				string[] switches = { "svcVersion", "svcUpdateVersion", "Version", "W2kVersion" };

				// Loop through the 4 switches looking for a valid version.
				int maxVersion = 0;
				for (int i = 0; i < switches.Length; i++)
				{
					string keyValue = Convert.ToString(Registry.GetValue(keyName, switches[i], "0"));

					if (keyValue != null)
					{
						int length = keyValue.IndexOf('.');
						if (length > 0)
						{
							keyValue = keyValue.Substring(0, length);
						}

						int res;
						if (int.TryParse(keyValue, out res))
						{
							maxVersion = Math.Max(maxVersion, res);
						}
					}
				}
				return maxVersion;
			}
			catch { return 8; }
		}

		private void btnDropDown_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// isPopupOpen tracks the state this button last set.
			dropDownPopup.IsOpen = !isPopupOpen;
			isPopupOpen = !isPopupOpen;
		}

		bool isPopupOpen = false;

		private void btnActionDownload_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// The popup is closed and the flag reset before the command runs, so the next arrow
			// click reopens it.
			this.dropDownPopup.IsOpen = false;
			isPopupOpen = false;
			(this.DataContext as ViewModel.BrowserTabViewModel).ExecuteSelectMainActionCommand("download");
		}

		private void btnActionFlash_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dropDownPopup.IsOpen = false;
			isPopupOpen = false;
			(this.DataContext as ViewModel.BrowserTabViewModel).ExecuteSelectMainActionCommand("flash");
		}

		private void outputProfilesControl_SelectionMade(object sender, EventArgs e)
		{
			(this.DataContext as ViewModel.BrowserTabViewModel)
				.ConversionProfile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem);

			// The view model gets the profile even when nothing is selected. Only a real choice is
			// saved, at once so it survives a restart, and announced.
			if (outputProfilesControl.SelectedItem != null)
			{
				Settings.ApplicationSettings.Instance.ConversionProfileIdentify = (outputProfilesControl.SelectedItem as ProfileGroup).Identity;
				Settings.ApplicationSettings.Instance.Save();

				OutputProfileChanged?.Invoke(this, new EventArgs());
			}
		}

		private static Logger logger = Logger.Instance;

		private bool UpdateButton_Clicked(IHTMLEventObj obj)
		{
			UpdateRequested?.Invoke(this, new EventArgs());

			return false;
		}

		void HookVDUpdateButton(object o, EventArgs args)
		{
			// Unlike the load and refresh paths, this one passes false.
			HookToVDUpdateButton(false);
		}

		private void Hook_Refreshed(object sender, EventArgs e)
		{
			// Reacts only on the browse-tabs page. It waits 333 ms on this thread, then clears the
			// cached button so it is looked up again in the reloaded page.
			// browserHost_LoadCompleted does the same and must stay in step.
			if (!browserHost.Source.ToString().Contains(@"mediaapp.example/tabs/browse/"))
				return;

			Thread.Sleep(333);

			this.updateButton = null;
			this.HookToVDUpdateButton(canCheckForUrlInDownload: true);
		}

		private void browserHost_LoadCompleted(object sender, NavigationEventArgs e)
		{
			if (!e.Uri.ToString().Contains(@"mediaapp.example/tabs/browse/"))
				return;

			Thread.Sleep(333);

			this.updateButton = null;
			this.HookToVDUpdateButton(canCheckForUrlInDownload: true);
		}

		mshtml.IHTMLElement updateButton;

		#endregion

		private void txtUrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			(sender as TextBox).Focus();
		}
	}
}
