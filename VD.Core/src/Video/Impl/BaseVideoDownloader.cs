using System;

namespace VD.Core.Video.Impl
{
    /// <summary>
    /// Reads a site's video page into its streams. The handler of a URL names the type; callers
    /// create it with Activator.CreateInstance.
    /// </summary>
    public class BaseVideoDownloader
    {
        /// <summary>
        /// Reads the page of location. refresh reads it again instead of taking the video cache's
        /// answer; the other flags are not read by the handlers here.
        /// </summary>
        public virtual InitialResourceInfo GetInitialResourceInfo(ResourceLocation location, bool refresh,
            bool flag2 = false, bool flag3 = false, bool flag4 = false)
        {
            throw new NotImplementedException();
        }

        public virtual string GetRssFeedTitle(string url)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// True when the server gives the link (answers it without an error).
        /// </summary>
        public static bool IsDownloadLinkValid(string url)
        {
            throw new NotImplementedException();
        }
    }
}
