using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using VD.Core.Common;

namespace VD.Core.Feeds
{
    /// <summary>
    /// A subscribed feed (a search, playlist or channel): where its document is, how its videos
    /// are saved, and whether it is refreshed, downloaded automatically or disabled.
    /// </summary>
    public class FeedDescription
    {
        public FeedDescription()
        {
            AutoUpdate = true;
            Items = new List<FeedItemInfo>();
        }

        public string Name { get; set; }

        /// <summary>The address of the feed's RSS/Atom document.</summary>
        public ResourceLocation Location { get; set; }

        public SubscriptionType FeedType { get; set; }

        public string ConversionProfileIdentity { get; set; }

        /// <summary>The folder the feed's videos are downloaded to.</summary>
        public string DefaultLocation { get; set; }

        public bool AutoUpdate { get; set; }

        /// <summary>Queue the feed's new items for download when it is read.</summary>
        public bool AutoDownload { get; set; }

        public bool Disabled { get; set; }

        /// <summary>Items published after this time are new; moves on as they are queued.</summary>
        public DateTime DownloadSince { get; set; }

        /// <summary>The items of the last reading.</summary>
        [XmlIgnore]
        public IList<FeedItemInfo> Items { get; set; }
    }
}
