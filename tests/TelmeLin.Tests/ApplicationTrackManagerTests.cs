using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GAMeasurement;
using Xunit;

namespace TelmeLin.Tests
{
    public class ApplicationTrackManagerTests
    {
        [Fact]
        public void HitsPostedInARowAllReachTheServerInOrder()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            var received = new List<string>();
            var proxy = WebRequest.DefaultWebProxy;
            // The tracker's endpoint stays; the framework's default proxy leads it to the listener.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
            try
            {
                var manager = ApplicationTrackManager.Instance;
                manager.LogEvent("app", "start", "p1");
                manager.LogEvent("app", "click", "p2");
                manager.LogScreen("Settings", 640, 480);

                while (received.Count < 3)
                {
                    var get = listener.BeginGetContext(null, null);
                    Assert.True(get.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20)), "hit " + (received.Count + 1) + " did not arrive");
                    var context = listener.EndGetContext(get);
                    Assert.EndsWith("/collect", context.Request.RawUrl);
                    using (var reader = new StreamReader(context.Request.InputStream))
                        received.Add(reader.ReadToEnd());
                    context.Response.Close();
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                listener.Close();
            }

            Assert.Contains("t=event&ec=app&ea=start&el=p1", received[0]);
            Assert.Contains("&an=TelmeLin", received[0]);
            Assert.Contains("t=event&ec=app&ea=click&el=p2", received[1]);
            Assert.Contains("t=appview&an=TelmeLin&cd=Settings&vp=640x480", received[2]);
            Assert.StartsWith("tid=UA-00000000-1&cid=", received[2]);
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
