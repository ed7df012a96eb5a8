using System;
using System.Windows;
using LorleVia.ViewModel;
using VD.Core.ErrorManagement;
using LorleVia.Controls;
using System.Windows.Controls;
using WPFLocalization;
using VD.Core.Settings;
using VD.Core.VideoConversion;

namespace LorleVia
{ 
    /// <summary>
    /// Interaction logic for BatchDownload.xaml
    /// </summary>
    public partial class BatchDownload : Window
    {
        #region Constructor
        public BatchDownload(BatchDownloadViewModel.Download downloadProcedure, ProfileGroup profile)
        {
            this.InitializeComponent();

            this.outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;
            //select default profile if no passed profile
            if (profile == null)
            {
                // When no id is saved, or the saved id no longer matches a profile, the default id
                // is used and written back into the application settings.
                if (String.IsNullOrEmpty(ApplicationSettings.Instance.ConversionProfileIdentify) ||
                    ConversionProfileManager.Instance.FindById(ApplicationSettings.Instance.ConversionProfileIdentify) == null)
                    ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;

                this.outputProfilesControl.SelectedItem = this.outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
                this.outputProfilesControl.DataContext = this.outputProfilesControl.SelectedItem;
            }
            else
            {
                this.outputProfilesControl.SelectedItem = profile;
                this.outputProfilesControl.DataContext = this.outputProfilesControl.SelectedItem;
            }

            // The view model gets the original argument, which is null when the default was chosen
            // above, not the profile now selected.
            var viewModel = new BatchDownloadViewModel(this, downloadProcedure, profile);
            this.DataContext = viewModel;
        }
        #endregion

        #region Public Properties
        public ProfileGroup SelectedProfile
        {
            // Null when nothing is selected or the selected item is not a ProfileGroup.
            get { return this.outputProfilesControl.SelectedItem as ProfileGroup; }
        }
        #endregion
    }
}
