/*
 * Recognizes requests for a video site's watch pages and info endpoints, and turns their responses
 * into cache entries and lookup tables. The proxy first asks HandleRequestedResult whether a URL
 * is of interest. For the response it then calls ParseReceivedResult through the base class. Watch
 * pages go to the subclass's ParsePageData. Info responses are parsed by InfoAnalyzer and linked
 * back to their page URL through infoResources. The mirror URLs found either way are stored in
 * videoURLMap, which GetMappedURL later reads to resolve a stream URL to its page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using VD.Core;
using VD.Core.Video;
using VD.Core.Video.Impl;
using TelmeLin.Proxy.Extension;
using TelmeLin.Proxy.Utils;

namespace TelmeLin.Proxy.Extension.VideoInfoHandling
{
    public abstract class InfoSitesHandler: VideoInfoHandler
    {
        #region Members
        /// <summary>
        /// Maps an info-endpoint URL to the page URL it belongs to. It is filled in
        /// HandleRequestedResult and read in ParseReceivedResult, and keys compare by exact,
        /// case-sensitive string.
        /// </summary>
        protected Dictionary<string, string> infoResources = new Dictionary<string, string>();
        /// <summary>
        /// Maps a mirror (stream) URL to its page URL. Keys compare through the subclass's
        /// URLComparer, so two mirror URLs that comparer treats as equal share one entry.
        /// </summary>
        protected Dictionary<string, string> videoURLMap;
        #endregion

        public InfoSitesHandler(ICache cacheManager)
            : base(cacheManager)
            
        {
            // URLComparer is read here during base construction, so the subclass getter must not
            // depend on fields the subclass sets in its own constructor.
            videoURLMap = new Dictionary<string, string>(URLComparer);
        }


        #region VideoInfoHandler
        /// <summary>
        /// Returns true for a watch-page URL (way #2), or for an info URL (way #1) once its page
        /// URL is known and recorded. A repeat of an info URL already in infoResources returns
        /// false, so each info URL is handled once.
        /// </summary>
        public override bool HandleRequestedResult(string requestedURL, StringDictionary headers)
        {
            logger.Trace(string.Format("HandleRequestedResult requestedURL={0}", requestedURL));

            bool handleResult = false;
            if (!string.IsNullOrEmpty(requestedURL)
                && ReferrerRegex.IsMatch(requestedURL))                
            {
                handleResult = true; // → ParseReceivedResult
            }
            else
            {               
                // StringDictionary keys are case-insensitive, so any casing of the Referer header
                // is found here.
                string referer = headers["referer"];
                if (!string.IsNullOrEmpty(requestedURL)
                    && InfoRegex.IsMatch(requestedURL))
                {              
                    // Picks the page URL in priority order: a referer that is itself a watch page,
                    // then the normalized request if it carries the video identity parameter, then
                    // a composed URL for sites that don't require the referer. Otherwise it stays
                    // null and the request is not handled.
                    string normURL;
                    if (!string.IsNullOrEmpty(referer)
                        && ReferrerRegex.IsMatch(referer))
                        normURL = referer;
                    else if (requestedURL.ToLower().Contains(VideoIdentityParam))
                        normURL = URLNormalizer.NormalizeURL(new ResourceLocation(requestedURL)).URL;
                    else if (!CheckRefererForInfoURL)
                        normURL = ComposeRefererFromInfoURL(requestedURL);
                    else
                        normURL = null;

                    if (!string.IsNullOrEmpty(normURL) && !infoResources.ContainsKey(requestedURL))
                    {                                             
                            infoResources.Add(requestedURL, normURL);
                            handleResult = true; // → ParseReceivedResult
                    }
                    else
                    {                        
                        handleResult = false;
                    }
                }
                else
                {
                    handleResult = false;
                }
            }
            return handleResult;
        }

        protected override void ParseReceivedResult(string requestedURL, StringDictionary headers, Stream resStream)
         {
             logger.Trace(string.Format("ParseReceivedResult requestedURL={0}", requestedURL));

            // Strips HTTP headers and decompresses the body before reading it as text.
            Stream parseStream= ParseReceivedStream(resStream);
            StreamReader reader = new StreamReader(parseStream);

            string data = reader.ReadToEnd();

            // ReferrerRegex is tested first, so a URL that also matches InfoRegex is treated as a
            // page.
            if (ReferrerRegex.IsMatch(requestedURL))    // → way #2
            {
                logger.Trace(string.Format("ParseReceivedResult handle way #2 requestedURL={0}", requestedURL));
                ParsePageData(data, requestedURL);
            }
            else if (infoResources.ContainsKey(requestedURL))   // → way #1
            {
                logger.Trace(string.Format("ParseReceivedResult handle way #1 requestedURL={0}", requestedURL));
                // Parse failures are logged and swallowed, so a bad info response leaves no title,
                // mapping or cache entry behind.
                try
                {
                    VideoInfo videoInfo = InfoAnalyzer.ParseVideoInfo(data);
                    // The title is keyed by page URL, which is what GetVideoName looks up.
                    if (!(this.videoInfo.ContainsKey(infoResources[requestedURL])))
                        this.videoInfo.Add(infoResources[requestedURL], videoInfo.Titile);
                    foreach (ResourceLocation loc in videoInfo.Mirrors)
                    {
                        if (!videoURLMap.ContainsKey(loc.URL))
                            videoURLMap.Add(loc.URL, infoResources[requestedURL]);
                    }
                    SetCacheItem(videoInfo.Mirrors, infoResources[requestedURL], videoInfo.Titile);
                }
                catch (Exception ex)
                {
                    logger.DebugException("ParseReceivedResult", ex);
                }
            }
        }


        public override string GetMappedURL(string requestedURL)
        {
            // Strips characters the same way ParsePageData does before storing mirror keys, so
            // lookups match those stored entries.
            string parsedURL = UrlComparer<string>.RemoveInvalidCharacters(requestedURL);
            if (videoURLMap.ContainsKey(parsedURL))
            {
                logger.Trace(string.Format("GetMappedURL requestedURL={0} mapped to {1}",requestedURL,videoURLMap[parsedURL]));
                return videoURLMap[parsedURL];
            }
            else
            {
                logger.Trace(string.Format("GetMappedURL requestedURL={0} is not mapped", requestedURL));
                return null;
            }
        }

        #endregion        

        #region Abstract

        protected abstract Regex ReferrerRegex { get; }

        protected abstract Regex InfoRegex { get; }

        protected abstract IVideoInfoAnalyzer InfoAnalyzer { get; }

        protected abstract IURLNormalizer URLNormalizer { get; }

        protected abstract IEqualityComparer<string> URLComparer { get; }

        protected abstract string VideoIdentityParam { get; }

        protected abstract bool CheckRefererForInfoURL { get; }

        protected abstract string ComposeRefererFromInfoURL(string infoURL);

        protected abstract void ParsePageData(string pageData, string requestedURL);
        #endregion
    }
}
