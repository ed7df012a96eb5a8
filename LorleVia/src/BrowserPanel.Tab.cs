using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorleVia.ViewModel;

namespace LorleVia
{
    /// <summary>
    /// What the main window calls on the browser tab; the work is the view model's, which the
    /// panel makes when its controls are made.
    /// </summary>
    public partial class BrowserPanel : IActionTextTab
    {
        private BrowserTabViewModel ViewModel
        {
            get { return (BrowserTabViewModel)this.DataContext; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.DataContext = new BrowserTabViewModel(this, null);
        }

        public event EventHandler ActivityChange
        {
            add { ViewModel.ActivityChange += value; }
            remove { ViewModel.ActivityChange -= value; }
        }

        public event EventHandler<DownloadEventArgs> Download
        {
            add { ViewModel.Download += value; }
            remove { ViewModel.Download -= value; }
        }

        public event EventHandler<VD.Core.Common.EventArgs<string>> OpenSettings
        {
            add { ViewModel.OpenSettings += value; }
            remove { ViewModel.OpenSettings -= value; }
        }

        /// <summary>A page is loading.</summary>
        public bool IsActive
        {
            get { return ViewModel.IsActive; }
        }

        /// <summary>The tab is shown: opens the home page when nothing is open yet.</summary>
        public void Activate()
        {
            if (this.browserHost.Source == null)
                ViewModel.GoHome();
        }

        public void NavigateBrowser(string url)
        {
            ViewModel.Navigate(url);
        }

        public string MainButtonCaption
        {
            get { return WPFLocalization.LocExtension.GetString("Download"); }
        }

        public void MainButtonClick_Handler(object sender, RoutedEventArgs e)
        {
            ViewModel.ExecuteMainActionCommand(null);
        }

        public string TextFieldCaption
        {
            get { return WPFLocalization.LocExtension.GetString("EnterURL"); }
        }

        public void TextFieldChanged_Handler(object sender, TextChangedEventArgs e)
        {
        }

        public void TextFieldCompleted_Handler(object sender, KeyEventArgs e)
        {
            ViewModel.Navigate(((TextBox)sender).Text);
        }
    }
}
