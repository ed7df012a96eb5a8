using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LorleVia.ViewModel;

namespace LorleVia
{
    /// <summary>
    /// What the main window calls on the Search tab; the work is the view model's, which the
    /// panel makes when its controls are made.
    /// </summary>
    public partial class SearchPanel : IActionTextTab
    {
        private SearchPanelViewModel ViewModel
        {
            get { return (SearchPanelViewModel)this.DataContext; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            var vm = new SearchPanelViewModel();
            vm.PropertyChanged += ViewModel_PropertyChanged;
            vm.SearchStarted += (s, args) => ResetScroll();
            this.DataContext = vm;
        }

        public event EventHandler<UrlEventArgs> Play
        {
            add { ViewModel.Play += value; }
            remove { ViewModel.Play -= value; }
        }

        public event EventHandler<UrlEventArgs> Browse
        {
            add { ViewModel.Browse += value; }
            remove { ViewModel.Browse -= value; }
        }

        public event EventHandler<DownloadEventArgs> Download
        {
            add { ViewModel.Download += value; }
            remove { ViewModel.Download -= value; }
        }

        public event EventHandler ActivityChange
        {
            add { ViewModel.ActivityChange += value; }
            remove { ViewModel.ActivityChange -= value; }
        }

        public event EventHandler<BatchDownloadEventArgs> BatchDownload
        {
            add { ViewModel.BatchDownload += value; }
            remove { ViewModel.BatchDownload -= value; }
        }

        public event EventHandler<AddFeedsEventArgs> AddFeeds
        {
            add { ViewModel.AddFeeds += value; }
            remove { ViewModel.AddFeeds -= value; }
        }

        /// <summary>A search is running.</summary>
        public bool IsActive
        {
            get { return ViewModel.IsActive; }
        }

        /// <summary>The user joined (true) or left (false) the YouTube account in the settings.</summary>
        public void YoutubeIntegrationChanged(bool integrated)
        {
            ViewModel.IsYoutubeIntegrated = integrated;
        }

        public string MainButtonCaption
        {
            get { return WPFLocalization.LocExtension.GetString("Search"); }
        }

        public void MainButtonClick_Handler(object sender, RoutedEventArgs e)
        {
            ViewModel.ExecuteSearchCommand(null);
        }

        public string TextFieldCaption
        {
            get { return WPFLocalization.LocExtension.GetString("SearchKeywords"); }
        }

        public void TextFieldChanged_Handler(object sender, TextChangedEventArgs e)
        {
            ViewModel.FilterCriteria = ((TextBox)sender).Text;
        }

        public void TextFieldCompleted_Handler(object sender, KeyEventArgs e)
        {
            ViewModel.FilterCriteria = ((TextBox)sender).Text;
            ViewModel.ExecuteSearchCommand(null);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsActive")
                return;
            if (ViewModel.IsActive)
                animActivity.Show();
            else
                animActivity.Hide();
        }
    }
}
