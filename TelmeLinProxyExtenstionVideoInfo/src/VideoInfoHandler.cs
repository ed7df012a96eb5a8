/*
 * Base class for proxy cache extenders that read intercepted video-site responses and record video
 * titles and mirror URLs in the shared cache. HanledReceivedResult is the cache's entry point and
 * forwards readable streams to the subclass's ParseReceivedResult. A subclass usually first calls
 * ParseReceivedStream to split the raw HTTP response and decompress its body. It then fills
 * videoInfo and calls SetCacheItem, which either merges the mirrors into an existing cache item or
 * appends a new one. GetVideoName answers later title lookups from videoInfo.
 */
using System.IO.Compression;
using System.IO;
using System.Text;
using System.Linq;
using System;
using System.Collections.Specialized;
using Proxy;
using VD.Core;
using TelmeLin.Proxy.Extension;
using NLog;
using System.Collections.Generic;
using TelmeLin.Proxy.Utils;
using VD.Core.Video;
namespace TelmeLin.Proxy.Extension.VideoInfoHandling
{
    public abstract class VideoInfoHandler : ICacheExtender
    {
        #region Contants

        private const string HEADER_CONTENT_ENCODING = "Content-Encoding";
        private const string HEADER_CONTENT_ENCODING1 = "content-encoding";
        private const string HEADER_CONTENT_GZIP = "gzip";
        private const string HEADER_CONTENT_DEFLATE = "deflate";
        #endregion

        protected static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared cache that every SetCacheItem overload reads and appends to. The constructor
        /// rejects null, so it is always set.
        /// </summary>
        protected ICache cacheManager;

        public VideoInfoHandler(ICache cacheManager)
        {
            if (cacheManager == null)
                throw new ArgumentNullException("cacheManager");
            this.cacheManager = cacheManager;
        }

        /// <summary>
        /// Maps a page URL to the video title. Subclasses fill it, and GetVideoName reads it.
        /// </summary>
        protected Dictionary<string, string> videoInfo = new Dictionary<string, string>();

        public abstract bool HandleRequestedResult(string requestedURL, StringDictionary headers);
        protected abstract void ParseReceivedResult(string resultURL, StringDictionary headers, Stream resStream);
        public abstract string GetMappedURL(string requestedURL);
        
        #region ICacheExtender Members

        /// <summary>
        /// Null or unreadable streams are silently ignored, so subclasses never receive them.
        /// </summary>
        public void HanledReceivedResult(string resultURL, StringDictionary headers, Stream resStream)
        {
            logger.Trace("HanledReceivedResult");
            if (resStream != null && resStream.CanRead)
            {
                ParseReceivedResult(resultURL, headers, resStream);
            }
        }

        public string GetVideoName(string videoStreamURL)
        {
            logger.Trace(string.Format("GetVideoName videoStreamURL={0}", videoStreamURL));
            // Returns null for a URL that has no recorded title, including one whose info response
            // failed to parse.
            if (videoInfo.Keys.Contains(videoStreamURL))
                return videoInfo[videoStreamURL];
            else
                return null;
        }

        #endregion

        protected void SetCacheItem(string mirrorURL, string refererURL, string caption)
        {
            SetCacheItem(new string[] { mirrorURL }, refererURL, caption);
        }

        /// <summary>
        /// Looks for an existing cache item under each mirror in order and stops at the first hit.
        /// For mirrors [a, b] where only b is cached, the item for b is found at i=1. Its referer
        /// and caption are overwritten, and a is added to its locations. If nothing is cached, a
        /// new item with zero views and every mirror is appended.
        /// </summary>
        protected void SetCacheItem(string[] mirrorURLs, string refererURL, string caption)
        {
            logger.Trace(string.Format("SetCacheItem Caption={0}", caption));
            CacheItem item = null;
            for (int i = 0; i < mirrorURLs.Length && item == null; i++)
                item = cacheManager.GetCachedItem(mirrorURLs[i]);
            if (item != null)
            {
                item.RefererURL=refererURL;
                item.Caption=caption;
                foreach (string url in mirrorURLs)
                {
                    if (!item.ItemLocations.Contains(url))
                        item.ItemLocations.Add(url);
                }                        
            }
            else
            {
                item = new CacheItem();
                item.ViewsCount = 0;
                item.Caption=caption;
                item.RefererURL=refererURL;
                foreach (string url in mirrorURLs)
                {
                    item.ItemLocations.Add(url);
                }

                cacheManager.AppendItemToCache(item);
            }            
        }

