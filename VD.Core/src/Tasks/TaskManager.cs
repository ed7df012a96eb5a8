using System;
using System.Collections.ObjectModel;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Holds the tasks and runs them. Suspend/Resume hold back the start of new tasks (they wait in
    /// shadow pause) while a caller changes the list.
    /// </summary>
    public partial class TaskManager : IDisposable
    {
        private static readonly object locker = new object();
        private static TaskManager instance;

        public static TaskManager Instance
        {
            get
            {
                lock (locker)
                {
                    return instance ?? (instance = new TaskManager());
                }
            }
        }

        private TaskManager()
        {
            Tasks = new ObservableCollection<Task>();
        }

        public ObservableCollection<Task> Tasks { get; private set; }

        /// <summary>
        /// True while a task works.
        /// </summary>
        public bool IsActive
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Raised when IsActive changes.
        /// </summary>
        public event EventHandler ActiveStateChanged;

        /// <summary>
        /// Keep completed tasks for the next start.
        /// </summary>
        public bool PersisCompletedTasks { get; set; }

        public string DownloadStatus
        {
            get { throw new NotImplementedException(); }
        }

        public string ConversionStatus
        {
            get { throw new NotImplementedException(); }
        }

        public string BurningStatus
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Adds a download of url (a video page or a media link) into folder (the default folder
        /// when empty). A URL of no supported site throws TelmeLinException.
        /// </summary>
        public DownloadTask AddDownloadTask(string url, string title, string folder, VideoConversionProfile profile,
            DownloadStartNotification notification, bool isAutomaticTask)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a task that the caller made (e.g. a conversion) and starts it.
        /// </summary>
        public void AddTask(Task task)
        {
            throw new NotImplementedException();
        }

        public void RestartTask(Task task, VideoConversionProfile profile)
        {
            throw new NotImplementedException();
        }

        public void Suspend()
        {
            throw new NotImplementedException();
        }

        public void Resume()
        {
            throw new NotImplementedException();
        }

        public void DeleteTask(Task task)
        {
            throw new NotImplementedException();
        }

        public void PauseTask(Task task)
        {
            throw new NotImplementedException();
        }

        public void ResumeTask(Task task)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Called when a download task's file is complete in its folder. The part of the task
        /// manager that converts after download sets converting when it takes the task on; the
        /// download then ends FinishedDownload instead of Completed.
        /// </summary>
        partial void OnDownloadFinished(DownloadTask task, ref bool converting);

        public void Dispose()
        {
            throw new NotImplementedException();
        }
    }
}
