using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using LorleVia.utils;
using VD.Core;
using VD.Core.Common;
using VD.Core.Instrumentation;
using VD.Core.VideoConversion;
using TelmeLin.Proxy.Extension;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// The browser tab: drives the panel's embedded browser and its buttons, and asks for the
    /// download of the page shown.
    /// </summary>
    public class BrowserTabViewModel : Notifier
    {
        public const string HomePage = "http://mediaapp.example/tabs/browse/";

        private static readonly Logger logger = Logger.Instance;
        private readonly BrowserPanel _panel;
        private readonly ICache _cache;
        private bool _isActive;
        private string _mainAction = "download";

        public BrowserTabViewModel(BrowserPanel panel, ICache cache)
        {
            _panel = panel;
            _cache = cache;

            panel.btnBrowserBack.Click += (s, e) => { if (panel.browserHost.CanGoBack) panel.browserHost.GoBack(); };
            panel.btnBrowserForward.Click += (s, e) => { if (panel.browserHost.CanGoForward) panel.browserHost.GoForward(); };
            panel.btnBrowserRefresh.Click += (s, e) => { if (panel.browserHost.Source != null) panel.browserHost.Refresh(); };
            panel.btnBrowserHome.Click += (s, e) => GoHome();
            panel.btnBrowserGo.Click += (s, e) => Navigate(panel.txtUrl.Text);
            panel.btnSettings.Click += (s, e) => RaiseOpenSettings();
            panel.btnMainAction.Click += (s, e) => ExecuteMainActionCommand(null);
            panel.txtUrl.KeyUp += (s, e) => { if (e.Key == Key.Return) Navigate(panel.txtUrl.Text); };
            panel.browserHost.Navigating += (s, e) => IsActive = true;
            panel.browserHost.LoadCompleted += Browser_LoadCompleted;
        }

        public event EventHandler ActivityChange;
        public event EventHandler<DownloadEventArgs> Download;
        public event EventHandler<EventArgs<string>> OpenSettings;

        /// <summary>The profile that downloads of this tab are converted with (null: the main window's).</summary>
        public VideoConversionProfile ConversionProfile { get; set; }

        /// <summary>A page is loading.</summary>
        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                if (_isActive == value)
                    return;
                _isActive = value;
                NotifyPropertyChanged("IsActive");
                EventHandler handler = ActivityChange;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>"download" (asks where to save) or "flash" (saves at once).</summary>
        public string MainAction
        {
            get { return _mainAction; }
        }

        public void GoHome()
        {
            Navigate(HomePage);
        }

        public void Navigate(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;
            url = url.Trim();
            if (!url.Contains("://"))
                url = "http://" + url;
            _panel.txtUrl.Text = url;
            try
            {
                _panel.browserHost.Navigate(new Uri(url));
            }
            catch (Exception ex)
            {
                logger.TraceException("Navigate", ex);
            }
        }

        /// <summary>Chooses the main action, then runs it on the page shown.</summary>
        public void ExecuteSelectMainActionCommand(string action)
        {
            _mainAction = action;
            NotifyPropertyChanged("MainAction");
            ExecuteMainActionCommand(null);
        }

        /// <summary>Asks for the download of the page shown.</summary>
        public void ExecuteMainActionCommand(object parameter)
        {
            Uri source = _panel.browserHost.Source;
            string url = source != null ? source.ToString() : _panel.txtUrl.Text;
            if (string.IsNullOrWhiteSpace(url))
                return;
            EventHandler<DownloadEventArgs> handler = Download;
            if (handler != null)
            {
                handler(this, new DownloadEventArgs
                {
                    Url = url,
                    ConversionProfile = ConversionProfile,
                    SilentDownload = _mainAction == "flash"
                });
            }
        }

        private void RaiseOpenSettings()
        {
            EventHandler<EventArgs<string>> handler = OpenSettings;
            if (handler != null)
                handler(this, new EventArgs<string>("tabBrowser"));
        }

        private void Browser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            IsActive = false;
            if (e.Uri != null)
                _panel.txtUrl.Text = e.Uri.ToString();
        }
    }
}
