using System;
using System.Windows;
using System.Windows.Controls;
using VD.Core.Instrumentation;
using WPFLocalization;

namespace VD.Core.AutoUpdate
{
    /// <summary>
    /// Shows the download of the new version's installer (InstallerDownload) into
    /// InstallerTmpFile; raises UpdateCompleted when it has ended, then closes. Closing the window
    /// first cancels the download and raises nothing.
    /// </summary>
    public class UpdateWindow : Window
    {
        private readonly ProgressBar progress = new ProgressBar { Height = 18, Minimum = 0, Maximum = 100 };
        private InstallerDownload download;

        public UpdateWindow()
        {
            Title = LocExtension.GetString("Update");
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = LocExtension.GetString("UpdateDownloading"), Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(progress);
            Content = panel;
            Loaded += UpdateWindow_Loaded;
            Closed += UpdateWindow_Closed;
        }

        public string InstallerTmpFile { get; set; }

        public bool DisplayMessages { get; set; }

        public event EventHandler<UpdateCompleteEventArgs> UpdateCompleted;

        private void UpdateWindow_Loaded(object sender, RoutedEventArgs e)
        {
            download = new InstallerDownload(InstallerTmpFile);
            download.ProgressChanged += (s, args) => Dispatcher.BeginInvoke(new Action(() => progress.Value = args.ProgressPercentage));
            download.Completed += (s, args) => Dispatcher.BeginInvoke(new Action(() => Complete(args)));
            download.Start();
        }

        private void Complete(UpdateCompleteEventArgs args)
        {
            if (download == null)
                return;
            Logger.Instance.Trace("UpdateWindow completed: " + args.IsSuccessfull);
            download = null;
            var handler = UpdateCompleted;
            if (handler != null)
                handler(this, args);
            Close();
        }

        private void UpdateWindow_Closed(object sender, EventArgs e)
        {
            var canceled = download;
            download = null;
            if (canceled != null)
                canceled.Cancel();
        }
    }
}
