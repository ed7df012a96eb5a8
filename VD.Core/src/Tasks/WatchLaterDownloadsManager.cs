using System;
using System.Collections.Generic;
using VD.Core.Common;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Addresses kept for a later download; CheckDownloads hands them on through NewDownloadTasks.
    /// </summary>
    public class WatchLaterDownloadsManager
    {
        private static readonly WatchLaterDownloadsManager instance = new WatchLaterDownloadsManager();

        public static WatchLaterDownloadsManager Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs<IList<string>>> NewDownloadTasks;

        public void CheckDownloads()
        {
            throw new NotImplementedException();
        }
    }
}
