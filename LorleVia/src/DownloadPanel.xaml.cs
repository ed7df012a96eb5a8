using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorleVia.ViewModel;
using VD.Core;
using VD.Core.Common;
using VD.Core.Settings;
using VD.Core.Tasks;

namespace LorleVia
{
    /// <summary>
    /// The Download tab: the task manager's tasks, a row each; adds the downloads the main window
    /// asks and hands the rows' commands to their view models.
    /// </summary>
    public partial class DownloadPanel : UserControl, IActionTextTab
    {
        private readonly ObservableCollection<DownloadTaskViewModel> rows = new ObservableCollection<DownloadTaskViewModel>();

        public DownloadPanel()
        {
            InitializeComponent();
            RestoreColumnsState();
            lvTasks.ItemsSource = rows;
            TaskManager manager = TaskManager.Instance;
            foreach (Task task in manager.Tasks)
                AddRow(task);
            manager.Tasks.CollectionChanged += Tasks_CollectionChanged;
            manager.ActiveStateChanged += (s, e) => Dispatcher.BeginInvoke(new Action(() =>
            {
                EventHandler handler = ActivityChange;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }));
        }

        public event EventHandler ActivityChange;
        public event EventHandler<DownloadEventArgs> Download;
        public event EventHandler<RedownloadEventArgs> Redownload;
        public event EventHandler<UrlEventArgs> Delete;
        public event EventHandler<FileEventArgs> AddToDVD;

        /// <summary>The address in the main window's text field.</summary>
        public string Url { get; set; }

        /// <summary>The task manager is working.</summary>
        public bool IsActive
        {
            get { return TaskManager.Instance.IsActive; }
        }

        /// <summary>
        /// Adds a download of url; with showFileDialog the user picks the folder first (Cancel adds
        /// nothing). An empty path is the default folder.
        /// </summary>
        public void AddDownloadTask(string url, string title, bool showFileDialog, string path,
            VideoConversionProfile profile, DownloadStartNotification notification, bool isAutomaticTask)
        {
            if (showFileDialog)
            {
                string folder;
                if (new BrowseButton().GetFolder(string.IsNullOrEmpty(path) ? ApplicationSettings.Instance.DefaultDirectory : path, out folder)
                    != System.Windows.Forms.DialogResult.OK)
                    return;
                path = folder;
            }
            TaskManager.Instance.AddDownloadTask(url, title, path ?? string.Empty, profile, notification, isAutomaticTask);
        }

        /// <summary>
        /// Adds the download of an RTMP stream caught while the user watched a page: the page's
        /// video is downloaded.
        /// </summary>
        public void AddCapturedRtmpDownloadTask(string rtmpdumpParameters, RtmpCapturedData rtmpCapturedData,
            bool showFileDialog, string path, VideoConversionProfile profile)
        {
            AddDownloadTask(rtmpCapturedData.PageUrl, rtmpCapturedData.Title, showFileDialog, path, profile, null, false);
        }

        /// <summary>Keeps the widths of the columns in the settings.</summary>
        public void SaveColumnsState()
        {
            ApplicationSettings.Instance.DownloadColumnsState = string.Join(";",
                gvTasks.Columns.Select(c => c.ActualWidth.ToString(CultureInfo.InvariantCulture)));
            ApplicationSettings.Instance.Save();
        }

        public string MainButtonCaption
        {
            get { return WPFLocalization.LocExtension.GetString("Download"); }
        }

        public void MainButtonClick_Handler(object sender, RoutedEventArgs e)
        {
            RaiseDownload();
        }

        public string TextFieldCaption
        {
            get { return WPFLocalization.LocExtension.GetString("EnterURL"); }
        }

        public void TextFieldChanged_Handler(object sender, TextChangedEventArgs e)
        {
            Url = ((TextBox)sender).Text;
        }

        public void TextFieldCompleted_Handler(object sender, KeyEventArgs e)
        {
            Url = ((TextBox)sender).Text;
            RaiseDownload();
        }

        private void RaiseDownload()
        {
            EventHandler<DownloadEventArgs> handler = Download;
            if (handler != null && !string.IsNullOrWhiteSpace(Url))
                handler(this, new DownloadEventArgs { Url = Url.Trim() });
        }

        private void RestoreColumnsState()
        {
            string state = ApplicationSettings.Instance.DownloadColumnsState;
            if (string.IsNullOrEmpty(state))
                return;
            string[] widths = state.Split(';');
            for (int i = 0; i < widths.Length && i < gvTasks.Columns.Count; i++)
            {
                double width;
                if (double.TryParse(widths[i], NumberStyles.Float, CultureInfo.InvariantCulture, out width))
                    gvTasks.Columns[i].Width = width;
            }
        }

        private void Tasks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    rows.Clear();
                    foreach (Task task in TaskManager.Instance.Tasks.ToList())
                        AddRow(task);
                    return;
                }
                if (e.OldItems != null)
                    foreach (Task task in e.OldItems)
                    {
                        var row = rows.FirstOrDefault(r => r.Task == task);
                        if (row != null)
                            rows.Remove(row);
                    }
                if (e.NewItems != null)
                    foreach (Task task in e.NewItems)
                        AddRow(task);
            }));
        }

        private void AddRow(Task task)
        {
            var row = new DownloadTaskViewModel(task);
            row.Redownload += (s, e) =>
            {
                EventHandler<RedownloadEventArgs> handler = Redownload;
                if (handler != null)
                    handler(this, e);
            };
            rows.Add(row);
        }

        private DownloadTaskViewModel[] SelectedRows
        {
            get { return lvTasks.SelectedItems.Cast<DownloadTaskViewModel>().ToArray(); }
        }

        private static void Run(ICommand command, object parameter)
        {
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }

        private void Pause_Click(object sender, RoutedEventArgs e)
        {
            foreach (var row in SelectedRows)
                Run(row.PauseCommand, null);
        }

        private void Resume_Click(object sender, RoutedEventArgs e)
        {
            foreach (var row in SelectedRows)
                Run(row.ResumeCommand, null);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            foreach (var row in SelectedRows)
                Run(row.CancelCommand, null);
        }

        private void DownloadAgain_Click(object sender, RoutedEventArgs e)
        {
            foreach (var row in SelectedRows)
                Run(row.DownloadAgainCommand, null);
        }

        private void AddToDVD_Click(object sender, RoutedEventArgs e)
        {
            EventHandler<FileEventArgs> handler = AddToDVD;
            foreach (var row in SelectedRows.Where(r => r.CanBeLaunched && File.Exists(r.Task.SpecifiedTargetFile)))
                if (handler != null)
                    handler(this, new FileEventArgs(row.Task.SpecifiedTargetFile));
        }

        /// <summary>Deletes the selected tasks (the files stay) and forgets their videos.</summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            EventHandler<UrlEventArgs> handler = Delete;
            foreach (var row in SelectedRows)
            {
                Run(row.DeleteTaskCommand, false);
                var download = row.Task as DownloadTask;
                if (handler != null && download != null)
                    handler(this, new UrlEventArgs(download.VideoPageUrl));
            }
        }
    }
}
