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
using System.Threading.Tasks;
using Tasks = System.Threading.Tasks;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// A subscribed feed as the Feeds tab lists it.
    /// </summary>
    public class FeedGroupInfo : FeedItemInfo
    {
        public FeedGroupInfo(FeedDescription feed)
        {
            Feed = feed;
            VideoName = feed.Name;
            LinkUrl = feed.Location != null ? feed.Location.URL : null;
            FeedType = feed.FeedType;
            IsGroup = true;
            IsUser = feed.FeedType == SubscriptionType.Channel;
        }

        public FeedDescription Feed { get; private set; }
    }

    /// <summary>
    /// The Feeds tab: lists the subscribed feeds; opening one (SelectedGroup) reads and shows its
    /// videos, a page at a time. Also sets how a feed is refreshed and checks the feeds.
    /// </summary>
    public class RssPanelViewModel : Notifier
    {
        public const int PageSize = 50;
        public const string AutoRefresh = "AutoRefresh";
        public const string AutoDownload = "AutoDownload";
        public const string Disabled = "Disabled";

        private static readonly Logger logger = Logger.Instance;
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private IList<FeedItemInfo> _groupItems = new List<FeedItemInfo>();
        private FeedGroupInfo _selectedGroup;
        private bool _isActive;
        private string _filter = string.Empty;

        public RssPanelViewModel()
        {
            Items = new ObservableCollection<FeedItemInfo>();
            SelectedItems = new List<FeedItemInfo>();
            FeedsManager.Instance.NewDownloadTasks += (s, e) => OnContext(() =>
            {
                EventHandler<EventArgs<IList<MovieInfo>>> handler = NewDownloadTasks;
                if (handler != null)
                    handler(this, e);
            });
            MainActionCommand = new RelayCommand(ExecuteMainActionCommand, param => SelectedItems.Count > 0);
            GoBackCommand = new RelayCommand(param => ExecuteGoBackCommand(param));
            RefreshCommand = new RelayCommand(param => ExecuteRefreshCommand(param));
            DownloadAllCommand = new RelayCommand(ExecuteDownloadAllCommand, param => SelectedGroup != null);
            PlayCommand = new RelayCommand(ExecutePlayCommand, param => SelectedItems.Count > 0);
            SettingsCommand = new RelayCommand(param => Raise(OpenSettings, new EventArgs<string>("tabRss")));
            FilterCommand = new RelayCommand(param => ShowItems());
            UpdatePanelData();
        }

        public event EventHandler<UrlEventArgs> Play;
        public event EventHandler<UrlEventArgs> Browse;
        public event EventHandler<DownloadEventArgs> Download;
        public event EventHandler<EventArgs<string>> OpenSettings;
        public event EventHandler<EventArgs<IList<MovieInfo>>> NewDownloadTasks;
        public event EventHandler ActivityChange;
        public event EventHandler OnGoBack;
        public event EventHandler BrowseStarted;
        /// <summary>A feed was opened: its refresh mode (SelectedFeedRefreshOption) is to be shown.</summary>
        public event EventHandler SelectedFeedRefreshOptionSet;

        public ICommand MainActionCommand { get; private set; }
        public ICommand GoBackCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand DownloadAllCommand { get; private set; }
        public ICommand PlayCommand { get; private set; }
        public ICommand SettingsCommand { get; private set; }
        public ICommand FilterCommand { get; private set; }

        /// <summary>The feeds, or the shown videos of the open feed.</summary>
        public ObservableCollection<FeedItemInfo> Items { get; private set; }

        public IList<FeedItemInfo> SelectedItems { get; private set; }

        /// <summary>The open feed; null while the feeds are listed.</summary>
        public FeedGroupInfo SelectedGroup
        {
            get { return _selectedGroup; }
        }

        public VideoConversionProfile ConversionProfile { get; set; }

        /// <summary>Only videos whose title holds this text are shown.</summary>
        public string FilterCriteria
        {
            get { return _filter; }
            set
            {
                _filter = value ?? string.Empty;
                NotifyPropertyChanged("FilterCriteria");
            }
        }

        /// <summary>"download" (asks where to save) or "flash" (saves at once).</summary>
        public string MainAction { get; private set; } = "download";

        /// <summary>A feed is being read.</summary>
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
        /// The refresh mode of the open feed, read from its flags: AutoDownload, Disabled (not
        /// refreshed) or AutoRefresh.
        /// </summary>
        public string SelectedFeedRefreshOption
        {
            get
            {
                FeedDescription feed = SelectedGroup.Feed;
                if (feed.AutoDownload)
                    return AutoDownload;
                return feed.AutoUpdate ? AutoRefresh : Disabled;
            }
        }

        /// <summary>Sets the refresh mode (AutoRefresh, AutoDownload or Disabled) of the open feed.</summary>
        public void SetSelectedFeedRefreshOption(string option)
        {
            FeedDescription feed = SelectedGroup.Feed;
            feed.AutoUpdate = option != Disabled;
            feed.AutoDownload = option == AutoDownload;
            feed.Disabled = option == Disabled;
        }

        public void ExecuteSaveFeedsCommand(object parameter)
        {
            FeedsManager.Instance.Save();
        }

        /// <summary>Lists the subscribed feeds again (they changed in the settings).</summary>
        public void UpdatePanelData()
        {
            if (_selectedGroup != null && !FeedsManager.Instance.FeedDescriptions.Contains(_selectedGroup.Feed))
                _selectedGroup = null;
            if (_selectedGroup == null)
            {
                _groupItems = FeedsManager.Instance.FeedDescriptions.Select(f => (FeedItemInfo)new FeedGroupInfo(f)).ToList();
                ShowItems();
            }
        }

        /// <summary>Opens a feed: reads its videos in the background and shows the first page.</summary>
        public Tasks.Task ExecuteOpenGroupCommand(FeedGroupInfo group)
        {
            _selectedGroup = group;
            NotifyPropertyChanged("SelectedGroup");
            Raise(SelectedFeedRefreshOptionSet, EventArgs.Empty);
            _groupItems = new List<FeedItemInfo>();
            ShowItems();
            Raise(BrowseStarted, EventArgs.Empty);
            IsActive = true;
            return Tasks.Task.Run(() => FeedsManager.Instance.Read(group.Feed)).ContinueWith(t => OnContext(() =>
            {
                if (t.Exception != null)
                    logger.TraceException("Read feed", t.Exception);
                else if (_selectedGroup == group)
                {
                    _groupItems = t.Result;
                    ShowItems();
                }
                IsActive = false;
            })).Unwrap();
        }

        /// <summary>Back from a feed to the list of feeds.</summary>
        public void ExecuteGoBackCommand(object parameter)
        {
            _selectedGroup = null;
            NotifyPropertyChanged("SelectedGroup");
            UpdatePanelData();
            Raise(OnGoBack, EventArgs.Empty);
        }

        /// <summary>Reads the open feed again, or checks all feeds while they are listed.</summary>
        public Tasks.Task ExecuteRefreshCommand(object parameter)
        {
            if (_selectedGroup != null)
                return ExecuteOpenGroupCommand(_selectedGroup);
            return CheckFeeds();
        }

        /// <summary>Checks the feeds in the background (auto-download feeds queue their new videos).</summary>
        public Tasks.Task CheckFeeds()
        {
            return Tasks.Task.Run(() => FeedsManager.Instance.CheckFeeds());
        }

        /// <summary>Shows the next page of the open feed's videos.</summary>
        public void GetMoreResults()
        {
            foreach (var item in FilteredItems().Skip(Items.Count).Take(PageSize))
                Items.Add(item);
        }

        /// <summary>Opens the selected feed, or runs the main action on the selected videos.</summary>
        public void ExecuteMainActionCommand(object parameter)
        {
            var group = SelectedItems.FirstOrDefault() as FeedGroupInfo;
            if (group != null)
                ExecuteOpenGroupCommand(group);
            else
                ExecuteSelectMainActionCommand(MainAction);
        }

        /// <summary>Chooses the main action, then runs it on the selected videos.</summary>
        public void ExecuteSelectMainActionCommand(string action)
        {
            MainAction = action;
            NotifyPropertyChanged("MainAction");
            foreach (var item in SelectedItems.Where(i => !(i is FeedGroupInfo)).ToList())
                RaiseDownload(item);
        }

        public void ExecuteSelectNextCommand(object parameter)
        {
            FeedItemInfo last = SelectedItems.LastOrDefault();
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

        private void ExecuteDownloadAllCommand(object parameter)
        {
            foreach (var item in FilteredItems().ToList())
                RaiseDownload(item);
        }

        private void ExecutePlayCommand(object parameter)
        {
            FeedItemInfo item = SelectedItems.FirstOrDefault();
            if (item is FeedGroupInfo)
                Raise(Browse, new UrlEventArgs(item.LinkUrl));
            else if (item != null)
                Raise(Play, new UrlEventArgs(item.LinkUrl));
        }

        private IEnumerable<FeedItemInfo> FilteredItems()
        {
            return _groupItems.Where(i => _filter.Length == 0 ||
                (i.VideoName ?? string.Empty).IndexOf(_filter, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void ShowItems()
        {
            SelectedItems.Clear();
            Items.Clear();
            GetMoreResults();
        }

        private void RaiseDownload(FeedItemInfo item)
        {
            FeedDescription feed = _selectedGroup != null ? _selectedGroup.Feed : null;
            Raise(Download, new DownloadEventArgs
            {
                Url = item.LinkUrl,
                UserData = item.VideoName,
                ConversionProfile = ConversionProfile,
                DefaultFolder = feed != null ? feed.DefaultLocation : null,
                SilentDownload = MainAction == "flash"
            });
        }

        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
                handler(this, args);
        }

        private void Raise(EventHandler handler, EventArgs args)
        {
            if (handler != null)
                handler(this, args);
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
