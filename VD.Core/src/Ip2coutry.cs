using System;
using System.IO;
using System.Net;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core
{
    /// <summary>
    /// Looks up the public IP address of this computer and the country of an IP address, at the
    /// services that the PublicIpAddressUrl and Ip2CountryUrl settings name. Each answers in
    /// plain text. A lookup that fails gives null.
    /// </summary>
    public static class Ip2coutry
    {
        private const int TIMEOUT = 5000;

        public static string PublicIpAddress
        {
            get { return Get(ApplicationSettings.Instance.PublicIpAddressUrl); }
        }

        /// <summary>
        /// The two-letter code of the country of the address.
        /// </summary>
        public static string Ip2Country(string ip)
        {
            return Get(string.Format(ApplicationSettings.Instance.Ip2CountryUrl, Uri.EscapeDataString(ip)));
        }

        private static string Get(string url)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = TIMEOUT;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var text = reader.ReadToEnd().Trim();
                    return text.Length == 0 ? null : text;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.DebugException("Lookup at " + url + " failed", ex);
                return null;
            }
        }
    }
}
