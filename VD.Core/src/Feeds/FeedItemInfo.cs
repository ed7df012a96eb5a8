using System;
using VD.Core.Common;

namespace VD.Core
{
    /// <summary>
    /// An item read from a feed: a video, or (IsGroup) a playlist or channel found by a search.
    /// </summary>
    [Serializable]
    public class FeedItemInfo : MovieInfo
    {
        public SubscriptionType FeedType { get; set; }

        /// <summary>When the item was published; null when the feed does not tell.</summary>
        public DateTime? Published { get; set; }
    }
}
