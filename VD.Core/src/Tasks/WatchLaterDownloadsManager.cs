using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VD.Core.Common;
using VD.Core.Settings;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Addresses kept for a later download (watchlater.txt in the settings folder, one a line);
    /// CheckDownloads hands them on through NewDownloadTasks and empties the list.
    /// </summary>
    public class WatchLaterDownloadsManager
    {
        private const string WATCH_LATER_FILE = "watchlater.txt";
        private static readonly WatchLaterDownloadsManager instance = new WatchLaterDownloadsManager();

        public static WatchLaterDownloadsManager Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs<IList<string>>> NewDownloadTasks;

        public void CheckDownloads()
        {
            string file = Path.Combine(ApplicationSettings.SettingsFolder, WATCH_LATER_FILE);
            if (!File.Exists(file))
                return;
            IList<string> urls = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            File.Delete(file);
            var handler = NewDownloadTasks;
            if (urls.Count > 0 && handler != null)
                handler(this, new EventArgs<IList<string>>(urls));
        }
    }
}
