using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VD.Core;
using VD.Core.AutoUpdate;
using VD.Core.Integration;
using VD.Core.Settings;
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
        public void PublishingWithoutASignedInAccountIsRefused()
        {
            Assert.Throws<TelmeLinException>(() => FacebookIntegrationOption.PublishMessage("http://video.example/v/1", "A video", "Downloaded"));
            Assert.False(new TwitterIntegrationOption().PostMessage("Downloaded http://video.example/v/1", false));
        }
    }
}
