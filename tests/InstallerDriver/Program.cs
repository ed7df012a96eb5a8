// Test driver of ExtensionInstaller that plays its user: it opens the installer's window in this
// process (the window reads this process's switches, e.g. /install_ff /install_ch), presses Next
// and prints the progress text. The installer looks for its files beside this exe.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        var installer = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExtensionInstaller.exe"));
        using (var form = (Form)Activator.CreateInstance(installer.GetType("ExtensionInstaller.frmMain")))
        {
            form.Show();
            ((Button)form.Controls.Find("btnInstall", true)[0]).PerformClick();
            Console.WriteLine(form.Controls.Find("lblProgressDetails", true)[0].Text);
        }
    }
}
