using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using LorleVia.utils;
using VD.Core;
using VD.Core.Common;
using VD.Core.Feeds;
using VD.Core.Instrumentation;
using VD.Core.Video.Search;
using System.Threading.Tasks;
using Tasks = System.Threading.Tasks;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// The Search tab: searches the sites for the keywords (FilterCriteria), shows the results and
    /// asks the main window to download, play or follow (as feeds) the chosen ones.
    /// </summary>
    public class SearchPanelViewModel : Notifier
    {
        private static readonly Logger logger = Logger.Instance;
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private bool _isActive;
        private bool _feedsAvailable;
        private string _addFeedPanelCaption;
        private string _searchType = VD.Core.Video.Search.SearchType.VIDEO.ToString();

        public SearchPanelViewModel()
        {
            Items = new ObservableCollection<MovieInfo>();
            SelectedItems = new List<MovieInfo>();
            Sites = new List<string> { "youtube" };
            SearchCommand = new RelayCommand(param => ExecuteSearchCommand(param));
            DownloadVideoCommand = new RelayCommand(ExecuteDownloadVideoCommand, param => param is MovieInfo);
            DownloadSelectedCommand = new RelayCommand(param => ExecuteSelectMainActionCommand(MainAction), param => SelectedItems.Count > 0);
            PlayCommand = new RelayCommand(ExecutePlayCommand, param => SelectedItems.Count > 0);
            AddFeedsCommand = new RelayCommand(ExecuteAddFeedsCommand, param => FeedsAvailable);
        }

        public event EventHandler<UrlEventArgs> Play;
        public event EventHandler<UrlEventArgs> Browse;
        public event EventHandler<DownloadEventArgs> Download;
        public event EventHandler ActivityChange;
        public event EventHandler<AddFeedsEventArgs> AddFeeds;
        public event EventHandler<BatchDownloadEventArgs> BatchDownload;
        public event EventHandler SearchStarted;

        public ICommand SearchCommand { get; private set; }
        public ICommand DownloadVideoCommand { get; private set; }
        public ICommand DownloadSelectedCommand { get; private set; }
        public ICommand PlayCommand { get; private set; }
        public ICommand AddFeedsCommand { get; private set; }

        /// <summary>The results of the last search.</summary>
        public ObservableCollection<MovieInfo> Items { get; private set; }

        public IList<MovieInfo> SelectedItems { get; private set; }

        /// <summary>The sites searched.</summary>
        public IList<string> Sites { get; private set; }

        /// <summary>The keywords.</summary>
        public string FilterCriteria { get; set; }

        /// <summary>What is searched: a SearchType name (VIDEO, PLAYLIST, USER).</summary>
        public string SearchType
        {
            get { return _searchType; }
            set
            {
                _searchType = value;
                NotifyPropertyChanged("SearchType");
                NotifyPropertyChanged("CurrentSearchType");
            }
        }

        public SearchType CurrentSearchType
        {
            get
            {
                SearchType type;
                return Enum.TryParse(_searchType, out type) ? type : VD.Core.Video.Search.SearchType.VIDEO;
            }
        }

        /// <summary>The user's YouTube account is joined (the settings window tells).</summary>
        public bool IsYoutubeIntegrated { get; set; }

        /// <summary>"download" (asks where to save) or "flash" (saves at once).</summary>
        public string MainAction { get; private set; } = "download";

        public VideoConversionProfile ConversionProfile { get; set; }

        /// <summary>Playlists or users are selected, which can be followed as feeds.</summary>
        public bool FeedsAvailable
        {
            get { return _feedsAvailable; }
            set
            {
                _feedsAvailable = value;
                NotifyPropertyChanged("FeedsAvailable");
            }
        }

        public string AddFeedPanelCaption
        {
            get { return _addFeedPanelCaption; }
            set
            {
                _addFeedPanelCaption = value;
                NotifyPropertyChanged("AddFeedPanelCaption");
            }
        }

        /// <summary>A search is running.</summary>
        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                _isActive = value;
                NotifyPropertyChanged("IsActive");
                EventHandler handler = ActivityChange;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Searches the sites for FilterCriteria in the background; the results replace Items.
        /// </summary>
        public Tasks.Task ExecuteSearchCommand(object parameter)
        {
            var search = new SearchParameters { Keywords = FilterCriteria, Type = CurrentSearchType, Sites = Sites.ToList() };
            Items.Clear();
            SelectedItems.Clear();
            FeedsAvailable = false;
            IsActive = true;
            EventHandler started = SearchStarted;
            if (started != null)
                started(this, EventArgs.Empty);
            return Tasks.Task.Run(() => VideoSearch.Search(search)).ContinueWith(t => OnContext(() =>
            {
                if (t.Exception != null)
                    logger.TraceException("Search", t.Exception);
                else
                    foreach (var item in t.Result)
                        Items.Add(item);
                IsActive = false;
            })).Unwrap();
        }

        /// <summary>Chooses the main action, then runs it on the selected results.</summary>
        public void ExecuteSelectMainActionCommand(string action)
        {
            MainAction = action;
            NotifyPropertyChanged("MainAction");
            // Several results go to the batch download window, one is downloaded at once.
            EventHandler<BatchDownloadEventArgs> batch = BatchDownload;
            if (SelectedItems.Count > 1 && batch != null)
                batch(this, new BatchDownloadEventArgs { Urls = SelectedItems.Select(i => i.LinkUrl).ToList(), ConversionProfile = ConversionProfile, SilentDownload = action == "flash" });
            else if (SelectedItems.Count > 0)
                RaiseDownload(SelectedItems[0]);
        }

        public void ExecuteSelectNextCommand(object parameter)
        {
            MovieInfo last = SelectedItems.LastOrDefault();
            int next = last == null ? 0 : Items.IndexOf(last) + 1;
            if (next < Items.Count && !SelectedItems.Contains(Items[next]))
                SelectedItems.Add(Items[next]);
            NotifySelectedItems();
        }

        public void ExecuteDeselectPreviousCommand(object parameter)
        {
            if (SelectedItems.Count > 1)
                SelectedItems.RemoveAt(SelectedItems.Count - 1);
            NotifySelectedItems();
        }

        public void NotifySelectedItems()
        {
            NotifyPropertyChanged("SelectedItems");
        }

        private void ExecuteDownloadVideoCommand(object parameter)
        {
            RaiseDownload((MovieInfo)parameter);
        }

        /// <summary>Plays the selected video; a playlist or user opens its page in the browser tab.</summary>
        private void ExecutePlayCommand(object parameter)
        {
            MovieInfo item = SelectedItems.FirstOrDefault();
            EventHandler<UrlEventArgs> handler = item != null && item.IsGroup ? Browse : Play;
            if (handler != null && item != null)
                handler(this, new UrlEventArgs(item.LinkUrl));
        }

        /// <summary>Asks to follow the selected playlists or users as feeds.</summary>
        private void ExecuteAddFeedsCommand(object parameter)
        {
            EventHandler<AddFeedsEventArgs> handler = AddFeeds;
            if (handler == null)
                return;
            handler(this, new AddFeedsEventArgs
            {
                SearchName = string.Empty,
                FeedType = CurrentSearchType == VD.Core.Video.Search.SearchType.USER ? SubscriptionType.Channel : SubscriptionType.Playlist,
                FeedInfos = SelectedItems.Where(i => i.IsGroup).Select(i => new FeedInfo { Caption = i.VideoName, Url = i.LinkUrl }).ToList()
            });
        }

        private void RaiseDownload(MovieInfo item)
        {
            EventHandler<DownloadEventArgs> handler = Download;
            if (handler != null && item != null)
            {
                handler(this, new DownloadEventArgs
                {
                    Url = item.LinkUrl,
                    UserData = item.VideoName,
                    ConversionProfile = ConversionProfile,
                    SilentDownload = MainAction == "flash"
                });
            }
        }

        /// <summary>Runs action on the thread that made the view model (the UI thread).</summary>
        private Tasks.Task OnContext(Action action)
        {
            if (_context == null)
            {
                action();
                return Tasks.Task.FromResult(true);
            }
            var done = new Tasks.TaskCompletionSource<bool>();
            _context.Post(state =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            return done.Task;
        }
    }
}
