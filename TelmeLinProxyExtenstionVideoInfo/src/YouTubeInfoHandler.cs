/*
 * Specializes the info-site handler for YouTube. It supplies the regular expressions that
 * recognize watch pages and get_video_info requests, plus the analyzer, normalizer and URL
 * comparer the base class relies on. Watch pages are handled by ParsePageData, which pulls the
 * fmt_url_map player parameter out of the page, builds one mirror per comma-separated entry, and
 * maps each mirror back to the page. It then stores the title and the mirrors in the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using VD.Core;
using VD.Core.Video;
using VD.Core.Video.Impl;
using TelmeLin.Proxy.Extension;
using TelmeLin.Proxy.Utils;
using Proxy;

namespace TelmeLin.Proxy.Extension.VideoInfoHandling
{
    public class YouTubeInfoHandler : InfoSitesHandler
    {
        #region Constants

        /// <summary>
        /// Matches URLs containing youtube.com followed later by get_video_info, in any letter
        /// case. The unescaped dot matches any character.
        /// </summary>
        private const string INFO_URL_EXP = @"(\S*[yY][oO][uU][tT][uU][bB][eE].[cC][oO][mM][\S]*[gG][eE][tT][_][vV][iI][dD][eE][oO][_][iI][nN][fF][oO])";
        /// <summary>
        /// Captures each "name": "value", pair from the page's player options into the param and
        /// value groups. Because the outer group is optional and repeated, many matches are empty
        /// and have no param value.
        /// </summary>
        private const string PLAYER_PARAMS_EXP = @"(?<playerOptions>\""(?<param>[\w\S]*)\"":\s*\""(?<value>[\w\S\""]*)\"",)*";

        #endregion

        /// <summary>
        /// Treats two stream URLs as equal when their host and their signature, id and expire query
        /// values match, so other query parameters are ignored. Both methods build a Uri, which
        /// throws on relative or malformed strings.
        /// </summary>
        protected class YouTubeURLComparer : IEqualityComparer<string>
        {
            #region IEqualityComparer<string> Members

            public bool Equals(string x, string y)
            {
                logger.Trace("Equals");
                Uri uriX = new Uri(x);
                NameValueCollection paramsX = System.Web.HttpUtility.ParseQueryString(uriX.Query);
                Uri uriY = new Uri(y);
                NameValueCollection paramsY = System.Web.HttpUtility.ParseQueryString(uriY.Query);                
                return uriX.Host == uriY.Host
                    && paramsX.Get("signature") == paramsY.Get("signature")
                    && paramsX.Get("id") == paramsY.Get("id")
                    && paramsX.Get("expire") == paramsY.Get("expire");
            }

            /// <summary>
            /// Hashes the same four fields that Equals compares, keeping equal URLs in one bucket.
            /// A missing parameter contributes nothing to the string.
            /// </summary>
            public int GetHashCode(string obj)
            {
                logger.Trace("GetHashCode");
                Uri uriY = new Uri(obj);
                NameValueCollection paramsY = System.Web.HttpUtility.ParseQueryString(uriY.Query);
                System.Text.StringBuilder str = new System.Text.StringBuilder(4);
                str.Append(uriY.Host);
                str.Append(paramsY.Get("signature"));
                str.Append(paramsY.Get("id"));
                str.Append(paramsY.Get("expire"));
                return str.ToString().GetHashCode();
            }

            #endregion
    
        }
        public YouTubeInfoHandler(ICache cacheManager)
            : base(cacheManager)
        {
        }

        #region VideoInfoHandler

        protected override Regex ReferrerRegex
        {
            get {
                // Accepts youtube.com/watch or watch_popup with a v= parameter, youtube.com/v/ID,
                // and youtu.be/ID, with the ID captured in the vid group. Every get builds a new
                // Regex.
                return new Regex(@"(?:[Yy][Oo][Uu][Tt][Uu][Bb][Ee]\.[Cc][Oo][Mm]/((?:(?:(?:watch)|(?:watch_popup))(?:(?:\?|\#|\!|\&)?[\w]*=[\w]*)*(?:\?|\#|\!|\&)?v=(?<vid>-?[\w|-]*))|(?:v/(?<vid>-?[\w|-]*))))|(?:[Yy][Oo][Uu][Tt][Uu].[Bb][Ee]/(?<vid>-?[\w|-]*))");
            }
        }

        protected override Regex InfoRegex
        {
            get
            {
                return new Regex(INFO_URL_EXP);
            }
        }

        protected override IVideoInfoAnalyzer InfoAnalyzer
        {
            get
            {
                return new YouTubeDownloader();
            }
        }

        protected override IEqualityComparer<string> URLComparer
        {
            get { return new YouTubeURLComparer(); }
        }

        protected override string VideoIdentityParam
        {
            // An info URL containing this text is accepted in HandleRequestedResult even without a
            // watch-page referer.
            get { return "video_id="; }
        }

        /// <summary>
        /// For every match naming fmt_url_map, the value is URL-decoded and split on commas, so
        /// "a,b" yields two mirrors. The player URL from swfConfig has its JSON-escaped slashes
        /// restored before each entry is parsed into a mirror. Each mirror is stored with invalid
        /// characters removed, to match GetMappedURL's lookup. The title comes from the page's meta
        /// title tag.
        /// </summary>
        protected override void ParsePageData(string pageData, string requestedURL)
        {            
            MatchCollection matches = Regex.Matches(pageData, PLAYER_PARAMS_EXP);
            foreach (Match match in matches)
            {
                Group paramGroup = match.Groups["param"];
                if (paramGroup!=null && paramGroup.Value == "fmt_url_map")
                {
                    VideoInfo videoInfo = new VideoInfo();
                    string unescapedData = match.Groups["value"].Value;
                    if (!string.IsNullOrEmpty(unescapedData))
                    {
                        string[] mirrors = System.Web.HttpUtility.UrlDecode(unescapedData).Split(new char[] { ',' });
                        videoInfo.Mirrors = new ResourceLocation[mirrors.Length];
                        string jsPlayer = TextUtil.JustAfter(pageData, "swfConfig = {\"url\": \"", "\"");
                        if (!string.IsNullOrEmpty(jsPlayer))
                            jsPlayer = jsPlayer.Replace(@"\/", "/");
                        for (int i = 0; i < mirrors.Length; i++)
                        {
                            videoInfo.Mirrors[i] = YouTubeDownloader.ParseFmtURL(mirrors[i], jsPlayer);
                            string normaizedURL=UrlComparer<string>.RemoveInvalidCharacters(videoInfo.Mirrors[i].URL);
                            if (!videoURLMap.ContainsKey(normaizedURL))
                                videoURLMap.Add(normaizedURL, requestedURL);
                        }
                        videoInfo.MappedURL = new ResourceLocation(requestedURL);
                        videoInfo.Titile = TextUtil.JustAfter(pageData, "<meta name=\"title\" content=\"", "\">");
                        SetCacheItem(videoInfo.Mirrors, requestedURL, videoInfo.Titile);
                    }
                }            
            }
        }

        protected override IURLNormalizer URLNormalizer
        {
            get { return new YouTubeDownloader(); }
        }

        /// <summary>
        /// With CheckRefererForInfoURL true, the base class does not reach this method. A null
        /// result would also make it reject the request.
        /// </summary>
        protected override string ComposeRefererFromInfoURL(string infoURL)
        {
            return null;
        }

        /// <summary>
        /// Requires an info URL to arrive with a watch-page referer or carry video_id=; otherwise
        /// it is not handled.
        /// </summary>
        protected override bool CheckRefererForInfoURL
        {
            get { return true; }
        }
        #endregion
    }
}
