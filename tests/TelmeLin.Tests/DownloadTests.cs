using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.Tasks;
using VD.Core.Video;
using VD.Core.Video.Impl;
using VD.Core.VideoConversion;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// A loopback HTTP server (port 0) that is also the framework's proxy while a test holds it
    /// (the sites of the downloads, feeds, search and update tests): it answers absolute (proxied) and plain request lines alike, by path and query,
    /// and honours "Range: bytes=N-". A route may hold its answer after half the body until Gate is set.
    /// </summary>
    public class SiteServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;
        public readonly Dictionary<string, Func<int, byte[]>> Routes = new Dictionary<string, Func<int, byte[]>>();
        public readonly List<string> Requests = new List<string>();
        public readonly ManualResetEvent Gate = new ManualResetEvent(true);
        public string HeldPath;

        public SiteServer()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() => Answer(client)) { IsBackground = true }.Start();
            }
        }

        void Answer(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string target = reader.ReadLine().Split(' ')[1], line, range = null;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                        if (line.StartsWith("Range:", StringComparison.OrdinalIgnoreCase))
                            range = line.Substring(6).Trim();
                    string path = target.StartsWith("http") ? new Uri(target).PathAndQuery : target;
                    lock (Requests) Requests.Add(path + (range == null ? "" : " " + range));
                    Func<int, byte[]> route;
                    int status = Routes.TryGetValue(path, out route) ? 200 : 404;
                    byte[] body = route == null ? new byte[0] : route(status);
                    if (body == null) { status = 500; body = new byte[0]; }
                    int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
                    if (from > 0 && status == 200) status = 206;
                    var head = string.Format("HTTP/1.1 {0} X\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", status, body.Length - from);
                    stream.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);
                    int half = path == HeldPath && from == 0 ? body.Length / 2 : body.Length;
                    stream.Write(body, from, half - from);
                    stream.Flush();
                    if (half < body.Length)
                    {
                        Gate.WaitOne();
                        stream.Write(body, half, body.Length - half);
                    }
                }
                catch (IOException) { }
            }
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = oldProxy;
            Gate.Set();
            listener.Stop();
        }
    }

    [CollectionDefinition("Downloads", DisableParallelization = true)]
    public class DownloadsCollection
    {
    }

    /// <summary>
    /// Downloads through TaskManager as the Download panel starts them (URL, title, folder, the
    /// selected profile), from sites served on loopback.
    /// </summary>
    [Collection("Downloads")]
    public class DownloadTests : IClassFixture<VDCoreSettingsFolder>, IDisposable
    {
        readonly SiteServer server = new SiteServer();
        readonly string folder = Path.Combine(Path.GetTempPath(), "telmelin-downloads-" + Guid.NewGuid().ToString("N"));
        readonly VideoConversionProfile profile = ConversionProfileManager.Instance.FindById(ConversionProfileManager.DEFAULT_PROFILE_ID);

        public DownloadTests(VDCoreSettingsFolder home)
        {
            Directory.CreateDirectory(folder);
        }

        static byte[] Media(int size, int seed)
        {
            var data = new byte[size];
            new Random(seed).NextBytes(data);
            return data;
        }

        static void WaitForEnd(DownloadTask task)
        {
            for (int i = 0; i < 300 && (task.IsWorking || task.Status == TaskStatus.Preparing); i++)
                Thread.Sleep(100);
        }

        DownloadTask Add(string url)
        {
            return TaskManager.Instance.AddDownloadTask(url, null, folder, profile, null, false);
        }

        [Fact]
        public void DirectMediaLinkEndsAsACompleteFileInTheFolder()
        {
            var media = Media(300000, 1);
            server.Routes["/media/clip.mp4"] = s => media;

            var task = Add(server.Url("/media/clip.mp4"));
            WaitForEnd(task);

            Assert.Equal(TaskStatus.Completed, task.Status);
            Assert.Equal(Path.Combine(folder, "clip.mp4"), task.SpecifiedTargetFile);
            Assert.Equal(media, File.ReadAllBytes(task.SpecifiedTargetFile));
            Assert.Contains(task.SpecifiedTargetFile, CompletedOperationsManager.Instance.CompletedOperations);
        }

        [Fact]
        public void YouTubeWatchPageDownloadsItsBestStreamUnderThePageTitle()
        {
            var low = Media(1000, 2);
            var high = Media(200000, 3);
            string map = WebUtility.UrlEncode("18|http://r1.youtube.example/videoplayback?id=low,22|http://r1.youtube.example/videoplayback?id=high");
            string page = "<html><head><meta name=\"title\" content=\"Cats &amp; dogs\"></head><body><script>var swfConfig = {\"url\": \"http:\\/\\/s.example\\/player.swf\", " +
                "\"args\": {\"video_id\": \"abc123\", \"fmt_url_map\": \"" + map + "\", \"t\": \"x\"}};</script></body></html>";
            server.Routes["/watch?v=abc123"] = s => Encoding.UTF8.GetBytes(page);
            server.Routes["/videoplayback?id=low"] = s => low;
            server.Routes["/videoplayback?id=high"] = s => high;

            Assert.Equal("YouTube", "http://www.youtube.com/watch?v=abc123".GetHandlerByURL().Name);
            var task = Add("http://www.youtube.com/watch?v=abc123");
            WaitForEnd(task);

            Assert.Equal(TaskStatus.Completed, task.Status);
            Assert.Equal(Path.Combine(folder, "Cats & dogs.mp4"), task.SpecifiedTargetFile);
            Assert.Equal(high, File.ReadAllBytes(task.SpecifiedTargetFile));
            Assert.Equal(720, task.ResourceLocation.VideoHeight);
        }

        [Fact]
        public void PageReadTwiceIsReadTwiceAndKeptNotAsACachedVideo()
        {
            string map = WebUtility.UrlEncode("18|http://r1.youtube.example/videoplayback?id=play");
            server.Routes["/watch?v=play1"] = s => Encoding.UTF8.GetBytes("<meta name=\"title\" content=\"Play\">\"fmt_url_map\": \"" + map + "\"");
            var location = new ResourceLocation("http://www.youtube.com/watch?v=play1");

            var downloader = new YouTubeDownloader();
            Assert.Equal("Play", downloader.GetInitialResourceInfo(location, false).Title);
            Assert.Equal("Play", downloader.GetInitialResourceInfo(location, false).Title);

            Assert.Equal(2, server.Requests.Count(r => r == "/watch?v=play1"));
            Assert.Null(VD.Core.VideoCaching.VideoCache.Instance.GetCacheItem(location.URL, (VideoQuality)location.VideoStreamQuality));
        }

        [Fact]
        public void WatchPageWithoutStreamsEndsFailedValidation()
        {
            server.Routes["/watch?v=gone1"] = s => Encoding.UTF8.GetBytes("<html><meta name=\"title\" content=\"Removed\"></html>");

            var task = Add("http://www.youtube.com/watch?v=gone1");
            WaitForEnd(task);

            Assert.Equal(TaskStatus.FailedValidation, task.Status);
            Assert.Null(task.SpecifiedTargetFile);
        }

        [Fact]
        public void PlaylistPageGivesItsWatchPagesInOrderWithRelativeLinksReadAgainstThePage()
        {
            string page = "<a href=\"/watch?v=b2&amp;list=PL1\"></a><a href=\"http://www.youtube.com/watch?v=a1\"></a><a href=\"/watch?v=b2\"></a>";
            server.Routes["/playlist?list=PL1"] = s => Encoding.UTF8.GetBytes(page);
            string url = "http://www.youtube.com/playlist?list=PL1";

            var handler = url.GetPlaylistDownloader();
            var items = ((IPlaylistDownloader)Activator.CreateInstance(handler.Type)).GetPlaylistItems(url);

            Assert.Equal(new[] { "http://www.youtube.com/watch?v=b2", "http://www.youtube.com/watch?v=a1" }, items);
            Assert.Null("http://www.youtube.com/watch?v=b2".GetPlaylistDownloader());
        }

        [Fact]
        public void TwoRunningDownloadsOfOneFileNameGetTwoFiles()
        {
            var first = Media(200000, 5);
            var second = Media(200000, 6);
            server.Routes["/x/same.mp4"] = s => first;
            server.Routes["/y/same.mp4"] = s => second;
            server.HeldPath = "/x/same.mp4";
            server.Gate.Reset();

            var a = Add(server.Url("/x/same.mp4"));
            for (int i = 0; i < 300 && a.Progress < 50; i++)
                Thread.Sleep(50);
            var b = Add(server.Url("/y/same.mp4"));
            WaitForEnd(b);
            server.Gate.Set();
            WaitForEnd(a);

            Assert.Equal(Path.Combine(folder, "same.mp4"), a.SpecifiedTargetFile);
            Assert.Equal(Path.Combine(folder, "same (1).mp4"), b.SpecifiedTargetFile);
            Assert.Equal(first, File.ReadAllBytes(a.SpecifiedTargetFile));
            Assert.Equal(second, File.ReadAllBytes(b.SpecifiedTargetFile));
        }

        [Fact]
        public void AddressOfNoSupportedSiteIsRefused()
        {
            string url = "http://www.example.com/videos/page.html";
            int count = TaskManager.Instance.Tasks.Count;

            Assert.Null(url.GetHandlerByURL());
            Assert.Throws<TelmeLinException>(() => Add(url));
            Assert.Equal(count, TaskManager.Instance.Tasks.Count);
        }

        [Fact]
        public void PausedDownloadResumesIntoTheSameFile()
        {
            var media = Media(400000, 4);
            server.Routes["/media/long.flv"] = s => media;
            server.HeldPath = "/media/long.flv";
            server.Gate.Reset();

            var task = Add(server.Url("/media/long.flv"));
            for (int i = 0; i < 300 && task.Progress < 50; i++)
                Thread.Sleep(50);
            TaskManager.Instance.PauseTask(task);
            Assert.Equal(TaskStatus.Suspending, task.Status);
            Assert.False(task.IsWorking);
            server.Gate.Set();

            TaskManager.Instance.ResumeTask(task);
            WaitForEnd(task);

            Assert.Equal(TaskStatus.Completed, task.Status);
            Assert.Equal(Path.Combine(folder, "long.flv"), task.SpecifiedTargetFile);
            Assert.Equal(media, File.ReadAllBytes(task.SpecifiedTargetFile));
            Assert.Contains("/media/long.flv bytes=" + media.Length / 2 + "-", server.Requests);
        }

        [Fact]
        public void ServerErrorEndsTheTaskFailedWithALogItem()
        {
            server.Routes["/media/broken.mp4"] = s => null;

            var task = Add(server.Url("/media/broken.mp4"));
            WaitForEnd(task);

            Assert.Equal(TaskStatus.Failed, task.Status);
            Assert.False(File.Exists(Path.Combine(folder, "broken.mp4")));
            var item = LogManager.Instance.ToList().Last(i => i.Exception is VideoServerException);
            Assert.Equal(LogItemType.Error, item.Type);
            Assert.Contains("500", item.Exception.Message);
        }

        public void Dispose()
        {
            server.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
