using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VD.Core.Common;
using TelmeLin.Proxy.Extension;

namespace LorleVia
{
    /// <summary>
    /// The History tab: the videos the history catcher recorded (the cache's items); the user
    /// downloads one, opens its page, or puts its cached file on the DVD list.
    /// </summary>
    public class HistoryPanel : UserControl
    {
        public delegate void DownloadFunction(string url, bool showFileDialog, string path);
        public delegate void NavigateFunction(string url);

        private readonly ListView list = new ListView { SelectionMode = SelectionMode.Single };

        public HistoryPanel()
        {
            var view = new GridView();
            view.Columns.Add(new GridViewColumn { Header = "Title", Width = 300, DisplayMemberBinding = new System.Windows.Data.Binding("Caption") });
            view.Columns.Add(new GridViewColumn { Header = "Page", Width = 250, DisplayMemberBinding = new System.Windows.Data.Binding("RefererURL") });
            view.Columns.Add(new GridViewColumn { Header = "Views", Width = 60, DisplayMemberBinding = new System.Windows.Data.Binding("ViewsCount") });
            list.View = view;
            list.MouseDoubleClick += (s, e) => DownloadSelected();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(MakeButton("Download", (s, e) => DownloadSelected()));
            buttons.Children.Add(MakeButton("Open page", (s, e) => { var item = Selected; if (item != null && NavigateProc != null) NavigateProc(item.RefererURL); }));
            buttons.Children.Add(MakeButton("Add to DVD", (s, e) => AddSelectedToDVD()));
            buttons.Children.Add(MakeButton("Settings", (s, e) => { var handler = OpenSettings; if (handler != null) handler(this, new EventArgs<string>("tabIntegration")); }));
            DockPanel.SetDock(buttons, Dock.Top);
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        public DownloadFunction DownloadProc { get; set; }

        public NavigateFunction NavigateProc { get; set; }

        public event EventHandler<FileEventArgs> AddToDVD;

        public event EventHandler<EventArgs<string>> OpenSettings;

        /// <summary>
        /// The history catcher adds its items from its capture thread.
        /// </summary>
        public void SetItems(ObservableCollection<CacheItem> items)
        {
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(items, items);
            list.ItemsSource = items;
        }

        private CacheItem Selected
        {
            get { return list.SelectedItem as CacheItem; }
        }

        private void DownloadSelected()
        {
            var item = Selected;
            if (item != null && DownloadProc != null)
                DownloadProc(item.RefererURL, true, null);
        }

        private void AddSelectedToDVD()
        {
            var item = Selected;
            var handler = AddToDVD;
            if (item == null || handler == null)
                return;
            foreach (var file in item.ItemLocations.Where(File.Exists))
                handler(this, new FileEventArgs(file));
        }

        internal static Button MakeButton(string caption, RoutedEventHandler click)
        {
            var button = new Button { Content = caption, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += click;
            return button;
        }
    }
}
