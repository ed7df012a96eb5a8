/*
 * Entry point that keeps a single running copy per machine by means of a global named mutex. The
 * first copy takes the mutex and starts the WPF App, with its command line parsed into startup
 * settings. A later copy without arguments asks the user whether to kill the running copy, and
 * starts only if the user agrees. A later copy with arguments sends them as one string to the
 * running window via WM_COPYDATA and exits. The mutex stays held while the App runs, because
 * StartApplication returns only when the App ends.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Proxy;
using VD.Core;
using VD.Core.Instrumentation;
using LorleVia;
using WPFLocalization;

namespace TelmeLin
{
    public class Startup
    {
        /// <summary>
        /// Names the mutex. The Global prefix makes it visible across all sessions on the machine,
        /// not only the current one.
        /// </summary>
        static string appGuid = "e98c5bc7-4668-4ca8-b4f6-1a06861ffd42";
        private static readonly Logger logger = Logger.Instance;

        [DebuggerNonUserCode]
        [STAThread]
        public static void Main(string[] args)
        {
            HandleStartup(args);
        }

        private static void  HandleStartup(string[] args)
        {
            logger.Trace("HandleStartup");

            bool bShowConfirmationMsgBox = false;
            using (Mutex mutex = new Mutex(false, "Global\\" + appGuid))
            {
                // A zero timeout only tests the mutex: false means another copy already owns it.
                if (!mutex.WaitOne(0, false))
                {
                    if (args == null || args.Length == 0)
                    {
                        Button btnYes = new Button()
                        {
                            Content = LocExtension.GetString("KillTelmeLin")
                        };
                        btnYes.Click += btnKill_Click;

                        Button btnOk = new Button()
                        {
                            Content = LocExtension.GetString("Ok")
                        };
                        btnOk.Click += btnOk_Click;

                        Button btnCancel = new Button()
                        {
                            Content = LocExtension.GetString("Cancel")
                        };

                        CustomMessageBox customMessageBox = new CustomMessageBox(LocExtension.GetString("PremiumVersionOnly"),
                                                                                    btnYes,
                                                                                    btnOk,
                                                                                    btnCancel);
                        customMessageBox.ShowDialog();

                        // Only the kill button leads on to starting this copy. Any other result
                        // leaves the flag false, so this copy does not start from here.
                        bShowConfirmationMsgBox = customMessageBox.Result == btnYes;
                        if (bShowConfirmationMsgBox)
                        {
                            // Take over the mutex once the killed copy has let it go; a copy that
                            // could not be killed keeps it, and this copy starts all the same.
                            try { mutex.WaitOne(TimeSpan.FromSeconds(5), false); }
                            catch (AbandonedMutexException) { }
                        }
                    }
                    else if (args != null && args.Length > 0)
                    {
                        IntPtr hWnd = Win32.FindWindow(null, LocExtension.GetString("ApplicationName"));

                        StringBuilder sb = new StringBuilder();
                        foreach (string arg in args)
                        {
                            // Arguments are joined with spaces: {"a", "b"} becomes " a b", then "a
                            // b" after Trim.
                            sb.AppendFormat(" {0}", arg);
                        }
                        SendUrlToActiveApplication(hWnd, sb.ToString().Trim());
                    }
                }
                else
                {
                    bShowConfirmationMsgBox = true;
                }
                // Start new instance
                if (bShowConfirmationMsgBox)
                {
                    StartApplication(args);
                }
            }
        }

        private static void StartApplication(string[] args)
        {
            GC.Collect();

            App app = new App();
            // Startup settings are placed on the App before InitializeComponent and Run, so they
            // are in place when the application starts.
            HandleStartupArgs(app, args);
            app.InitializeComponent();
            app.Run();
        }

        private static void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // Reruns the whole startup check with the string array stored in the button's Tag.
            HandleStartup((String[])button.Tag);
        }

        private static void btnKill_Click(object sender, RoutedEventArgs e)
        {
            logger.Trace("btnKill_Click");

            try
            {
                // Find the current process.
                Process current = Process.GetCurrentProcess();

                // Find all the other TelmeLin4 processes.
                Process[] procs = Process.GetProcessesByName("TelmeLin4");

                // In all other processes, call Kill.
                foreach (Process proc in procs)
                {
                    // Kills every other process with that name and skips this one. Any failure is
                    // swallowed.
                    if (proc.Id != current.Id)
                        proc.Kill();
                }
            }
            catch
            {
            }
        }

        #region Private Members
        /// <summary>
        /// Handle arguments from Startup of application.
        /// </summary>
        /// <param name="args"></param>
        private static void HandleStartupArgs(App app, string[] args)
        {
            if (args != null && args.Length > 0)
            {
                // A first argument without a leading slash is taken as the download URL, and every
                // other argument is ignored.
                if (!args[0].StartsWith("/"))
                {
                    app.StartupDownloadUrl = args[0];
                }
                else
                {
                    // Each switch that takes a value consumes the next argument through ++i. A
                    // value switch at the end with no value, and any unknown argument, are
                    // skipped.
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i] == PARAM_CONVERTIONPROFILE)
                        {
                            if (i + 1 < args.Length)
                            {
                                string sValue = args[++i];
                                // Strips one pair of enclosing quotes, so a value written as "HD
                                // 720" with its quotes becomes HD 720.
                                if (!string.IsNullOrEmpty(sValue) && sValue.StartsWith("\"") && sValue.EndsWith("\""))
                                    sValue = sValue.Substring(1, sValue.Length - 2);
                                // The profile is looked up by name and only its Identity is
                                // stored, the same property that /profileid sets directly.
                                VideoConversionProfile cp = VD.Core.VideoConversion.ConversionProfileManager.Instance.Find(sValue);
                                app.StartupConversionProfileId = cp.Identity;
                            }
                        }
                        else if (args[i] == PARAM_CONVERTIONPROFILE_ID)
                        {
                            if (i + 1 < args.Length)
                            {
                                string sValue = args[++i];
                                if (!string.IsNullOrEmpty(sValue) && sValue.StartsWith("\"") && sValue.EndsWith("\""))
                                    sValue = sValue.Substring(1, sValue.Length - 2);
                                app.StartupConversionProfileId = sValue;
                            }
                        }

                        // handle single /file

                        else if (args[i] == PARAM_FILE)
                        {
                            if (i + 1 >= args.Length)
                                continue;

                            string sValue = args[++i];
                            if (!string.IsNullOrEmpty(sValue) && sValue.StartsWith("\"") && sValue.EndsWith("\""))
                                sValue = sValue.Substring(1, sValue.Length - 2);

                            // /file can repeat: {"/file", "a.mp4", "/file", "b.mp4"} adds both
                            // paths in order.
                            app.StartupConversionPath.Add(sValue);
                        }
                    }
                }
            }  
        }

        /// <summary>
        /// Sends the URL to active application.
        /// </summary>
        /// <param name="hWnd">The window handle.</param>
        /// <param name="url">The URL.</param>
        private static void SendUrlToActiveApplication(IntPtr hWnd, string url)
        {
            byte[] ba = System.Text.Encoding.Default.GetBytes(url);
            int stringLen = ba.Length;

            Win32.COPYDATASTRUCT_STR cds;
            cds.dwData = (IntPtr) 100;
            cds.lpData = url;
            // cbData counts the bytes in the default ANSI code page plus one for the terminating
            // null that LPStr marshaling appends, so "abc" gives 4.
            cds.cbData = stringLen + 1;

            Win32.SendMessage(hWnd, Win32.WM_COPYDATA, 0, ref cds);
        }

        /// <summary>
        /// Switches are compared with ==, so matching is exact and case-sensitive: "/File" is not
        /// recognized.
        /// </summary>
        private static string PARAM_CONVERTIONPROFILE = "/profile";
        private static string PARAM_CONVERTIONPROFILE_ID = "/profileid";
        private static string PARAM_FILE = "/file";
        #endregion
    }
}
