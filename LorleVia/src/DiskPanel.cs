using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VD.Core;
using VD.Core.Common;
using VD.Core.Settings;

namespace LorleVia
{
    /// <summary>
    /// The Disk tab: the files in the download folders; the user opens one or puts it on the DVD
    /// list, or goes to the downloads.
    /// </summary>
    public class DiskPanel : UserControl
    {
        private readonly ListView list = new ListView { SelectionMode = SelectionMode.Extended };

        public DiskPanel()
        {
            var view = new GridView();
            view.Columns.Add(new GridViewColumn { Header = "Name", Width = 300, DisplayMemberBinding = new System.Windows.Data.Binding("Name") });
            view.Columns.Add(new GridViewColumn { Header = "Size", Width = 100, DisplayMemberBinding = new System.Windows.Data.Binding("Length") });
            view.Columns.Add(new GridViewColumn { Header = "Date", Width = 140, DisplayMemberBinding = new System.Windows.Data.Binding("LastWriteTime") });
            list.View = view;
            list.MouseDoubleClick += (s, e) => OpenSelected();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(HistoryPanel.MakeButton("Open", (s, e) => OpenSelected()));
            buttons.Children.Add(HistoryPanel.MakeButton("Add to DVD", (s, e) =>
            {
                var handler = AddToDVD;
                if (handler != null)
                    foreach (FileInfo file in list.SelectedItems)
                        handler(this, new FileEventArgs(file.FullName));
            }));
            buttons.Children.Add(HistoryPanel.MakeButton("Downloads", (s, e) =>
            {
                var handler = SwitchToDownloadPanel;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }));
            DockPanel.SetDock(buttons, Dock.Top);
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        public event EventHandler<FileEventArgs> AddToDVD;

        public event EventHandler SwitchToDownloadPanel;

        /// <summary>The tab is shown: lists the files of the video and music folders again.</summary>
        public void Activate()
        {
            var settings = ApplicationSettings.Instance;
            list.ItemsSource = new[] { settings.DefaultDirectory, settings.DefaultMusicDirectory }
                .Where(d => !string.IsNullOrEmpty(d) && Directory.Exists(d)).Distinct()
                .SelectMany(d => new DirectoryInfo(d).GetFiles())
                .OrderByDescending(f => f.LastWriteTime).ToList();
        }

        private void OpenSelected()
        {
            var file = list.SelectedItem as FileInfo;
            if (file != null)
                Utils.OpenByShell(file.FullName);
        }
    }
}
