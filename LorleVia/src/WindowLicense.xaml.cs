/*
 * Lets the user enter a license key, strips whitespace from it and passes it to
 * FunctionalityManagementCore for validation, or opens a purchase page in the default browser. A
 * successful validation shows a confirmation, adds an info entry to LogManager and closes the
 * window. A false result leaves the window open with no message. Each exception type caught in
 * btnRegister_Click is traced, logged to LogManager and shown in a Yes/No box, and the window then
 * closes. The answer to that box decides which web page opens, or whether the ReportABug dialog is
 * shown.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using VD.Core;
using VD.Core.Settings;
using VD.Core.ErrorManagement;
using VD.Core.Instrumentation;
using System.Diagnostics;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for WindowLicense.xaml
    /// </summary>
    public partial class WindowLicense : Window
    {
        /// <summary>
        /// Shared Logger singleton; every handler traces its own name through it before doing any
        /// work.
        /// </summary>
        private static Logger logger = Logger.Instance;
        /// <summary>
        /// The {0} placeholder in both templates takes the two-letter ISO language of the current
        /// UI culture, so the page opened matches the interface language; only the invalid-license
        /// handler uses them.
        /// </summary>
        public const String UPGRADE_LICENSE_TEMPLATE = "http://vendor.example/{0}/update-license";
        public const String CANCEL_UPGRADE_LICENSE_TEMPLATE = "http://vendor.example/{0}/revert-update";

        public WindowLicense()
        {
            logger.Trace("WindowLicense");
            // InitializeComponent has to run first because it creates the named controls, such as
            // txtLicense, that the click handlers read.
            InitializeComponent();
            InitControls();
        }

        private void InitControls()
        {
            logger.Trace("InitControls");
        }

        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("btnPurchase_Click");
            // Passing a URL string to Process.Start hands it to the shell, which opens the default
            // browser; a German UI culture, for example, inserts "de" into the path.
            System.Diagnostics.Process.Start(String.Format("http://vendor.example/{0}/upgrade", WPFLocalization.LocalizationManager.UICulture.TwoLetterISOLanguageName));
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("btnRegister_Click");

            // An empty box only gets an informational prompt and returns before
            // FunctionalityManagementCore is touched.
            if (String.IsNullOrEmpty(txtLicense.Text))
            {
                WPFMessageBox.MessageBox.Show(
                        WPFLocalization.LocExtension.GetString("ApplicationName"),
                        WPFLocalization.LocExtension.GetString("EnterLicenseKey"),
                        WPFMessageBox.WPFMessageBoxButtons.OK,
                        WPFMessageBox.WPFMessageBoxImage.Information
                    );
                return;
            }

            FunctionalityManagementCore fManager = FunctionalityManagementCore.Instance;

            try {

                String license = txtLicense.Text;
                // Spaces and line breaks are removed so a key pasted across lines, for example
                // "AB12 CD34\r\nEF56", is validated as "AB12CD34EF56".
                license = !String.IsNullOrEmpty(license) ? license.Replace(" ", String.Empty).Replace("\n", String.Empty).Replace("\r", String.Empty) : String.Empty;
                // A false result falls through with no feedback and the window stays open for
                // another attempt; failures that need a message to the user arrive as exceptions
                // instead.
                if (fManager.ValidateLicense(license))
                {
                    WPFMessageBox.MessageBox.Show(
                        WPFLocalization.LocExtension.GetString("ApplicationName"),
                        WPFLocalization.LocExtension.GetString("RegistrationComplete"),
                        WPFMessageBox.WPFMessageBoxButtons.OK,
                        WPFMessageBox.WPFMessageBoxImage.Information
                    );
                    LogManager.Instance.Add(new LogItem()
                    {
                        Type = LogItemType.Info,
                        Description = WPFLocalization.LocExtension.GetString("RegistrationComplete"),
                        Occured = DateTime.Now
                    });
                    // The window closes only after the success has been logged.
                    this.Close();
                }
            }
            catch (InvalidLicenseException ex)
            {
                // Catch clauses are tried top to bottom, so this one and the RegistrationException
                // handler match before the broader TelmeLinException handler.
                logger.TraceException("btnRegister_Click", ex);
                VD.Core.ErrorManagement.LogManager.Instance.Add(
                    new VD.Core.ErrorManagement.LogItem() { 
                        Type = VD.Core.ErrorManagement.LogItemType.Exception,
                        Description = ex.Message,
                        Occured = DateTime.Now,
                        Exception = ex
                    }
                );
                // Yes opens the upgrade page and No opens the cancel page; in both cases the
                // window closes afterwards.
                if (WPFMessageBox.MessageBox.Show(
                        WPFLocalization.LocExtension.GetString("ApplicationName"),
                        ex.Message,
                        WPFMessageBox.WPFMessageBoxButtons.YesNo, 
                        WPFMessageBox.WPFMessageBoxImage.Exclamation) == WPFMessageBox.WPFMessageBoxResult.Yes)
                {
                    Process.Start(String.Format(UPGRADE_LICENSE_TEMPLATE, WPFLocalization.LocalizationManager.UICulture.TwoLetterISOLanguageName));
                }
                else
                {
                    Process.Start(String.Format(CANCEL_UPGRADE_LICENSE_TEMPLATE, WPFLocalization.LocalizationManager.UICulture.TwoLetterISOLanguageName));
                }
                this.Close();
            }
            catch (RegistrationException ex)
            {
                logger.TraceException("btnRegister_Click", ex);
                // Unlike the other two handlers, this entry stores no exception object and records
                // the localized LicenseActivationProblem text, while the user is shown ex.Details
                // instead.
                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem() { 
                    Type = VD.Core.ErrorManagement.LogItemType.Exception,
                    Description = WPFLocalization.LocExtension.GetString("LicenseActivationProblem"),
                    Occured = DateTime.Now,
                    Exception = null
                } );
                if( WPFMessageBox.MessageBox.Show(
                        WPFLocalization.LocExtension.GetString("ApplicationName"),
                        ex.Details,
                        WPFMessageBox.WPFMessageBoxButtons.YesNo,
                        WPFMessageBox.WPFMessageBoxImage.Exclamation) == WPFMessageBox.WPFMessageBoxResult.Yes){
                
                    // ShowDialog with this window as owner is modal, so the Close call below runs
                    // only after the report dialog is dismissed.
                    new ReportABug(WPFLocalization.LocExtension.GetString("LicenseActivationProblem"), ex.Details, WPFLocalization.LocExtension.GetString("LicensingProblem")){ Owner = this }.ShowDialog();
                }

                this.Close();
            }
            catch (TelmeLinException ex)
            {
                logger.TraceException("btnRegister_Click", ex);
                // Same handling as the invalid-license case, except that a Yes answer opens the
                // bug report instead of a web page.
                VD.Core.ErrorManagement.LogManager.Instance.Add(new VD.Core.ErrorManagement.LogItem() { 
                    Type = VD.Core.ErrorManagement.LogItemType.Exception,
                    Description = ex.Message,
                    Occured = DateTime.Now,
                    Exception = ex
                } );
                if( WPFMessageBox.MessageBox.Show(
                        WPFLocalization.LocExtension.GetString("ApplicationName"),
                        ex.Message,
                        WPFMessageBox.WPFMessageBoxButtons.YesNo,
                        WPFMessageBox.WPFMessageBoxImage.Exclamation) == WPFMessageBox.WPFMessageBoxResult.Yes){
                
                    new ReportABug(WPFLocalization.LocExtension.GetString("LicenseActivationProblem"), ex.Message, WPFLocalization.LocExtension.GetString("LicensingProblem")){Owner = this}.ShowDialog();
                }

                this.Close();
            }
        }
    }
}
