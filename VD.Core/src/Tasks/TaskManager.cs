using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VD.Core.Instrumentation;
using VD.Core.Settings;
using VD.Core.Video;

namespace VD.Core.Tasks
{
    /// <summary>
    /// Holds the tasks and runs them. Suspend/Resume hold back the start of new tasks (they wait in
    /// shadow pause) while a caller changes the list. Completed downloads are kept for the next
    /// start (tasks.xml in the settings folder) when PersisCompletedTasks is set.
    /// </summary>
    public partial class TaskManager : IDisposable
    {
        private const string TASKS_FILE = "tasks.xml";
        private static Logger logger = Logger.Instance;
        private static readonly object locker = new object();
        private static TaskManager instance;
        private int suspendCount;
        private bool isActive;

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
            try
            {
                if (File.Exists(TasksLocation))
                {
                    foreach (var t in XDocument.Load(TasksLocation).Root.Elements("task"))
                        Add(new DownloadTask((string)t.Attribute("url"), (string)t.Attribute("caption"), (string)t.Attribute("file")));
                }
            }
            catch (Exception ex)
            {
                logger.TraceException("TaskManager: reading the completed tasks", ex);
            }
        }

        private static string TasksLocation
        {
            get { return Path.Combine(ApplicationSettings.SettingsFolder, TASKS_FILE); }
        }

        public ObservableCollection<Task> Tasks { get; private set; }

        /// <summary>
        /// True while a task works.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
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
            get { return StatusText<DownloadTask>("Downloading: {0}"); }
        }

        public string ConversionStatus
        {
            get { return StatusText<ConversionTask>("Converting: {0}"); }
        }

        public string BurningStatus
        {
            get { return StatusText<BurningTask>("Burning: {0}"); }
        }

        /// <summary>
        /// How many tasks of a kind work, or null when none.
        /// </summary>
        private string StatusText<T>(string format) where T : Task
        {
            int count = WorkingTasks().Count(t => t is T);
            return count == 0 ? null : string.Format(format, count);
        }

        /// <summary>
        /// The working tasks, with the conversions that follow their downloads.
        /// </summary>
        private IEnumerable<Task> WorkingTasks()
        {
            return Tasks.ToList().SelectMany(t => new[] { t, (t as DownloadTask)?.Conversion }).Where(t => t != null && t.IsWorking);
        }

        /// <summary>
        /// Adds a download of url (a video page or a media link) into folder (the default folder
        /// when empty). A URL of no supported site throws TelmeLinException.
        /// </summary>
        public DownloadTask AddDownloadTask(string url, string title, string folder, VideoConversionProfile profile,
            DownloadStartNotification notification, bool isAutomaticTask)
        {
            logger.Trace(string.Format("AddDownloadTask url={0} folder={1}", url, folder));
            if (url.GetHandlerByURL() == null)
                throw new TelmeLinException("The address is of no supported site: " + url);
            var task = new DownloadTask(url, title,
                string.IsNullOrEmpty(folder) ? ApplicationSettings.Instance.DefaultDirectory : folder,
                profile, notification);
            AddTask(task);
            return task;
        }

        /// <summary>
        /// Adds a task that the caller made (e.g. a conversion) and starts it.
        /// </summary>
        public void AddTask(Task task)
        {
            Add(task);
            StartOrWait(task);
        }

        private void Add(Task task)
        {
            task.PropertyChanged += Task_PropertyChanged;
            Tasks.Add(task);
        }

        private void StartOrWait(Task task)
        {
            if (suspendCount > 0)
                task.IsInShadowPauseMode = true;
            else
                task.Start();
        }

        /// <summary>
        /// Downloads the task again from the beginning, with profile as its output profile.
        /// </summary>
        public void RestartTask(Task task, VideoConversionProfile profile)
        {
            logger.Trace(string.Format("RestartTask {0}", task.Caption));
            var download = task as DownloadTask;
            if (download != null)
                download.Reset(profile);
            StartOrWait(task);
        }

        public void Suspend()
        {
            lock (locker)
                suspendCount++;
        }

        /// <summary>
        /// Ends one Suspend; after the last one the tasks that waited start.
        /// </summary>
        public void Resume()
        {
            lock (locker)
            {
                if (suspendCount > 0)
                    suspendCount--;
                if (suspendCount > 0)
                    return;
            }
            foreach (var task in Tasks.Where(t => t.IsInShadowPauseMode).ToList())
            {
                task.IsInShadowPauseMode = false;
                task.Start();
            }
        }

        /// <summary>
        /// Stops the task if it works and takes it off the list.
        /// </summary>
        public void DeleteTask(Task task)
        {
            logger.Trace(string.Format("DeleteTask {0}", task.Caption));
            if (task.IsWorking || task.IsInShadowPauseMode || task.Status == TaskStatus.Suspending)
                task.Cancel();
            task.PropertyChanged -= Task_PropertyChanged;
            Tasks.Remove(task);
        }

        public void PauseTask(Task task)
        {
            var download = task as DownloadTask;
            if (download != null)
                download.Pause();
        }

        public void ResumeTask(Task task)
        {
            if (task.Status == TaskStatus.Suspending)
                StartOrWait(task);
        }

        /// <summary>
        /// Called when a download task's file is complete in its folder. The part of the task
        /// manager that converts after download sets converting when it takes the task on; the
        /// download then ends FinishedDownload instead of Completed.
        /// </summary>
        partial void OnDownloadFinished(DownloadTask task, ref bool converting);

        internal bool DownloadFinished(DownloadTask task)
        {
            bool converting = false;
            OnDownloadFinished(task, ref converting);
            return converting;
        }

        private void Task_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsWorking")
                return;
            bool active = WorkingTasks().Any();
            if (active == isActive)
                return;
            isActive = active;
            var handler = ActiveStateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pauses the working downloads (their data is dropped with the temporary files at exit)
        /// and keeps the completed ones for the next start when PersisCompletedTasks is set.
        /// </summary>
        public void Dispose()
        {
            foreach (var task in Tasks.OfType<DownloadTask>().Where(t => t.IsWorking).ToList())
                task.Pause();
            try
            {
                if (PersisCompletedTasks)
                {
                    Directory.CreateDirectory(ApplicationSettings.SettingsFolder);
                    new XElement("tasks", Tasks.OfType<DownloadTask>().Where(t => t.Status == TaskStatus.Completed)
                        .Select(t => new XElement("task", new XAttribute("url", t.VideoPageUrl ?? string.Empty),
                            new XAttribute("caption", t.Caption ?? string.Empty), new XAttribute("file", t.SpecifiedTargetFile ?? string.Empty))))
                        .Save(TasksLocation);
                }
                else if (File.Exists(TasksLocation))
                    File.Delete(TasksLocation);
            }
            catch (Exception ex)
            {
                logger.TraceException("TaskManager.Dispose", ex);
            }
        }
    }
}
