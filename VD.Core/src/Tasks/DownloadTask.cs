using System;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Downloads a video page's chosen stream (or a media link) into a file of the target folder,
    /// with pause (resumed by a range request), cancel and restart.
    /// </summary>
    public class DownloadTask : Task
    {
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

        public bool IsLive { get; internal set; }

        public bool IsLiveRecording { get; internal set; }

        public override bool CanDownload
        {
            get { return true; }
        }

        protected internal override void Start()
        {
            throw new NotImplementedException();
        }

        public override void Cancel()
        {
            throw new NotImplementedException();
        }
    }
}
