using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VD.Core;
using VD.Core.AutoUpdate;
using VD.Core.Common;
using VD.Core.DVDBurning;
using VD.Core.Feeds;
using VD.Core.Integration;
using VD.Core.Settings;
using VD.Core.Tasks;
using VD.Core.Video.Search;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// Feeds, search, update and sharing, with the sites served by a SiteServer on loopback.
    /// </summary>
    public class FeedsSearchUpdateTests : IClassFixture<VDCoreSettingsFolder>
    {
        static readonly DateTime Day = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Local);

        /// <summary>An RSS 2.0 document of (title, link, published) items.</summary>
        internal static byte[] Rss(params Tuple<string, string, DateTime>[] items)
        {
            return Encoding.UTF8.GetBytes("<rss version=\"2.0\"><channel><title>t</title><link>http://site.example/</link><description>d</description>" +
                string.Concat(items.Select(i => "<item><title>" + i.Item1 + "</title><link>" + i.Item2 + "</link><pubDate>" +
                    i.Item3.ToUniversalTime().ToString("ddd, dd MMM yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " GMT</pubDate></item>")) +
                "</channel></rss>");
        }

        [Fact]
        public void FeedsListTheirItemsAndAutoDownloadQueuesOnlyItemsNewerThanDownloadSince()
        {
            using (var server = new SiteServer())
            {
                string videos = server.Url("/v/");
                foreach (var n in new[] { "1", "2", "3" })
                    server.Routes["/v/" + n + ".mp4"] = s => Encoding.ASCII.GetBytes("video");
                var rss = Rss(
                    Tuple.Create("First", videos + "1.mp4", Day),
                    Tuple.Create("Third", videos + "3.mp4", Day.AddDays(2)),
                    Tuple.Create("Second", videos + "2.mp4", Day.AddDays(1)));
                server.Routes["/listed"] = server.Routes["/auto"] = s => rss;
                var folder = Path.Combine(Path.GetTempPath(), "telmelin-feeds-" + Guid.NewGuid().ToString("N"));
                var listed = new FeedDescription { Name = "listed", Location = new ResourceLocation(server.Url("/listed")), DownloadSince = Day.AddDays(-1) };
                var auto = new FeedDescription
                {
                    Name = "auto", Location = new ResourceLocation(server.Url("/auto")), AutoDownload = true,
                    DownloadSince = Day.AddHours(1), DefaultLocation = folder
                };
                var manager = FeedsManager.Instance;
                manager.FeedDescriptions.Add(listed);
                manager.FeedDescriptions.Add(auto);
                var queued = new List<IList<MovieInfo>>();
                EventHandler<EventArgs<IList<MovieInfo>>> handler = (s, e) => queued.Add(e.Value);
                manager.NewDownloadTasks += handler;
                try
                {
                    manager.CheckFeeds();
                    Assert.Equal(new[] { "Third", "Second", "First" }, listed.Items.Select(i => i.VideoName));
                    Assert.Equal(videos + "2.mp4", listed.Items[1].LinkUrl);

                    Assert.Equal(new[] { "Second", "Third" }, queued.Single().Select(i => i.VideoName));
                    var tasks = TaskManager.Instance.Tasks.OfType<DownloadTask>().Where(t => t.VideoPageUrl.StartsWith(videos)).ToList();
                    Assert.Equal(new[] { videos + "2.mp4", videos + "3.mp4" }, tasks.Select(t => t.VideoPageUrl));
                    Assert.Equal(Day.AddDays(2), auto.DownloadSince);

                    // Read again: nothing is newer now, nothing more is queued.
                    manager.CheckFeeds();
                    Assert.Single(queued);
                }
                finally
                {
                    manager.NewDownloadTasks -= handler;
                    manager.FeedDescriptions.Remove(listed);
                    manager.FeedDescriptions.Remove(auto);
                    foreach (var task in TaskManager.Instance.Tasks.OfType<DownloadTask>().Where(t => t.VideoPageUrl.StartsWith(videos)).ToList())
                        TaskManager.Instance.DeleteTask(task);
                    try { Directory.Delete(folder, true); } catch (IOException) { }
                }
            }
        }

        [Fact]
        public void FeedOfASitePageIsReadByItsHandler()
        {
            using (var server = new SiteServer())
            {
                server.Routes["/user/someone"] = s => Encoding.UTF8.GetBytes("<a href=\"/watch?v=u2\">2</a><a href=\"/watch?v=u1\">1</a>");
                var feed = new FeedDescription { Name = "someone", Location = new ResourceLocation("http://www.youtube.com/user/someone") };

                var items = FeedsManager.Instance.Read(feed);

                Assert.Equal(new[] { "http://www.youtube.com/watch?v=u2", "http://www.youtube.com/watch?v=u1" }, items.Select(i => i.LinkUrl));
            }
        }

        [Fact]
        public void AnAddedFeedIsThereAtTheNextStart()
        {
            var feed = new FeedDescription
            {
                Name = "kept " + Guid.NewGuid().ToString("N"), Location = new ResourceLocation("http://site.example/feed"),
                FeedType = SubscriptionType.Channel, AutoDownload = true, DownloadSince = Day, ConversionProfileIdentity = "p1"
            };
            FeedsManager.Instance.FeedDescriptions.Add(feed);
            try
            {
                var read = FeedsManager.Load().FeedDescriptions.Single(f => f.Name == feed.Name);
                Assert.Equal("http://site.example/feed", read.Location.URL);
                Assert.Equal(SubscriptionType.Channel, read.FeedType);
                Assert.True(read.AutoDownload && read.AutoUpdate);
                Assert.Equal(Day, read.DownloadSince);
                Assert.Equal("p1", read.ConversionProfileIdentity);
            }
            finally
            {
                FeedsManager.Instance.FeedDescriptions.Remove(feed);
            }
        }

        [Fact]
        public void ASearchAnswersWhatTheSitesServeForTheKeywords()
        {
            using (var server = new SiteServer())
            {
                server.Routes["/alpha?type=video&q=funny%20cats"] = s => Rss(Tuple.Create("funny cats on alpha", "http://site.example/video/funny%20cats", Day));
                server.Routes["/beta?type=video&q=funny%20cats"] = s => Rss(Tuple.Create("funny cats on beta", "http://site.example/video/funny%20cats", Day));
                server.Routes["/alpha?type=user&q=cats"] = s => Rss(Tuple.Create("cats on alpha", "http://site.example/user/cats", Day));
                ApplicationSettings.Instance.SearchFeedUrl = server.Url("/{0}?type={1}&q={2}");
                var videos = VideoSearch.Search(new SearchParams { Keywords = "funny cats", Type = SearchType.VIDEO, Sites = new[] { "alpha", "beta" } });
                Assert.Equal(new[] { "funny cats on alpha", "funny cats on beta" }, videos.Select(v => v.VideoName));
                Assert.Equal("http://site.example/video/funny%20cats", videos[0].LinkUrl);
                Assert.False(videos[0] is FeedItemInfo);

                var users = VideoSearch.Search(new SearchParams { Keywords = "cats", Type = SearchType.USER, Sites = new[] { "alpha" } });
                var user = Assert.IsType<FeedItemInfo>(users.Single());
                Assert.True(user.IsGroup && user.IsUser);
                Assert.Equal(SubscriptionType.Channel, user.FeedType);
                Assert.Equal("http://site.example/user/cats", user.LinkUrl);
            }
        }

        [Fact]
        public void UpdateCheckAndInstallerDownload()
        {
            using (var server = new SiteServer())
            {
                server.Routes["/latest"] = s => Encoding.ASCII.GetBytes("4.2.1\n");
                server.Routes["/setup.exe"] = s => Encoding.ASCII.GetBytes("installer of 4.2.1");
                var settings = ApplicationSettings.Instance;
                settings.UpdateCheckUrl = server.Url("/latest");
                settings.UpdateInstallerUrl = server.Url("/setup.exe");

                string latest;
                Assert.True(AutoUpdateUtility.UpdateAvailable("4.1.9", out latest));
                Assert.Equal("4.2.1", latest);
                Assert.False(AutoUpdateUtility.UpdateAvailable("4.2.1", out latest));

                var file = Path.GetTempFileName() + ".exe";
                Assert.True(DownloadInstaller(file));
                Assert.Equal("installer of 4.2.1", File.ReadAllText(file));
                File.Delete(file);

                // No installer at the address: the download is unsuccessful and leaves no file.
                settings.UpdateInstallerUrl = server.Url("/missing.exe");
                Assert.False(DownloadInstaller(file));
                Assert.False(File.Exists(file));
            }
        }

        static bool DownloadInstaller(string file)
        {
            var download = new InstallerDownload(file);
            UpdateCompleteEventArgs result = null;
            var done = new ManualResetEvent(false);
            download.Completed += (s, e) => { result = e; done.Set(); };
            download.Start();
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(20)), "the download did not end");
            return result.IsSuccessfull;
        }

        [Fact]
        public void ABurningTaskWritesTheListToTheRecordersDisc()
        {
            var folder = Path.Combine(Path.GetTempPath(), "telmelin-burn-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.mpg"), "first");
            File.WriteAllText(Path.Combine(folder, "b.mpg"), "second");
            var title = Path.GetFileName(folder);
            var task = new BurningTask(new[]
            {
                new BurnItem { FileName = Path.Combine(folder, "b.mpg"), OrderIndex = 2 },
                new BurnItem { FileName = Path.Combine(folder, "a.mpg"), OrderIndex = 1 }
            }, title, BurningTask.Devices.First());
            TaskManager.Instance.AddTask(task);
            for (int i = 0; i < 200 && task.Status == VD.Core.Tasks.TaskStatus.Preparing; i++)
                Thread.Sleep(100);

            Assert.Equal(VD.Core.Tasks.TaskStatus.Completed, task.Status);
            var disc = Path.Combine(Path.GetTempPath(), "TelmeLin-discs", title);
            Assert.Equal("first", File.ReadAllText(Path.Combine(disc, "a.mpg")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(disc, "b.mpg")));
            TaskManager.Instance.DeleteTask(task);
            Directory.Delete(disc, true);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PublishingWithoutASignedInAccountIsRefused()
        {
            Assert.Throws<TelmeLinException>(() => FacebookIntegrationOption.PublishMessage("http://video.example/v/1", "A video", "Downloaded"));
            Assert.False(new TwitterIntegrationOption().PostMessage("Downloaded http://video.example/v/1", false));
        }
    }
}
