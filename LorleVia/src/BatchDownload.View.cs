using System.Collections.Generic;
using LorleVia.ViewModel;

namespace LorleVia
{
    public partial class BatchDownload : IBatchDownloadView
    {
        /// <summary>The URLs of the list (the main window hands a playlist's videos in).</summary>
        public IList<string> Urls
        {
            get { return ((BatchDownloadViewModel)DataContext).Urls; }
            set { ((BatchDownloadViewModel)DataContext).Urls = value; }
        }

        public string OutputFolder
        {
            get { return fbOutputLocation.Value; }
        }
    }
}
