/*
 * Installs or removes a browser plugin for Internet Explorer, Firefox and Chrome, driven by
 * command-line switches read in the Load handler or by the form's buttons. Three overlapping
 * panels make up the wizard, and SetFormState shows one of them at a time. InstallExtensions runs
 * the routine for each ticked browser, while UninstallExtensions runs all three removal routines.
 * Each routine resets the progress bar with InitNewProcess, advances it with ReportProgressState
 * and fills it with CompleteProcess. Any exception ends the remaining routines and is shown by
 * ReportAProblem. Registration tools run as child processes that are started but not waited for.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.EnterpriseServices.Internal;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ExtensionInstaller
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Full path to regasm under the 32-bit .NET 2.0 framework folder, used by RegisterAssembly
        /// and UnregisterAssembly.
        /// </summary>
        const string REGASM = @"C:\WINDOWS\Microsoft.NET\Framework\v2.0.50727\regasm.exe";
        /// <summary>
        /// Given without a directory, so the system search path resolves it.
        /// </summary>
        const string REGSVR32 = @"regsvr32";

        /// <summary>
        /// Used as the value name under the machine-wide Firefox Extensions key, with the plugin
        /// folder path as its data.
        /// </summary>
        const string PLUGINID_FF = @"support@telmelin.com";
        /// <summary>
        /// The {0} placeholder receives the quoted path, so C:\App\npTelmeLin.dll becomes /s
        /// "C:\App\npTelmeLin.dll"; /s suppresses regsvr32's message boxes and /u unregisters.
        /// </summary>
        const string DLL_REGISTER = "/s \"{0}\"";
        const string DLL_UNREGISTER = "/u /s \"{0}\"";
        /// <summary>
        /// /codebase makes regasm record the assembly's file location in the registry alongside the
        /// COM registration.
        /// </summary>
        const string ASSEMBLY_REGISTER = "/register /codebase \"{0}\"";
        const string ASSEMBLY_UNREGISTER = "/unregister \"{0}\"";

        /// <summary>
        /// Each switch must match a whole argument exactly, case included, because the code checks
        /// them with Contains on the argument array; Program.Main reads the silent switch too.
        /// </summary>
        public const string STARTUPKEY_SILENT = "/silent";
        public const string STARTUPKEY_INSTALL_IE = "/install_ie";
        public const string STARTUPKEY_INSTALL_FF = "/install_ff";
        public const string STARTUPKEY_INSTALL_CHROME = "/install_ch";
        public const string STARTUPKEY_UNINSTALL = "/uninstall";

        /// <summary>
        /// The same ID also appears literally in registry and folder paths below, so changing it
        /// means changing those strings as well.
        /// </summary>
        private const string CHROME_ADDON_ID = "eoccbpoodnckjdnackiffhjfkogfhnhh";
        
        /// <summary>
        /// Names the panel that SetFormState shows: Options is the install/uninstall choice, Stage1
        /// the browser checkboxes, and StageProgress the progress display.
        /// </summary>
        private enum FormState
        {
            Options,
            Stage1,
            StageProgress
        }

        public frmMain()
        {
            InitializeComponent();

            // Command-line handling runs on Load, so the controls exist by the time the checkboxes
            // are set from switches.
            this.Load += new EventHandler(frmMain_Load);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            var args = Environment.GetCommandLineArgs();

            bool silent = args.Contains(STARTUPKEY_SILENT);

            // Install switches only tick checkboxes, and InstallExtensions later reads the
            // selection from those checkboxes rather than from the arguments.
            bool weHaveNonEmptyInstallationInfo = false;
            if (args.Contains(STARTUPKEY_INSTALL_IE))
            {
                this.chkBrowserIE.Checked = true;
                weHaveNonEmptyInstallationInfo = true;
            }

            if (args.Contains(STARTUPKEY_INSTALL_FF))
            {
                this.chkBrowserFireFox.Checked = true;
                weHaveNonEmptyInstallationInfo = true;
            }

            if (args.Contains(STARTUPKEY_INSTALL_CHROME))
            {
                this.chkBrowserChrome.Checked = true;
                weHaveNonEmptyInstallationInfo = true;
            }

            var weHaveNonEmptyUninstallationInfo = args.Contains(STARTUPKEY_UNINSTALL);

            // Silent mode runs uninstall before install and then closes, so "/silent /uninstall
            // /install_ff" removes all three browsers' plugin and then installs Firefox again.
            if (silent)
            {
                //Uninstall
                if (weHaveNonEmptyUninstallationInfo)
                {
                    UninstallExtensions();
                }

                //Install 
                if (weHaveNonEmptyInstallationInfo)
                {
                    InstallExtensions();
                }

                Close();
            }
            else
            {
                // Install switches take precedence: the browser panel opens with the boxes already
                // ticked and waits for Next, while an uninstall switch alone runs straight away
                // and leaves the progress panel with its Done button.
                if (weHaveNonEmptyInstallationInfo)
                {
                    // Carry on with installation in normal mode
                    // Because all settings were specified from command line
                    SetFormState(FormState.Stage1);
                }
                else if (weHaveNonEmptyUninstallationInfo)
                {
                    // Uninstall in normal mode
                    // Because uninstallation command was specified from command line
                    UninstallExtensions();
                }
                else
                {
                    SetFormState(FormState.Options);
                }
            }
        }

        /// <summary>
        /// Runs the install for whatever boxes are ticked; with none ticked, the progress panel
        /// appears with nothing done.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            InstallExtensions();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each case enables and shows one panel and disables and hides the other two, so only the
        /// chosen stage's controls take input.
        /// </summary>
        private void SetFormState(FormState state)
        {
            switch (state)
            {
                case FormState.Stage1:
                    this.panelFirst.Enabled = true;
                    this.panelFirst.Visible = true;
                    this.panelProgress.Enabled = false;
                    this.panelProgress.Visible = false;
                    this.panelOptions.Enabled = false;
                    this.panelOptions.Visible = false;
                    break;
                case FormState.StageProgress:
                    this.panelFirst.Enabled = false;
                    this.panelFirst.Visible = false;
                    this.panelOptions.Enabled = false;
                    this.panelOptions.Visible = false;
                    this.panelProgress.Enabled = true;
                    this.panelProgress.Visible = true;
                    break;
                case FormState.Options:
                    this.panelFirst.Enabled = false;
                    this.panelFirst.Visible = false;
                    this.panelProgress.Enabled = false;
                    this.panelProgress.Visible = false;
                    this.panelOptions.Enabled = true;
                    this.panelOptions.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Browsers are handled in the order IE, Firefox, Chrome, and the first exception skips the
        /// rest.
        /// </summary>
        private void InstallExtensions()
        {
            SetFormState(FormState.StageProgress);

            this.btnFinish.Enabled = false;
            this.ControlBox = false;

            try
            {
                if (this.chkBrowserIE.Checked)
                {
                    InstallIE();
                }

                if (this.chkBrowserFireFox.Checked)
                {
                    InstallFF();
                }

                if (this.chkBrowserChrome.Checked)
                {
                    InstallChrome();
                }
            }
            catch (Exception ex)
            {
                this.ReportAProblem(ex);
            }
            // Done and the control box are restored after the catch as well, so the user can close
            // the form after a failure.
            this.btnFinish.Enabled = true;
            this.ControlBox = true;
        }

        /// <summary>
        /// Ignores the checkboxes and removes all three; a missing file in the IE step, for
        /// example, stops Firefox and Chrome from being processed.
        /// </summary>
        private void UninstallExtensions()
        {
            SetFormState(FormState.StageProgress);

            this.btnFinish.Enabled = false;
            this.ControlBox = false;

            try
            {
                UninstallIE();

                UninstallFF();
                UninstallChrome();
            }
            catch (Exception ex)
            {
                this.ReportAProblem(ex);
            }
            this.btnFinish.Enabled = true;
            this.ControlBox = true;
        }

        private void InstallChrome()
        {
            // Five steps match the five ReportProgressState calls below.
            InitNewProcess(5);

            ReportProgressState(@"Finding npTelmeLin.dll");
            const string dllName = @"npTelmeLin.dll";
            var dllPath = FindFile(dllName);

            ReportProgressState(@"Finding Chrome.crx");
            const string crxName = @"Chrome.crx";
            var crxPath = FindFile(crxName);

            ReportProgressState("Registering npTelmeLin.dll");
            // regsvr32 is only started; its exit code is never read, so a failed registration
            // raises no exception here.
            RegisterDLL(dllPath);

            ReportProgressState("Installing Chrome.crx");
            // Writes under HKEY_LOCAL_MACHINE, opening the key writable and creating it when it is
            // absent.
            var registry = Registry.LocalMachine;
            var extensionsKey = registry.OpenSubKey(@"Software\Google\Chrome\Extensions", true);
            if(extensionsKey == null)
            {
                extensionsKey=registry.CreateSubKey(@"Software\Google\Chrome\Extensions");
            }
            var extensionKey = extensionsKey.OpenSubKey(CHROME_ADDON_ID, true);  
            if(extensionKey == null)
            {
                // Created from the hive root with the full literal path, which names the same
                // subkey as CHROME_ADDON_ID.
                extensionKey=registry.CreateSubKey(@"Software\Google\Chrome\Extensions\eoccbpoodnckjdnackiffhjfkogfhnhh");
            }
            
            extensionKey.SetValue("path",crxPath);
            // The version string matches the version folder name used below for the unpacked
            // files.
            extensionKey.SetValue("version","3.2.800");

            var exSrc = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) ,@"Google\Chrome\User Data\Default\Extensions"); 
            // Files are copied only when the Default profile's Extensions folder already exists;
            // existing copies are overwritten.
            if (Directory.Exists(exSrc))
            {
                var dirExtPath = Path.Combine(Path.Combine(exSrc, CHROME_ADDON_ID), "3.2.800");
                Directory.CreateDirectory(dirExtPath);

                const string sourceFolder = @"Chrome";

                var fullSourcePath = Path.Combine(Application.StartupPath, sourceFolder);

                // By the time this check fails, the version folder has already been created, and
                // it is left in place.
                if(!Directory.Exists(fullSourcePath))
                    throw new FileNotFoundException("Required folder missed", fullSourcePath);


                File.Copy(Path.Combine(fullSourcePath, "application.png"), Path.Combine(dirExtPath, "application.png"), true);
                File.Copy(Path.Combine(fullSourcePath, "manifest.json"), Path.Combine(dirExtPath, "manifest.json"), true);
                File.Copy(Path.Combine(fullSourcePath, "vdbutton.js"), Path.Combine(dirExtPath, "vdbutton.js"), true);
            }

            // Starts "chrome" through the shell with the crx path quoted; if the shell cannot
            // resolve it, the exception ends the install and is reported.
            Process.Start("chrome", "\"" + crxPath + "\"");

            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }


        private void UninstallChrome()
        {
            InitNewProcess(5);

            ReportProgressState(@"Finding npTelmeLin.dll");
            const string dllName = @"npTelmeLin.dll";
            // The plugin DLL must still sit beside the executable, otherwise FindFile throws and
            // nothing is removed.
            var dllPath = FindFile(dllName);

            ReportProgressState("Unregistering npTelmeLin.dll");
            UnregisterDLL(dllPath);

            ReportProgressState("Installing Chrome.crx");
            var registry = Registry.LocalMachine;
            if (registry != null)
            {
                // Passing false means a missing key is not an error.
                registry.DeleteSubKey(@"Software\Google\Chrome\Extensions\eoccbpoodnckjdnackiffhjfkogfhnhh", false);
            }

            var dirExtPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Google\Chrome\User Data\Default\Extensions\eoccbpoodnckjdnackiffhjfkogfhnhh");

            if(Directory.Exists(dirExtPath))
            {
                try
                {
                    // Deletion errors are swallowed so that locked files don't fail the uninstall.
                    Directory.Delete(dirExtPath, true);
                }
                catch { }
            }
            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }


        private void InstallFF()
        {
            InitNewProcess(5);

            ReportProgressState(@"Finding npTelmeLin.dll");
            const string dllName = @"npTelmeLin.dll";
            var dllPath = FindFile(dllName);

            ReportProgressState(@"Finding FireFox plugin folder");
            const string pluginFolderName = @"FireFox";

            var pluginFolderPath = Path.Combine(Application.StartupPath, pluginFolderName);

            // The folder is checked before anything is registered, so its absence aborts the
            // routine before any change is made.
            if(!Directory.Exists(pluginFolderPath))
                throw new FileNotFoundException("Required folder missed", pluginFolderPath);

            ReportProgressState("Registering npTelmeLin.dll");
            RegisterDLL(dllPath);

            ReportProgressState("Installing FireFox plugin");
            var registry = Registry.LocalMachine;
            var softwareKey = registry.OpenSubKey(@"Software\Mozilla\Firefox\Extensions", true);
            if (softwareKey == null)
            {
                softwareKey = registry.CreateSubKey(@"Software\Mozilla\Firefox\Extensions");
            }
            // Stores the plugin folder beside the executable as the location under the plugin's
            // ID.
            softwareKey.SetValue(PLUGINID_FF, pluginFolderPath);

            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }

        /// <summary>
        /// npTelmeLin.dll must still be beside the executable. Otherwise FindFile throws and the
        /// registry value is not removed.
        /// </summary>
        private void UninstallFF()
        {
            InitNewProcess(4);

            ReportProgressState(@"Finding npTelmeLin.dll");
            const string dllName = @"npTelmeLin.dll";
            var dllPath = FindFile(dllName);

            ReportProgressState("Unregistering npTelmeLin.dll");
            UnregisterDLL(dllPath);

            ReportProgressState("Uninstalling FireFox plugin");
            var registry = Registry.LocalMachine;
            var softwareKey = registry.OpenSubKey(@"Software\Mozilla\Firefox\Extensions", true);
            if (softwareKey != null)
            {
                // Passing false ignores a missing value, and when the key itself is absent nothing
                // is done.
                softwareKey.DeleteValue(PLUGINID_FF, false);
            }

            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }


        private void InstallIE()
        {
            // Ten steps match the ten progress reports; all three files are located before the GAC
            // is touched, so a missing file aborts before any change.
            InitNewProcess(10);

            ReportProgressState("Finding Microsoft.mshtml.dll");
            const string microsoftMshtml = @"Microsoft.mshtml.dll";
            var microsoftMshtmlPath = FindFile(microsoftMshtml);

            ReportProgressState("Finding Interop.SHDocVw.dll");
            const string interopShDocVwDll = @"Interop.SHDocVw.dll";
            var interopShDocVwDllPath = FindFile(interopShDocVwDll);
            
            ReportProgressState("Finding IEExtension.dll");
            const string ieExtensionDll = @"IEExtension.dll";
            var ieExtensionDllPath = FindFile(ieExtensionDll);

            ReportProgressState("Adding Microsoft.mshtml.dll to GAC");
            var publish = new Publish();
            // Publish.GacInstall runs in-process, unlike the regasm calls below, which are started
            // and not awaited.
            publish.GacInstall(microsoftMshtmlPath);
            
            ReportProgressState("Adding Interop.SHDocVw.dll to GAC");
            publish.GacInstall(interopShDocVwDllPath);
            
            ReportProgressState("Adding IEExtension.dll to GAC");
            publish.GacInstall(ieExtensionDllPath);

            ReportProgressState("Registering Microsoft.mshtml.dll");
            RegisterAssembly(microsoftMshtmlPath);

            ReportProgressState("Registering Interop.SHDocVw.dll");
            RegisterAssembly(interopShDocVwDllPath);
            
            ReportProgressState("Registering Interop.SHDocVw.dll");
            RegisterAssembly(ieExtensionDllPath);

            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }

        /// <summary>
        /// Mirrors InstallIE in reverse: the files must still exist beside the executable so that
        /// their paths can be passed to GacRemove and regasm /unregister.
        /// </summary>
        private void UninstallIE()
        {
            InitNewProcess(10);

            ReportProgressState("Finding Microsoft.mshtml.dll");
            const string microsoftMshtml = @"Microsoft.mshtml.dll";
            var microsoftMshtmlPath = FindFile(microsoftMshtml);

            ReportProgressState("Finding Interop.SHDocVw.dll");
            const string interopShDocVwDll = @"Interop.SHDocVw.dll";
            var interopShDocVwDllPath = FindFile(interopShDocVwDll);

            ReportProgressState("Finding IEExtension.dll");
            const string ieExtensionDll = @"IEExtension.dll";
            var ieExtensionDllPath = FindFile(ieExtensionDll);

            ReportProgressState("Adding Microsoft.mshtml.dll to GAC");
            var publish = new Publish();
            publish.GacRemove(microsoftMshtmlPath);

            ReportProgressState("Adding Interop.SHDocVw.dll to GAC");
            publish.GacRemove(interopShDocVwDllPath);

            ReportProgressState("Adding IEExtension.dll to GAC");
            publish.GacRemove(ieExtensionDllPath);

            ReportProgressState("Registering Microsoft.mshtml.dll");
            UnregisterAssembly(microsoftMshtmlPath);

            ReportProgressState("Registering Interop.SHDocVw.dll");
            UnregisterAssembly(interopShDocVwDllPath);

            ReportProgressState("Registering Interop.SHDocVw.dll");
            UnregisterAssembly(ieExtensionDllPath);

            ReportProgressState("Operation completed successfully");

            CompleteProcess();
        }


        /// <summary>
        /// Looks only in the executable's folder; the exception carries the bare name, such as
        /// "IEExtension.dll", which ReportAProblem then shows.
        /// </summary>
        private string FindFile(string fileName)
        {
            var fullPath = Path.Combine(Application.StartupPath, fileName);

            if(!File.Exists(fullPath))
                throw new FileNotFoundException("Required file missed", fileName);

            return fullPath;
        }

        private void RegisterDLL(string dllPath)
        {
            // With UseShellExecute off and CreateNoWindow on, no console window appears; the
            // process is neither waited for nor checked.
            ProcessStartInfo pInfo = new ProcessStartInfo(REGSVR32, String.Format(DLL_REGISTER, dllPath));
            pInfo.CreateNoWindow = true;
            pInfo.UseShellExecute = false;
            Process.Start(pInfo);
        }

        private void UnregisterDLL(string dllPath)
        {
            ProcessStartInfo pInfo = new ProcessStartInfo(REGSVR32, String.Format(DLL_UNREGISTER, dllPath));
            pInfo.CreateNoWindow = true;
            pInfo.UseShellExecute = false;
            Process.Start(pInfo);
        }

        private void RegisterAssembly(string assemblyPath)
        {
            // The same pattern as RegisterDLL, but through regasm with /codebase.
            ProcessStartInfo pInfo = new ProcessStartInfo(REGASM, string.Format(ASSEMBLY_REGISTER, assemblyPath));
            pInfo.CreateNoWindow = true;
            pInfo.UseShellExecute = false;
            Process.Start(pInfo);
        }

        private void UnregisterAssembly(string assemblyPath)
        {
            ProcessStartInfo pInfo = new ProcessStartInfo(REGASM, string.Format(ASSEMBLY_UNREGISTER, assemblyPath));
            pInfo.CreateNoWindow = true;
            pInfo.UseShellExecute = false;
            Process.Start(pInfo);
        }


        private void ReportProgressState(string progressDescription)
        {
            // Restores the normal colour in case an earlier ReportAProblem turned the label red.
            if(this.lblProgressDetails.ForeColor != SystemColors.ControlText)
            {
                this.lblProgressDetails.ForeColor = SystemColors.ControlText;
            }

            this.lblProgressDetails.Text = progressDescription;
            // The increment is capped at Maximum, so with a maximum of 4 a fifth call leaves the
            // value at 4.
            if (this.pbProgress.Value < this.pbProgress.Maximum)
                this.pbProgress.Value += 1;
        }

        /// <summary>
        /// A null exception is ignored. The bar's value is not changed, so it keeps showing how far
        /// the failing routine had got.
        /// </summary>
        private void ReportAProblem(Exception ex)
        {
            if (ex != null)
            {
                this.lblProgressDetails.ForeColor = Color.Red;

                this.lblProgressDetails.Text = ex.Message;

                this.pbProgress.ForeColor = Color.Red;
                this.pbProgress.MarqueeAnimationSpeed = 0;

           }

            
        }

        /// <summary>
        /// Each browser routine starts from an empty bar, and stepsAmount should equal that
        /// routine's number of ReportProgressState calls for the bar to fill one step at a time.
        /// </summary>
        private void InitNewProcess(int stepsAmount)
        {
            this.pbProgress.Minimum = 0;
            this.pbProgress.Value = 0;
            this.pbProgress.Maximum = stepsAmount;
        }

        private void CompleteProcess()
        {
            // Fills the bar even when a routine reported fewer steps than it declared.
            this.pbProgress.Value = this.pbProgress.Maximum;
        }


        private void btnInstallOption_Click(object sender, EventArgs e)
        {
            SetFormState(FormState.Stage1);
        }

        private void btnUninstallOption_Click(object sender, EventArgs e)
        {
            // Goes straight to uninstalling every browser, with no selection step.
            UninstallExtensions();
        }
    }
}
