using System;
using System.Collections.Generic;
using System.ServiceModel.Syndication;
using VD.Core.Common;
using VD.Core.Instrumentation;
using VD.Core.Settings;
using VD.Core.Video.Feeds;

namespace VD.Core.Video.Search
{
    /// <summary>
    /// The search of the Search panel: reads each named site's result feed (the SearchFeedUrl
    /// setting) for the keywords. A video search answers videos; a playlist or user search
    /// answers groups (FeedItemInfo of Playlist or Channel feeds) whose link is their feed.
    /// </summary>
    public static class VideoSearch
    {
        public static IList<MovieInfo> Search(SearchParams parameters)
        {
            Logger.Instance.Trace("VideoSearch.Search " + parameters);
            var results = new List<MovieInfo>();
            foreach (var site in parameters.Sites)
            {
                var url = string.Format(ApplicationSettings.Instance.SearchFeedUrl, Uri.EscapeDataString(site),
                    parameters.Type.ToString().ToLowerInvariant(), Uri.EscapeDataString(parameters.Keywords ?? string.Empty));
                IList<SyndicationItem> items;
                try
                {
                    items = FeedReader.Read(url);
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Search failed on " + site, ex);
                    continue;
                }
                foreach (var item in items)
                {
                    var result = parameters.Type == SearchType.VIDEO ? new MovieInfo() : new FeedItemInfo
                    {
                        IsGroup = true,
                        IsUser = parameters.Type == SearchType.USER,
                        FeedType = parameters.Type == SearchType.USER ? SubscriptionType.Channel : SubscriptionType.Playlist,
                        Published = FeedReader.DateOf(item)
                    };
                    result.VideoName = FeedReader.TitleOf(item);
                    result.LinkUrl = FeedReader.LinkOf(item);
                    results.Add(result);
                }
            }
            return results;
        }
    }
}
