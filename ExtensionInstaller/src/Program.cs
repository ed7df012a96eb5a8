/*
 * Starts the installer's main form and subscribes a handler that turns unhandled UI-thread
 * exceptions into a message box showing the exception text. When the exact "/silent" switch is on
 * the command line, the form is given zero size, no control box, no taskbar entry and a minimized,
 * hidden state before Application.Run starts it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ExtensionInstaller
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Subscribed before Application.Run so that it covers exceptions thrown from the
            // form's event handlers, including Load.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            var mainForm = new frmMain();


            if (Environment.GetCommandLineArgs().Contains(frmMain.STARTUPKEY_SILENT))
            {
                mainForm.Width = 0;
                mainForm.Height = 0;
                mainForm.ControlBox = false;

                mainForm.ShowInTaskbar = false;
                mainForm.WindowState = FormWindowState.Minimized;
                mainForm.Visible = false;
            }

            Application.Run(mainForm);
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show("We are sorry. Operation failed." +
                            "\nPlease make sure that you have required permissions to instal browser extensions" +
                             "\n" + e.Exception.Message);
        }
    }
}
