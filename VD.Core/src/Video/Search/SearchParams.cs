using System.Collections.Generic;

namespace VD.Core.Video.Search
{
    /// <summary>
    /// What is searched for: videos, playlists or users (channels).
    /// </summary>
    public enum SearchType
    {
        VIDEO,
        PLAYLIST,
        USER
    }

    /// <summary>
    /// A search of the Search panel: its keywords, what it looks for and on which sites.
    /// </summary>
    public class SearchParams
    {
        public string Keywords { get; set; }

        public SearchType Type { get; set; }

        public IEnumerable<string> Sites { get; set; }
    }
}
