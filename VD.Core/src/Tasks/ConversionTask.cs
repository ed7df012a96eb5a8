using System;
using System.IO;
using System.Threading;
using VD.Core.ErrorManagement;
using VD.Core.Instrumentation;
using VD.Core.VideoConversion;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Converts a file into the format of an output profile with ffmpeg; the converted file is
    /// written beside it (SpecifiedTargetFile); a profile with no format keeps the file as it is.
    /// The end goes to the events list: a failure with its exception (FFMpegException for a
    /// failing ffmpeg).
    /// </summary>
    public class ConversionTask : Task
    {
        private readonly FFMpegConverter converter = new FFMpegConverter();

        public ConversionTask(string sourceFile, VideoConversionProfile profile)
        {
            SourceFile = sourceFile;
            OutputProfile = profile;
            Caption = Path.GetFileName(sourceFile);
            Status = TaskStatus.Preparing;
            converter.ProgressChanged += percent => Progress = percent;
        }

        public string SourceFile { get; private set; }

        public VideoConversionProfile OutputProfile { get; private set; }

        /// <summary>
        /// The download whose file this task converts; it ends with this task.
        /// </summary>
        internal DownloadTask Download { get; set; }

        /// <summary>
        /// Raised once the task has ended (Completed, Failed or Canceled).
        /// </summary>
        internal event EventHandler Ended;

        protected internal override void Start()
        {
            IsInShadowPauseMode = false;
            Status = TaskStatus.Preparing;
            IsWorking = true;
            new Thread(Run) { IsBackground = true, Name = "Conversion" }.Start();
        }

        public override void Cancel()
        {
            converter.Cancel();
            if (!IsWorking)
                End(TaskStatus.Canceled);
        }

        private void Run()
        {
            var eventType = Download != null ? TaskEventType.DownloadUrlStage : TaskEventType.None;
            try
            {
                if (!OutputProfile.RequiresConversion)
                {
                    // The profile keeps the file as it is.
                    SpecifiedTargetFile = SourceFile;
                    End(TaskStatus.Completed);
                    return;
                }
                SpecifiedTargetFile = FFMpegConverter.GetTargetFile(SourceFile, OutputProfile);
                if (!converter.Convert(SourceFile, SpecifiedTargetFile, OutputProfile))
                {
                    End(TaskStatus.Canceled);
                    return;
                }
                Progress = 100;
                LogManager.Instance.Add(new LogItem
                {
                    Type = LogItemType.Info,
                    Description = "Converted: " + SpecifiedTargetFile,
                    Occured = DateTime.Now,
                    TaskEventType = eventType,
                    LogItemStatus = Download != null ? LogItemStatus.CompletionAfterConversion : LogItemStatus.Completion
                });
                End(TaskStatus.Completed);
            }
            catch (Exception ex)
            {
                Logger.Instance.TraceException("Conversion of " + SourceFile + " failed", ex);
                LogManager.Instance.Add(new LogItem
                {
                    Type = LogItemType.Error,
                    Description = ex.Message,
                    Occured = DateTime.Now,
                    Exception = ex,
                    TaskEventType = eventType
                });
                End(TaskStatus.Failed);
            }
        }

        private void End(TaskStatus status)
        {
            Status = status;
            IsWorking = false;
            Ended?.Invoke(this, EventArgs.Empty);
        }
    }
}
