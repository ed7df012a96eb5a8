using System;
using System.ComponentModel;

namespace VD.Core.Tasks
{
    /// <summary>
    /// A job of the task manager (download, conversion, burning), shown in the download panel.
    /// </summary>
    public abstract class Task : INotifyPropertyChanged
    {
        private TaskStatus status;
        private string caption;
        private int progress;
        private bool isWorking;
        private bool isInShadowPauseMode;

        public event PropertyChangedEventHandler PropertyChanged;

        public TaskStatus Status
        {
            get { return status; }
            protected internal set { status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>
        /// True while the task's work runs.
        /// </summary>
        public bool IsWorking
        {
            get { return isWorking; }
            protected set { isWorking = value; OnPropertyChanged("IsWorking"); }
        }

        /// <summary>
        /// True while the task waits for the suspended task manager to resume.
        /// </summary>
        public bool IsInShadowPauseMode
        {
            get { return isInShadowPauseMode; }
            protected internal set { isInShadowPauseMode = value; OnPropertyChanged("IsInShadowPauseMode"); }
        }

        public string Caption
        {
            get { return caption; }
            protected internal set { caption = value; OnPropertyChanged("Caption"); }
        }

        /// <summary>
        /// Done part of the work, in percent.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            protected set { progress = value; OnPropertyChanged("Progress"); }
        }

        /// <summary>
        /// The video's duration as "hh:mm:ss", when known.
        /// </summary>
        public string DurationFormatted { get; protected set; }

        /// <summary>
        /// The file the task writes.
        /// </summary>
        public string SpecifiedTargetFile { get; protected internal set; }

        /// <summary>
        /// True when the task can be downloaded again.
        /// </summary>
        public virtual bool CanDownload
        {
            get { return false; }
        }

        /// <summary>
        /// Starts the task's work; the task manager calls it.
        /// </summary>
        protected internal abstract void Start();

        /// <summary>
        /// Stops the work for good; the status becomes Canceled.
        /// </summary>
        public abstract void Cancel();

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
