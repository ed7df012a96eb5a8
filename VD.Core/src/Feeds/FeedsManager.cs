using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using VD.Core.Common;
using VD.Core.Instrumentation;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.Video;
using VD.Core.Video.Feeds;
using VD.Core.VideoConversion;

namespace VD.Core.Feeds
{
    /// <summary>
    /// The subscribed feeds, kept in feeds.xml in the settings folder (saved as feeds are added
    /// or removed, and by Save). CheckFeeds reads them and queues the new items of the
    /// auto-download feeds.
    /// </summary>
    public class FeedsManager
    {
        private const string FEEDS_FILE = "feeds.xml";
        private static readonly object locker = new object();
        private static FeedsManager instance;

        private FeedsManager()
        {
            FeedDescriptions = new ObservableCollection<FeedDescription>();
        }

        public static FeedsManager Instance
        {
            get
            {
                lock (locker)
                {
                    return instance ?? (instance = Load());
                }
            }
        }

        public static string FeedsLocation
        {
            get { return Path.Combine(ApplicationSettings.SettingsFolder, FEEDS_FILE); }
        }

        public ObservableCollection<FeedDescription> FeedDescriptions { get; private set; }

        /// <summary>Raised with the items that CheckFeeds queued for download.</summary>
        public event EventHandler<EventArgs<IList<MovieInfo>>> NewDownloadTasks;

        internal static FeedsManager Load()
        {
            var manager = new FeedsManager();
            try
            {
                if (File.Exists(FeedsLocation))
                    using (var stream = File.OpenRead(FeedsLocation))
                        foreach (var feed in (List<FeedDescription>)new XmlSerializer(typeof(List<FeedDescription>)).Deserialize(stream))
                            manager.FeedDescriptions.Add(feed);
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("Unable to read feeds", ex);
            }
            manager.FeedDescriptions.CollectionChanged += (s, e) =>
            {
                try
                {
                    manager.Save();
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to save feeds", ex);
                }
            };
            return manager;
        }

        public void Save()
        {
            lock (locker)
            {
                Directory.CreateDirectory(ApplicationSettings.SettingsFolder);
                using (var stream = File.Create(FeedsLocation))
                    new XmlSerializer(typeof(List<FeedDescription>)).Serialize(stream, FeedDescriptions.ToList());
            }
        }

        /// <summary>
        /// Reads the feed's document into its Items, newest first. A site page that gives a feed
        /// (GetHandlerFeedByURL) is read by its handler: the videos it lists, in page order.
        /// </summary>
        public IList<FeedItemInfo> Read(FeedDescription feed)
        {
            VideoDownloadHandler handler = feed.Location.URL.GetHandlerFeedByURL();
            if (handler != null)
            {
                feed.Items = ((IPlaylistDownloader)Activator.CreateInstance(handler.Type)).GetPlaylistItems(feed.Location.URL)
                    .Select(link => new FeedItemInfo { VideoName = link, LinkUrl = link, FeedType = feed.FeedType })
                    .ToList();
                return feed.Items;
            }
            feed.Items = FeedReader.Read(feed.Location.URL)
                .Select(i => new FeedItemInfo
                {
                    VideoName = FeedReader.TitleOf(i),
                    LinkUrl = FeedReader.LinkOf(i),
                    Published = FeedReader.DateOf(i),
                    FeedType = feed.FeedType
                })
                .OrderByDescending(i => i.Published)
                .ToList();
            return feed.Items;
        }

        /// <summary>
        /// Reads the feeds that are not disabled. Of an auto-download feed, the items published
        /// after its DownloadSince are queued for download, and DownloadSince moves to the newest
        /// of them. Raises NewDownloadTasks with the queued items.
        /// </summary>
        public void CheckFeeds()
        {
            var queued = new List<MovieInfo>();
            foreach (var feed in FeedDescriptions.Where(f => !f.Disabled).ToList())
            {
                try
                {
                    Read(feed);
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to read feed " + feed.Name, ex);
                    continue;
                }
                if (feed.AutoDownload)
                    queued.AddRange(QueueNewItems(feed));
            }
            if (queued.Count == 0)
                return;
            Save();
            var handler = NewDownloadTasks;
            if (handler != null)
                handler(this, new EventArgs<IList<MovieInfo>>(queued));
        }

        private IEnumerable<FeedItemInfo> QueueNewItems(FeedDescription feed)
        {
            var profile = ConversionProfileManager.Instance.FindById(feed.ConversionProfileIdentity);
            var queued = new List<FeedItemInfo>();
            foreach (var item in feed.Items.Where(i => i.Published > feed.DownloadSince).Reverse())
            {
                try
                {
                    TaskManager.Instance.AddDownloadTask(item.LinkUrl, item.VideoName, feed.DefaultLocation, profile, null, true);
                    queued.Add(item);
                }
                catch (TelmeLinException ex)
                {
                    Logger.Instance.DebugException("Unable to queue " + item.LinkUrl, ex);
                }
            }
            if (queued.Count > 0)
                feed.DownloadSince = queued.Max(i => i.Published.Value);
            return queued;
        }
    }
}
