// Stand-in for the bundle's offer and event server (an ad service, not rebuilt): serves the files of a
// folder on loopback (bundle info under v1/bundleinfo/{messageId}, offer installers anywhere) and
// records every request it receives; requests under /v1/event are the installer's events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TelmeLin.Stubs
{
    public class OfferServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;
        private readonly List<string> _requests = new List<string>();

        /// <summary>Serves the folder on http://127.0.0.1:port (a free port when port is 0).</summary>
        public OfferServer(string root, int port = 0)
        {
            _root = root;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Url = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public string Url { get; }

        /// <summary>The requests received so far, as "METHOD /path?query".</summary>
        public List<string> Requests
        {
            get { lock (_requests) return new List<string>(_requests); }
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
            {
                return;
            }

            var line = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
            lock (_requests) _requests.Add(line);
            Console.WriteLine(line);

            var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            var file = Path.Combine(_root, path.Replace('/', Path.DirectorySeparatorChar));
            using (var response = context.Response)
            {
                if (path.Length > 0 && File.Exists(file))
                {
                    var bytes = File.ReadAllBytes(file);
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else if (!path.StartsWith("v1/event/"))
                {
                    response.StatusCode = 404;
                }
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>OfferServer.exe [folder] [port]: serves the folder (default: the current one) until stopped.</summary>
        public static void Main(string[] args)
        {
            var root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            var server = new OfferServer(root, args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("Serving " + root + " on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
