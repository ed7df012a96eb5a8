using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core
{
    public delegate void InternetConnectionAvailableHandler();

    public delegate void InternetConnectionUnavailableHandler();

    /// <summary>
    /// Tells whether the Internet connection is up by pinging a host: the given one, or the
    /// ConnectionCheckHost setting.
    /// </summary>
    public class NetworkManager
    {
        private const int PING_TIMEOUT = 5000;
        private static readonly NetworkManager instance = new NetworkManager();

        public static NetworkManager Instance
        {
            get { return instance; }
        }

        public event InternetConnectionAvailableHandler InternetConnectionAvailableEvent;

        public event InternetConnectionUnavailableHandler InternetConnectionUnavailableEvent;

        /// <summary>
        /// Pings the host in the background, then raises InternetConnectionAvailableEvent or
        /// InternetConnectionUnavailableEvent.
        /// </summary>
        public Task PingHostAsync(string host)
        {
            host = string.IsNullOrEmpty(host) ? ApplicationSettings.Instance.ConnectionCheckHost : host;
            var ping = new Ping();
            // Mono throws at once for a host it can't resolve: Task.Run hands that on as a failed ping.
            return Task.Run(() => ping.SendPingAsync(host, PING_TIMEOUT)).ContinueWith(t =>
            {
                ping.Dispose();
                bool available = t.Status == TaskStatus.RanToCompletion && t.Result.Status == IPStatus.Success;
                if (t.Exception != null)
                    Logger.Instance.DebugException("PingHostAsync", t.Exception);
                if (available)
                {
                    var handler = InternetConnectionAvailableEvent;
                    if (handler != null)
                        handler();
                }
                else
                {
                    var handler = InternetConnectionUnavailableEvent;
                    if (handler != null)
                        handler();
                }
            });
        }
    }
}
