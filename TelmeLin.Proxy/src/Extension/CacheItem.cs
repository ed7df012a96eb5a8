using System;
using System.Collections.Generic;

namespace TelmeLin.Proxy.Extension
{
    /// <summary>
    /// A video the history catcher recorded: its title, the page it was watched on and the
    /// locations of its streams.
    /// </summary>
    [Serializable]
    public class CacheItem
    {
        public CacheItem()
        {
            ItemLocations = new List<string>();
        }

        public string Caption { get; set; }

        public string RefererURL { get; set; }

        public int ViewsCount { get; set; }

        public List<string> ItemLocations { get; set; }
    }
}
