using System.Net;
using System.Text;

namespace DevLib.Utilities
{
    public interface IUrlHelper
    {
        string GetStringFromURL(string url);
    }

    public class UrlHelper : IUrlHelper
    {
        /// <summary>
        /// The body of a GET request as UTF-8 text; a failed request throws WebException.
        /// </summary>
        public string GetStringFromURL(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }
    }
}
