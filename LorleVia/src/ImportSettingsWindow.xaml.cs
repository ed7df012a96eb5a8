/*
 * Lets the user pick a settings file and choose which of its setting groups to import. Changing
 * the file path or the OK button's enabled state re-reads the file's group list and checks and
 * enables one box per group found there. On OK, the checked boxes become a group list that is
 * passed to SettingsManager.Import. Success is logged and closes the window; a failure is logged
 * and shown in a message box, and the window stays open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.Settings;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for ImportSettingsWindow.xaml
    /// </summary>
    public partial class ImportSettingsWindow : Window
    {
        public ImportSettingsWindow()
        {
            // InitializeComponent must run first, because the handlers and the default path below
            // use controls it creates.
            InitializeComponent();
            btnOK.IsEnabledChanged += new System.Windows.DependencyPropertyChangedEventHandler(btnOK_IsEnabledChanged);
            // The default path is assigned before ValueChanged is hooked, so this assignment does
            // not run CheckGroupSettings through that handler.
            fbFileLocation.Value = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Settings.xml");
            fbFileLocation.ValueChanged += fbFileLocation_ValueChanged;
        }

        void fbFileLocation_ValueChanged(object sender, EventArgs e)
        {
            CheckGroupSettings();
        }

        /// <summary>
        /// Re-reads the groups whenever the OK button becomes enabled or disabled, so the boxes
        /// follow the current file even when the path itself has not changed.
        /// </summary>
        void btnOK_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CheckGroupSettings();
        }

        /// <summary>
        /// Reads the group list from the chosen file and syncs each checkbox to it. A box is
        /// checked and enabled only when its group is in the file, so the user can untick groups
        /// that exist but can never tick one that does not. For example, a file holding only
        /// General and RSS leaves just those two boxes checked and enabled, and the other five
        /// unchecked and disabled.
        /// </summary>
        private void CheckGroupSettings()
        {
            IList<ApplicationSettingsGroup> groupsToImport;

            try
            {
                groupsToImport = SettingsManager.GetSettingsGroup(fbFileLocation.Value);
            }
            catch
            {
                // Any read error, such as a missing or unreadable file, is treated the same as
                // having no result instead of escaping from the UI event handler.
                groupsToImport = null;
            }

            // With no result, the boxes keep whatever state they had before; they are not cleared.
            if (groupsToImport != null)
            {
                chkConnectionSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.Connection);
                // IsChecked is a nullable bool, so comparing with true maps both false and null to
                // disabled.
                chkConnectionSettings.IsEnabled = chkConnectionSettings.IsChecked == true;

                chkDownloadSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.Download);
                chkDownloadSettings.IsEnabled = chkDownloadSettings.IsChecked == true;

                chkGeneralSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.General);
                chkGeneralSettings.IsEnabled = chkGeneralSettings.IsChecked == true;

                chkIntegrationSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.Integration);
                chkIntegrationSettings.IsEnabled = chkIntegrationSettings.IsChecked == true;

                chkOutputFormatsSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.OutputFormats);
                chkOutputFormatsSettings.IsEnabled = chkOutputFormatsSettings.IsChecked == true;

                chkRSSSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.RSS);
                chkRSSSettings.IsEnabled = chkRSSSettings.IsChecked == true;

                chkSchedulerSettings.IsChecked = groupsToImport.Contains(ApplicationSettingsGroup.Scheduler);
                chkSchedulerSettings.IsEnabled = chkSchedulerSettings.IsChecked == true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Only ticked boxes are added. If every box is unticked, the empty list is still
            // passed to Import.
            IList<ApplicationSettingsGroup> groupsToImport = new List<ApplicationSettingsGroup>();

            if (chkGeneralSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.General);
            if (chkDownloadSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.Download);
            if (chkConnectionSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.Connection);
            if (chkIntegrationSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.Integration);
            if (chkOutputFormatsSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.OutputFormats);
            if (chkRSSSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.RSS);
            if (chkSchedulerSettings.IsChecked == true)
                groupsToImport.Add(ApplicationSettingsGroup.Scheduler);

            try
            {
                // The path is read again from the picker here, so the import uses the current
                // value even if it changed after the last group check.
                SettingsManager.Import(fbFileLocation.Value, groupsToImport);
                LogManager.Instance.Add(new LogItem()
                                            {
                                                Description = WPFLocalization.LocExtension.GetString("SettingsImportSuccess"),
                                                Occured = DateTime.Now,
                                                TaskEventType = TaskEventType.None,
                                                Type = LogItemType.Info
                                            });
                // Close is reached only when Import returns without throwing, so on failure the
                // window stays open for another attempt.
                Close();
            }
            catch (TelmeLinException ex)
            {
                // For this exception type, its own message is logged and shown to the user as is.
                LogManager.Instance.Add(new LogItem()
                                            {
                                                Description = ex.Message,
                                                Exception = ex,
                                                Occured = DateTime.Now,
                                                Type = LogItemType.Error
                                            });
                WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"), ex.Message,
                          WPFMessageBox.WPFMessageBoxButtons.OK, WPFMessageBox.WPFMessageBoxImage.Error, "");
            }
            catch (Exception ex)
            {
                // Any other exception is reported with a generic localized text instead of its own
                // message, and the exception object is kept in the log entry.
                LogManager.Instance.Add(new LogItem()
                                            {
                                                Description = WPFLocalization.LocExtension.GetString("SettingsImportError"),
                                                Exception = ex,
                                                Occured = DateTime.Now,
                                                Type = LogItemType.Error
                                            });

                LogManager.Instance.Add(new LogItem()
                                            {
                                                Description = WPFLocalization.LocExtension.GetString("SettingsImportError"),
                                                Occured = DateTime.Now,
                                                TaskEventType = TaskEventType.None,
                                                Type = LogItemType.Error,
                                                Exception = ex
                                            });
                WPFMessageBox.MessageBox.Show(WPFLocalization.LocExtension.GetString("ApplicationName"), WPFLocalization.LocExtension.GetString("SettingsImportError"),
                                                 WPFMessageBox.WPFMessageBoxButtons.OK, WPFMessageBox.WPFMessageBoxImage.Error, "");
            }
        }
    }
}
