using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
    /// A site on loopback (a free port): answers each request with what the handler gives for it,
    /// 404 for null.
    /// </summary>
    public class LoopbackSite : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Func<HttpListenerRequest, string> handler;

        public LoopbackSite(Func<HttpListenerRequest, string> handler)
        {
            this.handler = handler;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        void Serve()
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var text = handler(context.Request);
                    if (text == null)
                        context.Response.StatusCode = 404;
                    var body = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was closed
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class FeedsSearchUpdateTests : IClassFixture<VDCoreSettingsFolder>
    {
        static readonly DateTime Day = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Local);

        /// <summary>An RSS 2.0 document of (title, link, published) items.</summary>
        static string Rss(params Tuple<string, string, DateTime>[] items)
        {
            return "<rss version=\"2.0\"><channel><title>t</title><link>http://site.example/</link><description>d</description>" +
                string.Concat(items.Select(i => "<item><title>" + i.Item1 + "</title><link>" + i.Item2 + "</link><pubDate>" +
                    i.Item3.ToUniversalTime().ToString("ddd, dd MMM yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " GMT</pubDate></item>")) +
                "</channel></rss>";
        }

        [Fact]
        public void FeedsListTheirItemsAndAutoDownloadQueuesOnlyItemsNewerThanDownloadSince()
        {
            using (var site = new LoopbackSite(r => r.Url.AbsolutePath.EndsWith(".mp4") ? "video" : null))
            using (var feeds = new LoopbackSite(r => Rss(
                Tuple.Create("First", site.Url + "v/1.mp4", Day),
                Tuple.Create("Third", site.Url + "v/3.mp4", Day.AddDays(2)),
                Tuple.Create("Second", site.Url + "v/2.mp4", Day.AddDays(1)))))
            {
                var folder = Path.Combine(Path.GetTempPath(), "telmelin-feeds-" + Guid.NewGuid().ToString("N"));
                var listed = new FeedDescription { Name = "listed", Location = new ResourceLocation(feeds.Url + "listed"), DownloadSince = Day.AddDays(-1) };
                var auto = new FeedDescription
                {
                    Name = "auto", Location = new ResourceLocation(feeds.Url + "auto"), AutoDownload = true,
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
                    Assert.Equal(site.Url + "v/2.mp4", listed.Items[1].LinkUrl);

                    Assert.Equal(new[] { "Second", "Third" }, queued.Single().Select(i => i.VideoName));
                    var tasks = TaskManager.Instance.Tasks.OfType<DownloadTask>().Where(t => t.VideoPageUrl.StartsWith(site.Url)).ToList();
                    Assert.Equal(new[] { site.Url + "v/2.mp4", site.Url + "v/3.mp4" }, tasks.Select(t => t.VideoPageUrl));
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
                    foreach (var task in TaskManager.Instance.Tasks.OfType<DownloadTask>().Where(t => t.VideoPageUrl.StartsWith(site.Url)).ToList())
                        TaskManager.Instance.DeleteTask(task);
                    try { Directory.Delete(folder, true); } catch (IOException) { }
                }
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
            using (var site = new LoopbackSite(r =>
            {
                var q = r.QueryString["q"];
                return Rss(Tuple.Create(q + " on " + r.Url.AbsolutePath.Substring(1), "http://site.example/" + r.QueryString["type"] + "/" + Uri.EscapeDataString(q), Day));
            }))
            {
                ApplicationSettings.Instance.SearchFeedUrl = site.Url + "{0}?type={1}&q={2}";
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
            using (var site = new LoopbackSite(r => r.Url.AbsolutePath == "/latest" ? "4.2.1\n" : r.Url.AbsolutePath == "/setup.exe" ? "installer of 4.2.1" : null))
            {
                var settings = ApplicationSettings.Instance;
                settings.UpdateCheckUrl = site.Url + "latest";
                settings.UpdateInstallerUrl = site.Url + "setup.exe";

                string latest;
                Assert.True(AutoUpdateUtility.UpdateAvailable("4.1.9", out latest));
                Assert.Equal("4.2.1", latest);
                Assert.False(AutoUpdateUtility.UpdateAvailable("4.2.1", out latest));

                var file = Path.GetTempFileName() + ".exe";
                Assert.True(DownloadInstaller(file));
                Assert.Equal("installer of 4.2.1", File.ReadAllText(file));
                File.Delete(file);

                // No installer at the address: the download is unsuccessful and leaves no file.
                settings.UpdateInstallerUrl = site.Url + "missing.exe";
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
