using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using PacketDotNet;
using Proxy;
using SharpPcap;
using SharpPcap.LibPcap;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// The history catcher: listens on a network device (WinPcap on Windows, libpcap elsewhere)
    /// to the TCP traffic of this machine, puts each connection's HTTP requests and responses
    /// together and hands them to the cache's extenders: every request is offered to each of them,
    /// and the response goes to those that took its request. The device is the one the setting
    /// DeviceListened names, else the first one with a non-loopback IPv4 address.
    /// </summary>
    public class TcpListener
    {
        private const int READ_TIMEOUT = 500;
        private const string FILTER = "tcp";
        private static Logger logger = Logger.Instance;

        private readonly ICache cache;
        private readonly Dictionary<string, Connection> connections = new Dictionary<string, Connection>();
        private ILiveDevice device;

        public TcpListener(ICache cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            cache = cacheManager;
        }

        /// <summary>The name of the device listened, once listening began.</summary>
        public string DeviceListened { get; private set; }

        public void BeginListening()
        {
            logger.Trace("BeginListening");
            ILiveDevice selected = SelectDevice(ApplicationSettings.Instance.DeviceListened);
            if (device != null && device.Name == selected.Name)
                return;
            // Another device is named now: it takes the old one's place.
            StopListening();
            logger.Trace(string.Format("{0} cache extenders", cache.Extenders.Count));
            selected.OnPacketArrival += device_OnPacketArrival;
            selected.Open(DeviceModes.None, READ_TIMEOUT);
            selected.Filter = FILTER;
            selected.StartCapture();
            device = selected;
            DeviceListened = selected.Name;
        }

        public void StopListening()
        {
            logger.Trace("StopListening");
            if (device == null)
                return;
            device.StopCapture();
            device.Close();
            device.OnPacketArrival -= device_OnPacketArrival;
            device = null;
            connections.Clear();
        }

        private static ILiveDevice SelectDevice(string name)
        {
            var devices = CaptureDeviceList.Instance;
            ILiveDevice named = devices.FirstOrDefault(d => d.Name == name || (!string.IsNullOrEmpty(name) && d.Description == name));
            if (named != null)
                return named;
            ILiveDevice connected = devices.OfType<LibPcapLiveDevice>().FirstOrDefault(d => !d.Loopback
                && d.Addresses.Any(a => a.Addr != null && a.Addr.ipAddress != null
                    && a.Addr.ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                    && !IPAddress.IsLoopback(a.Addr.ipAddress)));
            if (connected == null)
                throw new InvalidOperationException("No network device to listen on.");
            return connected;
        }

        private void device_OnPacketArrival(object sender, PacketCapture e)
        {
            try
            {
                RawCapture raw = e.GetPacket();
                Packet packet = Packet.ParsePacket(raw.LinkLayerType, raw.Data);
                var ip = packet.Extract<IPPacket>();
                var tcp = packet.Extract<TcpPacket>();
                if (ip != null && tcp != null)
                    OnSegment(ip.SourceAddress + ":" + tcp.SourcePort, ip.DestinationAddress + ":" + tcp.DestinationPort, tcp);
            }
            catch (Exception ex)
            {
                logger.DebugException("device_OnPacketArrival", ex);
            }
        }

        private void OnSegment(string source, string destination, TcpPacket tcp)
        {
            byte[] data = tcp.PayloadData ?? new byte[0];
            Connection connection;
            bool fromClient = connections.TryGetValue(source + " " + destination, out connection);
            if (!fromClient && !connections.TryGetValue(destination + " " + source, out connection))
            {
                // A connection is followed from its first request on; others are not HTTP or began
                // before the listener.
                if (data.Length == 0 || !HttpStreamReader.StartsRequest(data, 0, data.Length))
                    return;
                connection = new Connection(this);
                connections.Add(source + " " + destination, connection);
                fromClient = true;
            }
            TcpStream stream = fromClient ? connection.Request : connection.Response;
            stream.Add(tcp.SequenceNumber, data);
            if (tcp.Finished || tcp.Reset)
            {
                stream.Ended = true;
                if (!fromClient || tcp.Reset)
                    connection.Response.Reader.Close();
                if (tcp.Reset || (connection.Request.Ended && connection.Response.Ended))
                    connections.Remove(fromClient ? source + " " + destination : destination + " " + source);
            }
        }

        /// <summary>The request line's URL: absolute as sent to a proxy, else made with the Host header.</summary>
        private static string RequestURL(HttpMessage request)
        {
            string[] parts = request.StartLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : string.Empty;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return target;
            return "http://" + request.Headers["host"] + target;
        }

        private void OnRequest(Connection connection, HttpMessage request)
        {
            request.KeepBody = false;
            var pending = new PendingRequest
            {
                URL = RequestURL(request),
                Method = request.StartLine.Split(' ')[0]
            };
            foreach (ICacheExtender extender in cache.Extenders)
            {
                try
                {
                    if (extender.HandleRequestedResult(pending.URL, request.Headers))
                        pending.Extenders.Add(extender);
                }
                catch (Exception ex)
                {
                    logger.DebugException("HandleRequestedResult " + pending.URL, ex);
                }
            }
            connection.Pending.Enqueue(pending);
        }

        private void OnResponseHeader(Connection connection, HttpMessage response)
        {
            PendingRequest pending = connection.Pending.Count > 0 ? connection.Pending.Peek() : null;
            int status = StatusCode(response);
            response.HasBody = status >= 200 && status != 204 && status != 304
                && (pending == null || pending.Method != "HEAD");
            response.KeepBody = pending != null && pending.Extenders.Count > 0;
        }

        private void OnResponse(Connection connection, HttpMessage response)
        {
            if (StatusCode(response) < 200 || connection.Pending.Count == 0)
                return;
            PendingRequest pending = connection.Pending.Dequeue();
            if (pending.Extenders.Count == 0)
                return;
            byte[] message = response.ToArray();
            foreach (ICacheExtender extender in pending.Extenders)
            {
                try
                {
                    extender.HanledReceivedResult(pending.URL, response.Headers, new MemoryStream(message));
                }
                catch (Exception ex)
                {
                    logger.DebugException("HanledReceivedResult " + pending.URL, ex);
                }
            }
        }

        private static int StatusCode(HttpMessage response)
        {
            string[] parts = response.StartLine.Split(' ');
            int status;
            return parts.Length > 1 && int.TryParse(parts[1], out status) ? status : 0;
        }

        private class PendingRequest
        {
            public string URL;
            public string Method;
            public List<ICacheExtender> Extenders = new List<ICacheExtender>();
        }

        private class Connection
        {
            public readonly TcpStream Request;
            public readonly TcpStream Response;
            public readonly Queue<PendingRequest> Pending = new Queue<PendingRequest>();

            public Connection(TcpListener listener)
            {
                Request = new TcpStream(new HttpStreamReader(false, r => listener.OnRequest(this, r), r => { }));
                Response = new TcpStream(new HttpStreamReader(true, r => listener.OnResponseHeader(this, r), r => listener.OnResponse(this, r)));
            }
        }

        /// <summary>One direction of a connection: puts its segments in sequence order for the reader.</summary>
        private class TcpStream
        {
            public readonly HttpStreamReader Reader;
            public bool Ended;
            private readonly Dictionary<uint, byte[]> ahead = new Dictionary<uint, byte[]>();
            private bool started;
            private uint next;

            public TcpStream(HttpStreamReader reader)
            {
                Reader = reader;
            }

            public void Add(uint sequence, byte[] data)
            {
                if (data.Length == 0)
                    return;
                if (!started)
                {
                    started = true;
                    next = sequence;
                }
                int offset = (int)(next - sequence);
                if (offset < 0)
                {
                    ahead[sequence] = data;
                    return;
                }
                while (data != null)
                {
                    if (offset < data.Length)
                    {
                        Reader.Write(offset == 0 ? data : data.Skip(offset).ToArray());
                        next += (uint)(data.Length - offset);
                    }
                    if (ahead.TryGetValue(next, out data))
                        ahead.Remove(next);
                    offset = 0;
                }
            }
        }
    }
}
