/*
 * Watches the per-user LocalLow TelmeLin folder for rewritten .txt files and turns each one into a
 * URL event. The constructor starts watching at once. When a file changes, OnChanged reads all its
 * text, deletes the file, and raises FileWatchUrlEventsArgs with the trimmed text as PageUrl.
 * Handlers run on the watcher's background thread, not on the UI thread.
 */
using System;
using System.IO;
using System.Security.Permissions;

namespace TelmeLin.FileWatcher
{
    public class FileWatch
    {
        // Define the event handlers.
        public event EventHandler<FileWatcherEventArgs> FileWatchUrlEventsArgs;
        /// <summary>
        /// Kept in a field so the watcher stays referenced and goes on raising events.
        /// </summary>
        private FileSystemWatcher watcher;
        public FileWatch()
        {
            RunWatcher();
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void RunWatcher()
        {
            watcher = new FileSystemWatcher();
            try
            {
                string localLowVDPath = NativeHelperClass.GetLocalLowVDFolderPath();
                watcher.Path = localLowVDPath;
                watcher.NotifyFilter = NotifyFilters.LastWrite;
                watcher.Filter = "*.txt";

                // Add event handler.
                watcher.Changed += new FileSystemEventHandler(OnChanged);
                // Events start only once path, filter and handler are all set. A failure above is
                // swallowed and leaves nothing watching.
                watcher.EnableRaisingEvents = true;

            }
            catch
            {

            }
        }

        private void OnChanged(object source, FileSystemEventArgs e)
        {
            if (File.Exists(e.FullPath))
            {
                string sUrl;
                try
                {
                    using (System.IO.StreamReader rdr = new System.IO.StreamReader(e.FullPath))
                    {
                        sUrl = rdr.ReadToEnd();
                    }
                    // Deleting after reading makes each written file give one event. A later
                    // change notice for the deleted file fails the File.Exists check and is
                    // skipped.
                    File.Delete(e.FullPath);
                }
                catch (IOException)
                {
                    // The file is still in use; a later Changed event handles it.
                    return;
                }
                if (FileWatchUrlEventsArgs != null)
                {
                    FileWatchUrlEventsArgs(this, new FileWatcherEventArgs
                    {
                        PageUrl = sUrl.Trim()
                    });
                }
            }
        }
    }

    public class FileWatcherEventArgs : EventArgs
    {
        public string PageUrl { get; set; }
    }
}
