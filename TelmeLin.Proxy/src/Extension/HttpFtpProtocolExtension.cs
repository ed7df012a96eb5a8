using System.Net;
using VD.Core.Instrumentation;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// The HTTP and FTP side of the application's connections, set up once at start.
    /// </summary>
    public static class HttpFtpProtocolExtension
    {
        private const int CONNECTIONS_PER_SERVER = 10;
        private static Logger logger = Logger.Instance;

        /// <summary>
        /// Lets several downloads and page requests go to one server at once (the framework
        /// allows two), and sends request bodies without first waiting for "100 Continue".
        /// </summary>
        public static void InitProtocolHandlers()
        {
            logger.Trace("InitProtocolHandlers");
            ServicePointManager.DefaultConnectionLimit = CONNECTIONS_PER_SERVER;
            ServicePointManager.Expect100Continue = false;
        }
    }
}
