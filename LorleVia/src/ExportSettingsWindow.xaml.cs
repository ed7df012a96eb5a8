using System;
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;
using VD.Core;
using VD.Core.Settings;
using VD.Core.ErrorManagement;
using WPFMessageBox;
using WPFLocalization;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for ExportSettingsWindow.xaml
    /// </summary>
    public partial class ExportSettingsWindow : Window
    {
        #region Constructor
        public ExportSettingsWindow()
        {
            this.InitializeComponent();
            // The year-month-day prefix makes exports from different days sort by date in a folder
            // listing.
            string fileName = DateTime.Now.ToString("yyyy-MM-dd") + " TelmeLin settings.xml";
            // Personal maps to the user's Documents folder.
            this.fbFileLocation.Value = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
        }
        #endregion

        #region Closing Events
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Groups are added in the order of the checks below, not the order on screen. If
            // nothing is checked, an empty list is exported.
            IList<ApplicationSettingsGroup> groups = new List<ApplicationSettingsGroup>();
            if (this.chkGeneralSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.General);
            if (this.chkDownloadSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.Download);
            if (this.chkConnectionSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.Connection);
            if (this.chkIntegrationSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.Integration);
            if (this.chkOutputFormatsSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.OutputFormats);
            if (this.chkRSSSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.RSS);
            if (this.chkSchedulerSettings.IsChecked == true)
                groups.Add(ApplicationSettingsGroup.Scheduler);

            try
            {
                VD.Core.Settings.SettingsManager.Export(fbFileLocation.Value, groups);
                // A failure to start Explorer is swallowed, so a finished export is still logged
                // and the window still closes.
                try
                {
                    //open file manager
                    ShowSettingsFile();
                }
                catch { }

                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem()
                {
                    Description = LocExtension.GetString("SettingsExportSuccess"),
                    Occured = DateTime.Now,
                    TaskEventType = TaskEventType.None,
                    Type = LogItemType.Event
                });

                // The window closes only after a successful export. On any error it stays open so
                // the user can change the path and retry.
                this.Close();
            }
            catch (TelmeLinException ex)
            {
                // A TelmeLinException shows its own message. Any other exception shows the
                // generic localized export error.
                VD.Core.ErrorManagement.LogManager.Instance.Add(new LogItem()
                {
                    Description = ex.Message,
                    Exception = ex,
                    Occured = DateTime.Now,
                    Type = LogItemType.Error
                });
                WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), ex.Message, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                VD.Core.ErrorManagement.LogManager.Instance.Add(new LogItem()
                {
                    Description = LocExtension.GetString("SettingsExportError"),
                    Exception = ex,
                    Occured = DateTime.Now,
                    Type = LogItemType.Error
                });
                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem()
                {
                    Description = LocExtension.GetString("SettingsExportError"),
                    Occured = DateTime.Now,
                    TaskEventType = TaskEventType.None,
                    Type = LogItemType.Error,
                    Exception = ex
                });
                WPFMessageBox.MessageBox.Show(LocExtension.GetString("ApplicationName"), LocExtension.GetString("SettingsExportError"), WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);
            }
        }
        #endregion        

        #region Private Methods
        /// <summary>
        /// Show output file in folder
        /// </summary>
        private void ShowSettingsFile()
        {
            Process process = new Process();
            process.StartInfo.FileName = "explorer.exe";
            // Explorer starts only when a path is set. "/select," opens the folder with the file
            // highlighted, and the quotes keep a path with spaces as one argument.
            if (!String.IsNullOrEmpty(fbFileLocation.Value))
            {
                process.StartInfo.Arguments = "/select,\"" + fbFileLocation.Value + "\"";
                process.Start();
            }
        }
        #endregion
    }
}
