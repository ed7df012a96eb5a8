using System.IO;
using System.Net;

namespace DevLib.Utilities
{
    public static class WebExtensions
    {
        private static readonly ILogWriter _logWriter = new LogWriter();

        /// <summary>Bytes received by the last <see cref="DownloadCarrierAsOfferAsync"/>.</summary>
        public static long DownloadBytesReceived { get; private set; }

        /// <summary>
        /// Downloads the URL into the file and returns its size; a failed request throws WebException.
        /// </summary>
        public static int DownloadFile(this string url, string path, int timeout)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            using (var response = request.GetResponse())
            using (var input = response.GetResponseStream())
            using (var output = File.Create(path))
            {
                input.CopyTo(output);
                return (int)output.Length;
            }
        }

        /// <summary>
        /// Downloads the carrier offered as an offer; returns when the download has ended, false if it failed.
        /// </summary>
        public static bool DownloadCarrierAsOfferAsync(this string url, string path, int timeout)
        {
            DownloadBytesReceived = 0;
            try
            {
                DownloadBytesReceived = url.DownloadFile(path, timeout);
                return true;
            }
            catch (WebException e)
            {
                _logWriter.Error(e);
                return false;
            }
        }
    }
}
