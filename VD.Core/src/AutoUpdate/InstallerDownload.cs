using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using VD.Core.Instrumentation;
using VD.Core.Settings;

namespace VD.Core.AutoUpdate
{
    /// <summary>
    /// Downloads the installer of the latest version (the UpdateInstallerUrl setting) to a file:
    /// the work of the update window, apart from the window.
    /// </summary>
    public class InstallerDownload
    {
        private readonly WebClient client = new WebClient();

        public InstallerDownload(string targetFile)
        {
            TargetFile = targetFile;
            client.DownloadProgressChanged += (s, e) =>
            {
                var handler = ProgressChanged;
                if (handler != null)
                    handler(this, e);
            };
            client.DownloadFileCompleted += client_DownloadFileCompleted;
        }

        public string TargetFile { get; private set; }

        public event EventHandler<DownloadProgressChangedEventArgs> ProgressChanged;

        /// <summary>Raised once, when the download has ended, failed or been canceled.</summary>
        public event EventHandler<UpdateCompleteEventArgs> Completed;

        public void Start()
        {
            Logger.Instance.Trace("InstallerDownload.Start " + TargetFile);
            client.DownloadFileAsync(new Uri(ApplicationSettings.Instance.UpdateInstallerUrl), TargetFile);
        }

        public void Cancel()
        {
            client.CancelAsync();
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            bool success = !e.Cancelled && e.Error == null;
            if (e.Error != null)
                Logger.Instance.DebugException("Installer download failed", e.Error);
            if (!success)
            {
                try
                {
                    File.Delete(TargetFile);
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to delete " + TargetFile, ex);
                }
            }
            client.Dispose();
            var handler = Completed;
            if (handler != null)
                handler(this, new UpdateCompleteEventArgs(success));
        }
    }
}
