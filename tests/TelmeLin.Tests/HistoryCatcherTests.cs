using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using TelmeLin.Proxy.Extension;
using VD.Core.Settings;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>The listener sees all loopback traffic: no other test runs meanwhile.</summary>
    [CollectionDefinition("HistoryCatcher", DisableParallelization = true)]
    public class HistoryCatcherCollection
    {
    }

    /// <summary>
    /// The history catcher as App starts it: a TelmeLinCache on a folder and a TcpListener on it,
    /// here listening on the loopback device (capture needs root, as CI runs). A browser's page
    /// requests go through a loopback server acting as its proxy.
    /// </summary>
    [Collection("HistoryCatcher")]
    public class HistoryCatcherTests : IDisposable
    {
        const string WatchURL = "http://www.youtube.com/watch?v=lo0pBack1";
        const string Title = "A video watched on loopback";
        static readonly string[] Mirrors =
        {
            "http://v1.cache.example/videoplayback?id=7f1&itag=34&expire=1300000000&signature=A1",
            "http://v2.cache.example/videoplayback?id=7f1&itag=18&expire=1300000000&signature=B2"
        };

        readonly string folder = Path.Combine(Path.GetTempPath(), "telmelin-cache-" + Guid.NewGuid().ToString("N"));

        /// <summary>A watch page in the format 006 reads: the title meta tag and the player's fmt_url_map.</summary>
        static byte[] WatchPage()
        {
            string fmtUrlMap = HttpUtility.UrlEncode("34|" + Mirrors[0] + ",18|" + Mirrors[1]);
            return Encoding.UTF8.GetBytes("<html><head><meta name=\"title\" content=\"" + Title + "\"></head><body>\n" +
                "<script>var swfConfig = {\"url\": \"http:\\/\\/www.youtube.com\\/player.swf\", \"args\": {\"fmt_url_map\": \"" +
                fmtUrlMap + "\", \"t\": \"x\"}};</script></body></html>");
        }

        static byte[] Gzip(byte[] data)
        {
            var result = new MemoryStream();
            using (var gzip = new GZipStream(result, CompressionMode.Compress))
                gzip.Write(data, 0, data.Length);
            return result.ToArray();
        }

        /// <summary>
        /// Starts the listener on "lo", serves the given responses in turn on one keep-alive
        /// connection as a proxy would, requests the URLs through it and waits for the cache.
        /// </summary>
        void Browse(ICache cache, string[] urls, Func<int, byte[]> response)
        {
            ApplicationSettings.Instance.DeviceListened = "lo";
            var listener = new TelmeLin.Proxy.Extension.TcpListener(cache);
            listener.BeginListening();
            try
            {
                Assert.Equal("lo", listener.DeviceListened);
                var server = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                server.Start();
                var serving = new Thread(() =>
                {
                    using (var client = server.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        for (int i = 0; i < urls.Length; i++)
                        {
                            while (reader.ReadLine().Length > 0)
                            {
                            }
                            byte[] bytes = response(i);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                });
                serving.Start();
                var proxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
                foreach (string url in urls)
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);
                    request.Proxy = proxy;
                    using (var answer = request.GetResponse())
                        answer.GetResponseStream().CopyTo(Stream.Null);
                }
                serving.Join(10000);
                server.Stop();
                for (int i = 0; i < 100 && cache.CachedItems.Count == 0; i++)
                    Thread.Sleep(100);
                Thread.Sleep(500);
            }
            finally
            {
                listener.StopListening();
            }
        }

        static byte[] Response(string headers, byte[] body)
        {
            return Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\n" + headers + "\r\n").Concat(body).ToArray();
        }

        static void AssertWatchedItem(ICache cache)
        {
            var item = Assert.Single(cache.CachedItems);
            Assert.Equal(Title, item.Caption);
            Assert.Equal(WatchURL, item.RefererURL);
            Assert.Equal(Mirrors, item.ItemLocations);
        }

        [Fact]
        public void WatchedPageIsRecordedKeptAcrossCachesAndDestroyed()
        {
            var cache = new TelmeLinCache(folder);
            byte[] body = Gzip(WatchPage());
            Browse(cache, new[] { WatchURL }, i => Response("Content-Encoding: gzip\r\nContent-Length: " + body.Length + "\r\n", body));
            AssertWatchedItem(cache);

            var reopened = new TelmeLinCache(folder);
            AssertWatchedItem(reopened);
            reopened.DestroyCacheItem(Mirrors[1]);
            Assert.Empty(reopened.CachedItems);
            Assert.Empty(new TelmeLinCache(folder).CachedItems);
        }

        /// <summary>
        /// On one connection each response goes with its own request: an other page first, then
        /// the watch page chunked, twice; the second visit adds no second item.
        /// </summary>
        [Fact]
        public void ChunkedWatchPageAfterAnOtherPageOnOneConnectionIsRecordedOnce()
        {
            var cache = new TelmeLinCache(folder);
            byte[] page = Gzip(WatchPage());
            byte[] chunked = Encoding.ASCII.GetBytes("100\r\n").Concat(page.Take(256))
                .Concat(Encoding.ASCII.GetBytes("\r\n" + (page.Length - 256).ToString("x") + "\r\n")).Concat(page.Skip(256))
                .Concat(Encoding.ASCII.GetBytes("\r\n0\r\n\r\n")).ToArray();
            byte[] other = Encoding.ASCII.GetBytes("<html><head><meta name=\"title\" content=\"Other\"></head></html>");
            Browse(cache, new[] { "http://www.youtube.com/results?q=a", WatchURL, WatchURL }, i => i == 0
                ? Response("Content-Length: " + other.Length + "\r\n", other)
                : Response("Content-Encoding: gzip\r\nTransfer-Encoding: chunked\r\n", chunked));
            AssertWatchedItem(cache);
        }

        /// <summary>The player's separate info request: its answer is recorded under the watch page its video_id names.</summary>
        [Fact]
        public void InfoAnswerIsRecordedUnderTheWatchPageOfItsVideoId()
        {
            var cache = new TelmeLinCache(folder);
            byte[] info = Encoding.ASCII.GetBytes("status=ok&fmt_url_map=" + HttpUtility.UrlEncode("34|" + Mirrors[0] + ",18|" + Mirrors[1]) +
                "&title=" + HttpUtility.UrlEncode(Title) + "&video_id=lo0pBack1");
            Browse(cache, new[] { "http://www.youtube.com/get_video_info?video_id=lo0pBack1&el=embedded" },
                i => Response("Content-Length: " + info.Length + "\r\n", info));
            AssertWatchedItem(cache);
        }

        /// <summary>The settings window names another device while the catcher runs (App hands it to BeginListening).</summary>
        [Fact]
        public void NewlyNamedDeviceTakesTheOldOnesPlace()
        {
            ApplicationSettings.Instance.DeviceListened = "lo";
            var listener = new TelmeLin.Proxy.Extension.TcpListener(new TelmeLinCache(folder));
            listener.BeginListening();
            try
            {
                ApplicationSettings.Instance.DeviceListened = "any";
                listener.BeginListening();
                Assert.Equal("any", listener.DeviceListened);
            }
            finally
            {
                listener.StopListening();
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
