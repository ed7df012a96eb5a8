using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using LorleVia.Controls;
using LorleVia.utils;
using VD.Core;
using VD.Core.Instrumentation;
using VD.Core.Video;
using VD.Core.VideoConversion;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// What the batch download view model needs of its window.
    /// </summary>
    public interface IBatchDownloadView
    {
        /// <summary>The profile chosen in the window, or null.</summary>
        ProfileGroup SelectedProfile { get; }

        /// <summary>The output folder; empty for the default folder.</summary>
        string OutputFolder { get; }

        void Close();
    }

    /// <summary>
    /// The batch download window: one URL a line (a playlist adds its videos), each downloaded
    /// into the output folder with the chosen profile when the user presses OK.
    /// </summary>
    public class BatchDownloadViewModel : Notifier
    {
        /// <summary>
        /// Starts the download of one URL (the main window's Download).
        /// </summary>
        public delegate void Download(string url, string title, bool showFileDialog, string path,
            DownloadStartNotification notificationProcedure, VideoConversionProfile conversionProfile, bool isAutomaticTask);

        private static readonly Logger logger = Logger.Instance;
        private readonly IBatchDownloadView _view;
        private readonly Download _download;
        private readonly ProfileGroup _profile;
        private string _urlsText = string.Empty;
        private string _playlistUrl = string.Empty;

        public BatchDownloadViewModel(IBatchDownloadView view, Download downloadProcedure, ProfileGroup profile)
        {
            _view = view;
            _download = downloadProcedure;
            _profile = profile;
            OkCommand = new RelayCommand(ExecuteOkCommand);
            CancelCommand = new RelayCommand(param => _view.Close());
            AddPlaylistCommand = new RelayCommand(ExecuteAddPlaylistCommand, param => !string.IsNullOrWhiteSpace(PlaylistUrl));
        }

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand AddPlaylistCommand { get; private set; }

        /// <summary>The URLs, one a line, as the user edits them.</summary>
        public string UrlsText
        {
            get { return _urlsText; }
            set
            {
                _urlsText = value ?? string.Empty;
                NotifyPropertyChanged("UrlsText");
            }
        }

        /// <summary>The URLs of the list: its non-empty lines, each once.</summary>
        public IList<string> Urls
        {
            get
            {
                return UrlsText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(u => u.Trim()).Where(u => u.Length > 0).Distinct().ToList();
            }
            set { UrlsText = value == null ? string.Empty : string.Join(Environment.NewLine, value); }
        }

        public string PlaylistUrl
        {
            get { return _playlistUrl; }
            set
            {
                _playlistUrl = value;
                NotifyPropertyChanged("PlaylistUrl");
            }
        }

        /// <summary>Adds the videos of the playlist at PlaylistUrl to the list.</summary>
        public void ExecuteAddPlaylistCommand(object parameter)
        {
            PlaylistDownloadHandler handler = PlaylistUrl.Trim().GetPlaylistDownloader();
            if (handler == null)
                return;
            var playlist = (IPlaylistDownloader)Activator.CreateInstance(handler.Type);
            Urls = Urls.Concat(playlist.GetPlaylistItems(PlaylistUrl.Trim())).ToList();
            PlaylistUrl = string.Empty;
        }

        /// <summary>Asks one download for each URL of the list, then closes the window.</summary>
        public void ExecuteOkCommand(object parameter)
        {
            VideoConversionProfile profile = ConversionProfileManager.Instance.FromProfileGroup(_view.SelectedProfile ?? _profile);
            foreach (string url in Urls)
            {
                try
                {
                    _download(url, null, false, _view.OutputFolder ?? string.Empty, null, profile, false);
                }
                catch (Exception ex)
                {
                    logger.TraceException("BatchDownload " + url, ex);
                }
            }
            _view.Close();
        }
    }
}
