/*
 * Wraps one task for data binding and turns its kind and status into capability flags (cancel,
 * pause, resume, play, re-download) that drive five relay commands. Each property change on the
 * wrapped task re-raises notifications for the flags, so bindings pick up new values, and a Status
 * change is also forwarded. The cancel, pause and resume handlers check their flag again before
 * acting. Pause, resume and delete go through the shared TaskManager instance, and re-download is
 * handed to subscribers of the Redownload event.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using VD.Core;
using VD.Core.Tasks;

using LorleVia.utils;

#endregion

namespace LorleVia.ViewModel
{
    /// <summary>
    /// task view model class
    /// </summary>
    public class DownloadTaskViewModel : Notifier
    {
        #region Fields
        private Task _task;
        #endregion

        public DownloadTaskViewModel(Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException();
            }

            _task = task;
            // Every change on the task reaches _task_PropertyChanged, which re-announces the
            // capability flags.
            _task.PropertyChanged += _task_PropertyChanged;

            // Each can-execute predicate ignores its parameter and reads the matching flag, so a
            // command's availability follows the task's current state.
            DeleteTaskCommand = new RelayCommand(ExecuteDeleteTaskCommand, param => CanBeDeleted);
            DownloadAgainCommand = new RelayCommand(ExecuteDownloadAgainCommand, param => CanBeReDownloaded);
            PauseCommand = new RelayCommand(ExecutePauseCommand, param => CanBePaused);
            ResumeCommand = new RelayCommand(ExecuteResumeCommand, param => CanBeResumed);
            CancelCommand = new RelayCommand(ExecuteCancelCommand, param => CanBeCanceled);
        }

        #region Public properties

        /// <summary>
        /// determines if task can be cancelled
        /// </summary>
        public bool CanBeCanceled
        {
            // Because && binds tighter than ||, this means a burning or conversion task that is
            // working, or any task whose status is not one of the four terminal states. For
            // example, a Completed DownloadTask is not cancelable, but a working ConversionTask is
            // cancelable whatever its status.
            get { return (_task is BurningTask || _task is ConversionTask) && _task.IsWorking || _task.Status != TaskStatus.Canceled && _task.Status != TaskStatus.Failed && _task.Status != TaskStatus.Completed && _task.Status != TaskStatus.FailedValidation; }
        }

        public bool CanBeDeleted
        {
            get { return true; }
        }

        /// <summary>
        /// determines if task can be launched
        /// </summary>
        public bool CanBeLaunched
        {
            get { return _task.Status == TaskStatus.Completed; }
        }
        
        /// <summary>
        /// determines if task can be paused
        /// </summary>
        public bool CanBePaused
        {
            get
            {
                if (_task is DownloadTask)
                {
                    // Inside the download branch, shadow pause mode allows pausing regardless of
                    // status.
                    if (_task.IsInShadowPauseMode)
                    {
                        return true;
                    }

                    // Otherwise a download can be paused only while Preparing, when it is not live
                    // and has a resource location that is neither F4M nor RTMP. A null location
                    // blocks pausing.
                    return _task.Status == TaskStatus.Preparing && !(_task as DownloadTask).IsLive && (_task as DownloadTask).ResourceLocation != null &&
                           !((_task as DownloadTask).ResourceLocation is F4MResourceLocation) && !((_task as DownloadTask).ResourceLocation is RtmpResourceLocation);
                }

                // Tasks that are not downloads only need the Preparing status.
                return _task.Status == TaskStatus.Preparing;
            }
        }

        /// <summary>
        /// determines if task can be played
        /// </summary>
        public bool CanBePlayed
        {
            get
            {
                if (_task is DownloadTask)
                {
                    var tsk = _task as DownloadTask;
                    if (!tsk.IsLive)
                    {
                        return _task.Status == TaskStatus.Completed;
                    }

                    // A live download is playable once it is Completed or Canceled, or while it is
                    // a live recording whose page URL contains one of these hosts. Because ||
                    // short-circuits, VideoPageUrl is read only when IsLiveRecording is true.
                    return _task.Status == TaskStatus.Completed || _task.Status == TaskStatus.Canceled || (tsk.IsLiveRecording && (tsk.VideoPageUrl.Contains("youtube.com/") || tsk.VideoPageUrl.Contains("showroom-live.com/") || tsk.VideoPageUrl.Contains("twitch.tv/")));
                }

                return _task.Status == TaskStatus.Completed;
            }
        }

        /// <summary>
        /// determines if task can be re-downloaded
        /// </summary>
        public bool CanBeReDownloaded
        {
            // Only download tasks that ended Canceled or FailedValidation qualify. A plain Failed
            // status does not.
            get { return _task is DownloadTask && (_task.Status == TaskStatus.Canceled || _task.Status == TaskStatus.FailedValidation); }
        }
        
        /// <summary>
        /// determines if task can be resumed
        /// </summary>
        public bool CanBeResumed
        {
            get
            {
                // Shadow pause mode blocks resuming even when the status is Suspending, which is
                // the opposite of CanBePaused allowing a pause in that mode.
                if (_task.IsInShadowPauseMode)
                {
                    return false;
                }

                return _task.Status == TaskStatus.Suspending;
            }
        }

        public ICommand CancelCommand { get; private set; }

        public ICommand DeleteTaskCommand { get; private set; }

        public ICommand DownloadAgainCommand { get; private set; }

        public ICommand PauseCommand { get; private set; }

        public ICommand ResumeCommand { get; private set; }

        /// <summary>
        /// determines if the duration should be visible on the task
        /// </summary>
        public bool DurationVisible
        {
            // The duration is hidden when it is null, empty or the zero string "00:00:00".
            get { return !string.IsNullOrEmpty(Task.DurationFormatted) && Task.DurationFormatted != "00:00:00"; }
        }
        #endregion

        /// <summary>
        /// gets the task object on which the task's view model object is applied
        /// </summary>
        public Task Task
        {
            get { return _task; }
        }

        public string Caption
        {
            get { return _task.Caption; }
        }

        #region Events
        
        /// <summary>
        /// redownload event
        /// </summary>
        public event EventHandler<RedownloadEventArgs> Redownload;
        #endregion

        #region Event handlers
        private void _task_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The flags are raised whatever property changed, since they depend on Status,
            // IsWorking and other task state.
            NotifyPropertyChanged("CanBeDeleted");
            NotifyPropertyChanged("CanBeLaunched");
            NotifyPropertyChanged("CanBeReDownloaded");
            NotifyPropertyChanged("CanBePaused");
            NotifyPropertyChanged("CanBeResumed");
            NotifyPropertyChanged("CanBeCanceled");
            NotifyPropertyChanged("CanBePlayed");

            // Status reads straight through to the task, so it is announced only when the task
            // reports a Status change.
            if (e.PropertyName == "Status")
            {
                NotifyPropertyChanged("Status");
            }
        }

        private void ExecuteCancelCommand(object parameter)
        {
            // Checking the flag here means a direct Execute call cannot cancel a task that has
            // already reached a terminal state.
            if (CanBeCanceled)
            {
                _task.Cancel();
            }
        }

        public TaskStatus Status
        {
            get { return Task.Status; }
        }

        private void ExecuteDeleteTaskCommand(object parameter)
        {
            // The manager is suspended around both the file removal and the task removal, and it
            // is resumed in finally, so an exception from DeleteTask still leaves it resumed.
            TaskManager.Instance.Suspend();
            try
            {
                // Only a boxed true parameter also deletes the target file. Any exception from
                // File.Delete is swallowed, so the task is still removed from the manager.
                if (parameter != null && parameter is bool && (bool)parameter)
                {
                    try
                    {
                        File.Delete(_task.SpecifiedTargetFile);
                    }
                    catch
                    {
                        // ignore exception
                    }
                }

                TaskManager.Instance.DeleteTask(_task);
            }
            finally
            {
                TaskManager.Instance.Resume();
            }
        }

        private void ExecuteDownloadAgainCommand(object parameter)
        {
            // This is gated by the task's CanDownload rather than CanBeReDownloaded, and the cast
            // throws InvalidCastException for anything that is not a DownloadTask.
            if (_task.CanDownload)
            {
                var taskToResume = (DownloadTask)_task;

                // Subscribers receive the task together with its OutputProfile as the conversion
                // profile.
                Redownload(this, new RedownloadEventArgs
                {
                    Task = taskToResume,
                    ConversionProfile = taskToResume.OutputProfile
                });
            }
        }

        private void ExecutePauseCommand(object parameter)
        {
            if (CanBePaused)
            {
                // Pausing goes through the TaskManager singleton rather than calling the task
                // directly.
                TaskManager.Instance.PauseTask(_task);
            }
        }

        private void ExecuteResumeCommand(object parameter)
        {
            if (CanBeResumed)
            {
                // Resuming likewise goes through the TaskManager singleton, and only after the
                // flag check passes.
                TaskManager.Instance.ResumeTask(_task);
            }
        }

        #endregion
    }
}