        /// <summary>
        /// Same logic as the string overload, applied to each ResourceLocation's URL.
        /// </summary>
        protected void SetCacheItem(ResourceLocation[] mirrorURLs, string refererURL, string caption)
        {
            logger.Trace(string.Format("SetCacheItem Caption={0}", caption));
            CacheItem item = null;
            for (int i = 0; i < mirrorURLs.Length && item == null; i++)
                item = cacheManager.GetCachedItem(mirrorURLs[i].URL);
            if (item != null)
            {
                item.RefererURL = refererURL;
                item.Caption = caption;
                foreach (ResourceLocation loc in mirrorURLs)
                {
                    if (!item.ItemLocations.Contains(loc.URL))
                        item.ItemLocations.Add(loc.URL);
                }
            }
            else
            {
                item = new CacheItem();
                item.ViewsCount = 0;
                item.Caption = caption;
                item.RefererURL = refererURL;
                foreach (ResourceLocation loc in mirrorURLs)
                {
                    item.ItemLocations.Add(loc.URL);
                }
                cacheManager.AppendItemToCache(item);
            }
        }

        /// <summary>
        /// The stream must support Length and Position, because it is rewound and read whole in one
        /// call. The raw buffer holds the status line, headers and body together.
        /// </summary>
        internal Stream ParseReceivedStream(Stream resStream)
        {
            logger.Trace("ParseReceivedStream");            
            byte[] buff = new byte[resStream.Length];
            resStream.Position = 0;
            int bodyBegin = resStream.Read(buff, 0, (int)resStream.Length);
            int genLen;
            char[] term = "\r\n\r\n".ToCharArray();
            // Scans for the blank line (CRLF CRLF) that ends the header block.
            for (genLen = 0; genLen < bodyBegin - 3;
                genLen++)
            {
                if ((buff[genLen] == term[0])
                    && (buff[genLen + 1] == term[1])
                    && (buff[genLen + 2] == term[2])
                    && (buff[genLen + 3] == term[3]))
                    break;
            }
            // For "HTTP/1.1 200 OK\r\n\r\nabc", the terminator starts at 15, so genLen becomes 19
            // and the body is the last 3 bytes. If no terminator is found, or it starts at 0,
            // genLen is 0 and the whole buffer is treated as body with no headers.
            genLen = (genLen > 0 && genLen < bodyBegin - 3) ? genLen + term.Length : 0;
            string generalHeader = Encoding.ASCII.GetString(buff, 0, genLen);
            return DecodeReceivedStream(new MemoryStream(buff, genLen, bodyBegin - genLen), HttpMessage.ParseHeaders(generalHeader));
        }

        internal Stream DecodeReceivedStream(Stream srcStream, StringDictionary receivedHeaders)
        {
            logger.Trace("DecodeReceivedStream");
            string encType=string.Empty;
            if (receivedHeaders.ContainsKey(HEADER_CONTENT_ENCODING))
                encType = receivedHeaders[HEADER_CONTENT_ENCODING];
            else if (receivedHeaders.ContainsKey(HEADER_CONTENT_ENCODING1))
                encType = receivedHeaders[HEADER_CONTENT_ENCODING1];
            // Gzip is checked before deflate, so an encoding value naming both is decoded as gzip.
            // Any other value returns the body unchanged.
            if (encType.ToLower().Contains(HEADER_CONTENT_GZIP))
                return new GZipStream(srcStream, CompressionMode.Decompress);
            if (encType.ToLower().Contains(HEADER_CONTENT_DEFLATE))
                return new DeflateStream(srcStream, CompressionMode.Decompress);
            else
                return srcStream;

        }
    }
}
