using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;
using VD.Core.Instrumentation;

namespace VD.Core.Video.Feeds
{
    /// <summary>
    /// Reads an RSS or Atom document (a subscribed feed, a playlist, a channel or a site's
    /// search results) with the framework's syndication classes.
    /// </summary>
    public static class FeedReader
    {
        public static IList<SyndicationItem> Read(string url)
        {
            Logger.Instance.Trace("FeedReader.Read " + url);
            using (var reader = XmlReader.Create(url))
                return SyndicationFeed.Load(reader).Items.ToList();
        }

        /// <summary>
        /// The page of an item: its first alternate link, else its first link, else its id.
        /// </summary>
        public static string LinkOf(SyndicationItem item)
        {
            var link = item.Links.FirstOrDefault(l => string.IsNullOrEmpty(l.RelationshipType) || l.RelationshipType == "alternate")
                ?? item.Links.FirstOrDefault();
            if (link == null)
                return item.Id;
            return link.Uri.IsAbsoluteUri ? link.Uri.AbsoluteUri : link.Uri.OriginalString;
        }

        /// <summary>
        /// When the item was published (else last updated), in local time; null when undated.
        /// </summary>
        public static DateTime? DateOf(SyndicationItem item)
        {
            var date = item.PublishDate != DateTimeOffset.MinValue ? item.PublishDate : item.LastUpdatedTime;
            return date == DateTimeOffset.MinValue ? (DateTime?)null : date.LocalDateTime;
        }

        public static string TitleOf(SyndicationItem item)
        {
            return item.Title != null ? item.Title.Text : null;
        }
    }
}
