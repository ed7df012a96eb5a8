using System;
using System.Collections.Generic;
using VD.Core.Common;
using VD.Core.Feeds;

namespace LorleVia
{
	/// <summary>
	/// Data for a request to add feed subscriptions; no property is validated here.
	/// </summary>
	public class AddFeedsEventArgs : EventArgs
	{
		public string SearchName { get; set; }
		public SubscriptionType FeedType { get; set; }
		public string YoutubePlaylistId { get; set; }
		public IList<FeedInfo> FeedInfos { get; set; }
		public bool AutoDownload { get; set; }
		public bool Disabled { get; set; }
	}
}
