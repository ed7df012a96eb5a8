using System;
using System.IO;
using System.Net;
using System.Text;
using VD.Core.Instrumentation;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// Reads a site's video page into its streams. The handler of a URL names the type; callers
    /// create it with Activator.CreateInstance. Pages are read through the framework's proxy
    /// setting (WebRequest.DefaultWebProxy).
    /// </summary>
    public abstract class BaseVideoDownloader
    {
        protected static Logger logger = Logger.Instance;

        /// <summary>
        /// Reads the page of location; the flags are not read by the handlers here (every call reads
        /// the page). Null when the page gives no video; a server error throws VideoServerException.
        /// </summary>
        public InitialResourceInfo GetInitialResourceInfo(ResourceLocation location, bool refresh,
            bool flag2 = false, bool flag3 = false, bool flag4 = false)
        {
            logger.Trace(string.Format("GetInitialResourceInfo url={0} refresh={1}", location.URL, refresh));
            return ReadResourceInfo(location);
        }

        /// <summary>
        /// Reads the page of location into its title and streams; null when the page gives no video.
        /// </summary>
        protected abstract InitialResourceInfo ReadResourceInfo(ResourceLocation location);

        /// <summary>
        /// The title of the feed at url.
        /// </summary>
        public virtual string GetRssFeedTitle(string url)
        {
            return TitleOf(ReadPage(url));
        }

        /// <summary>
        /// True when the server gives the link (answers a request for it without an error).
        /// </summary>
        public static bool IsDownloadLinkValid(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                using (var response = (HttpWebResponse)request.GetResponse())
                    return (int)response.StatusCode < 400;
            }
            catch (Exception ex)
            {
                logger.TraceException(string.Format("IsDownloadLinkValid url={0}", url), ex);
                return false;
            }
        }

        /// <summary>
        /// The text of the page at url; an error answer throws VideoServerException.
        /// </summary>
        protected static string ReadPage(string url)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                var error = ex.Response as HttpWebResponse;
                throw new VideoServerException(error != null
                    ? string.Format("The server answered {0} {1} for {2}", (int)error.StatusCode, error.StatusDescription, url)
                    : string.Format("The page {0} can't be read: {1}", url, ex.Message), ex);
            }
        }

        /// <summary>
        /// The content of a page's title meta tag, HTML-decoded.
        /// </summary>
        protected static string TitleOf(string page)
        {
            string title = TextUtil.JustAfter(page, "<meta name=\"title\" content=\"", "\">");
            return string.IsNullOrEmpty(title) ? title : WebUtility.HtmlDecode(title);
        }
    }
}
