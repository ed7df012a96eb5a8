using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using VD.Core.ErrorManagement;
using VD.Core.FileGarbage;
using VD.Core.Instrumentation;
using VD.Core.Video;
using VD.Core.Video.Impl;
using VD.Core.VideoCaching;
using VD.Core.VideoConversion;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Downloads a video page's chosen stream (or a media link) into a file of the target folder,
    /// with pause (resumed by a range request), cancel and restart. The unfinished data waits in
    /// the program's temporary folder (GarbageFileManager's) and moves into the folder when complete.
    /// </summary>
    public class DownloadTask : Task
    {
        private static Logger logger = Logger.Instance;
        private static readonly object naming = new object();

        private readonly string folder;
        private readonly string title;
        private readonly DownloadStartNotification notification;
        private readonly object sync = new object();
        private Thread worker;
        private HttpWebRequest request;
        private string tempFile;
        private volatile bool pauseRequested;
        private volatile bool cancelRequested;

        internal DownloadTask(string url, string title, string folder, VideoConversionProfile profile,
            DownloadStartNotification notification)
        {
            VideoPageUrl = url;
            this.title = title;
            this.folder = folder;
            this.notification = notification;
            OutputProfile = profile;
            Caption = !string.IsNullOrEmpty(title) ? title : url;
            Status = TaskStatus.Preparing;
        }

        /// <summary>
        /// A completed download read back from the tasks of the last run.
        /// </summary>
        internal DownloadTask(string url, string caption, string targetFile)
        {
            VideoPageUrl = url;
            Caption = caption;
            SpecifiedTargetFile = targetFile;
            FileName = Path.GetFileName(targetFile);
            Status = TaskStatus.Completed;
        }

        /// <summary>
        /// The address the user gave (video page or media link).
        /// </summary>
        public string VideoPageUrl { get; internal set; }

        /// <summary>
        /// The stream being downloaded.
        /// </summary>
        public ResourceLocation ResourceLocation { get; internal set; }

        /// <summary>
        /// The name of the target file.
        /// </summary>
        public string FileName { get; internal set; }

        public VideoConversionProfile OutputProfile { get; internal set; }

        /// <summary>
        /// The conversion that follows the download, when its profile asks for one.
        /// </summary>
        internal ConversionTask Conversion { get; set; }

        public bool IsLive { get; internal set; }

        public bool IsLiveRecording { get; internal set; }

        public override bool CanDownload
        {
            get { return true; }
        }

        protected internal override void Start()
        {
            lock (sync)
            {
                if (worker != null)
                    return;
                pauseRequested = false;
                cancelRequested = false;
                IsInShadowPauseMode = false;
                Status = TaskStatus.Preparing;
                IsWorking = true;
                worker = new Thread(Run) { IsBackground = true, Name = "Download " + VideoPageUrl };
                worker.Start();
            }
        }

        public override void Cancel()
        {
            logger.Trace(string.Format("Cancel url={0}", VideoPageUrl));
            IsInShadowPauseMode = false;
            if (Conversion != null && Conversion.IsWorking)
                Conversion.Cancel();
            if (!Stop(false))
            {
                DeleteTempFile();
                Status = TaskStatus.Canceled;
            }
        }

        /// <summary>
        /// Stops the download and keeps what it has; Resume goes on from there.
        /// </summary>
        internal void Pause()
        {
            logger.Trace(string.Format("Pause url={0}", VideoPageUrl));
            bool waiting = IsInShadowPauseMode;
            IsInShadowPauseMode = false;
            if (!Stop(true) && waiting)
                Status = TaskStatus.Suspending;
        }

        /// <summary>
        /// Starts again from nothing, with profile as the output profile.
        /// </summary>
        internal void Reset(VideoConversionProfile profile)
        {
            Stop(false);
            DeleteTempFile();
            ResourceLocation = null;
            OutputProfile = profile;
            Progress = 0;
            Status = TaskStatus.Preparing;
        }

        /// <summary>
        /// Asks the running work to stop and waits for it; false when no work was running.
        /// </summary>
        private bool Stop(bool pause)
        {
            Thread running;
            lock (sync)
            {
                running = worker;
                if (running == null)
                    return false;
                pauseRequested = pause;
                cancelRequested = !pause;
                var req = request;
                if (req != null)
                    req.Abort();
            }
            // Bounded: the work may be handing an events-list item to the caller's (UI) thread.
            if (running != Thread.CurrentThread)
                running.Join(TimeSpan.FromSeconds(10));
            return true;
        }

        private void Run()
        {
            try
            {
                if (ResourceLocation == null)
                    Resolve();
                if (!pauseRequested && !cancelRequested)
                    Download();
                if (!EndStopped())
                    Complete();
            }
            catch (Exception ex)
            {
                if (!EndStopped())
                    Fail(ex);
            }
            finally
            {
                lock (sync)
                {
                    worker = null;
                    request = null;
                }
                IsWorking = false;
            }
        }

        /// <summary>
        /// Ends a paused (Suspending) or cancelled (Canceled) run; false when neither was asked.
        /// </summary>
        private bool EndStopped()
        {
            if (pauseRequested)
                Status = TaskStatus.Suspending;
            else if (cancelRequested)
            {
                DeleteTempFile();
                Status = TaskStatus.Canceled;
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Reads the page through its site's handler, chooses the stream for the output profile and
        /// names the target file.
        /// </summary>
        private void Resolve()
        {
            VideoDownloadHandler handler = VideoPageUrl.GetHandlerByURL();
            if (handler == null)
                throw new TelmeLinException("The address is of no supported site: " + VideoPageUrl);
            var downloader = (BaseVideoDownloader)Activator.CreateInstance(handler.Type);
            var location = new ResourceLocation(VideoPageUrl) { ProtocolProviderType = handler.Type.AssemblyQualifiedName };
            InitialResourceInfo info = downloader.GetInitialResourceInfo(location, false);
            ResourceLocation mirror = info == null ? null : ChooseMirror(info);
            if (mirror == null)
            {
                Status = TaskStatus.FailedValidation;
                throw new VideoServerException("No stream to download was found at " + VideoPageUrl);
            }
            ResourceLocation = mirror;
            if (string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(info.Title))
                Caption = info.Title;
            DurationFormatted = info.Duration;
            FileName = MakeFileName(Caption, mirror);
            // A name that another task holds counts as taken, as a file in the folder does.
            lock (naming)
                SpecifiedTargetFile = Utils.UniqueFile(Path.Combine(folder, FileName), path => TaskManager.Instance.Tasks.ToList()
                    .Any(t => t != this && string.Equals(t.SpecifiedTargetFile, path, StringComparison.OrdinalIgnoreCase)));
            FileName = Path.GetFileName(SpecifiedTargetFile);
            OnPropertyChanged("FileName");
            if (notification != null)
                notification(this);
        }

        /// <summary>
        /// The stream for the output profile, as ConversionProfileManager.FindSuitableMirror picks it.
        /// </summary>
        private ResourceLocation ChooseMirror(InitialResourceInfo info)
        {
            var mirrors = info.Mirrors != null && info.Mirrors.Count > 0
                ? info.Mirrors : (info.MappedUrl != null ? new[] { info.MappedUrl }.ToList() : null);
            if (mirrors == null)
                return null;
            var profile = OutputProfile ?? ConversionProfileManager.Instance.FindById(ConversionProfileManager.DEFAULT_PROFILE_ID);
            return ConversionProfileManager.FindSuitableMirror(mirrors, profile, true).FirstOrDefault();
        }

        private void Download()
        {
            if (tempFile == null)
            {
                Directory.CreateDirectory(GarbageFileManager.Location);
                tempFile = Path.Combine(GarbageFileManager.Location, Guid.NewGuid().ToString("N") + ".part");
            }
            long have = File.Exists(tempFile) ? new FileInfo(tempFile).Length : 0;
            var req = (HttpWebRequest)WebRequest.Create(ResourceLocation.URL);
            if (have > 0)
                req.AddRange(have);
            lock (sync)
            {
                if (pauseRequested || cancelRequested)
                    return;
                request = req;
            }
            try
            {
                using (var response = (HttpWebResponse)req.GetResponse())
                {
                    bool append = have > 0 && response.StatusCode == HttpStatusCode.PartialContent;
                    if (!append)
                        have = 0;
                    long total = response.ContentLength < 0 ? -1 : have + response.ContentLength;
                    using (var input = response.GetResponseStream())
                    using (var output = new FileStream(tempFile, append ? FileMode.Append : FileMode.Create, FileAccess.Write))
                    {
                        var buffer = new byte[64 * 1024];
                        int read;
                        while (!pauseRequested && !cancelRequested && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            have += read;
                            if (total > 0)
                                Progress = (int)(have * 100 / total);
                        }
                    }
                    if (!pauseRequested && !cancelRequested && total > 0 && have < total)
                        throw new VideoServerException(string.Format("The server ended the stream at {0} of {1} bytes", have, total));
                }
            }
            catch (WebException ex)
            {
                if (pauseRequested || cancelRequested)
                    return;
                var error = ex.Response as HttpWebResponse;
                if (error != null)
                    throw new VideoServerException(string.Format("The server answered {0} {1} for {2}",
                        (int)error.StatusCode, error.StatusDescription, ResourceLocation.URL), ex);
                throw;
            }
        }

        private void Complete()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SpecifiedTargetFile));
            if (File.Exists(SpecifiedTargetFile))
                File.Delete(SpecifiedTargetFile);
            File.Move(tempFile, SpecifiedTargetFile);
            tempFile = null;
            Progress = 100;
            logger.Trace(string.Format("Download completed url={0} file={1}", VideoPageUrl, SpecifiedTargetFile));
            CompletedOperationsManager.Instance.Add(SpecifiedTargetFile);
            if (TaskManager.Instance.DownloadFinished(this))
            {
                Status = TaskStatus.FinishedDownload;
                return;
            }
            Status = TaskStatus.Completed;
            LogManager.Instance.Add(new LogItem
            {
                Type = LogItemType.Info,
                Description = "Downloaded: " + SpecifiedTargetFile,
                Occured = DateTime.Now,
                TaskEventType = TaskEventType.DownloadUrlStage,
                LogItemStatus = LogItemStatus.Completion
            });
        }

        private void Fail(Exception ex)
        {
            logger.TraceException(string.Format("Download failed url={0}", VideoPageUrl), ex);
            if (Status != TaskStatus.FailedValidation)
                Status = TaskStatus.Failed;
            LogManager.Instance.Add(new LogItem
            {
                Type = LogItemType.Error,
                Description = string.Format("{0}: {1}", Caption, ex.Message),
                Exception = ex,
                Occured = DateTime.Now,
                TaskEventType = TaskEventType.DownloadUrlStage
            });
        }

        private void DeleteTempFile()
        {
            try
            {
                if (tempFile != null && File.Exists(tempFile))
                    File.Delete(tempFile);
            }
            catch (IOException ex)
            {
                logger.TraceException("DeleteTempFile", ex);
            }
            tempFile = null;
        }

        private static string MakeFileName(string caption, ResourceLocation mirror)
        {
            string ext = Path.GetExtension(new Uri(mirror.URL).AbsolutePath);
            if (string.IsNullOrEmpty(ext) || ext.Length > 5)
                ext = VideoDownloadExtension.GetExtension(mirror.StreamType);
            string name = caption;
            if (string.IsNullOrEmpty(name) || Uri.IsWellFormedUriString(name, UriKind.Absolute))
                name = Path.GetFileNameWithoutExtension(new Uri(mirror.URL).AbsolutePath);
            name = Utils.FormatFileName(name);
            if (string.IsNullOrEmpty(name))
                name = "video";
            return name.EndsWith(ext, StringComparison.OrdinalIgnoreCase) ? name : name + ext;
        }
    }
}
