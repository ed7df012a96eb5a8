/*
 * Splash window whose status text can be set from any thread, because AddMessage moves the update
 * onto the window's dispatcher. LoadComplete shuts that dispatcher down, which ends the splash
 * thread's message loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LorleVia.Utils;

namespace TelmeLin
{
    public partial class CustomSpashScreen : ISplashScreen
    {
        public CustomSpashScreen()
        {
            InitializeComponent();   
        }

        #region ISplashScreen Members

        public void AddMessage(string message)
        {
            this.Dispatcher.Invoke((Action)(() => { UpdateMessageTextBox.Text = message; }), new object[] { });
        }

        public void LoadComplete()
        {
            this.Dispatcher.InvokeShutdown();
        }
        #endregion
    }
}
