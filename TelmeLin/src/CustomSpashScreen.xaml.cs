/*
 * Shows startup progress messages in a WPF window and closes it, marshaling both calls to the
 * window's UI thread so other threads can use them.
 */
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace TelmeLin
{
    /// <summary>
    /// Interaction logic for CustomSpashScreen.xaml
    /// </summary>
    public partial class CustomSpashScreen : Window, ISplashScreen
    {
        public CustomSpashScreen()
        {
            InitializeComponent();
        }

        public void AddMessage(string message)
        {
            // Blocks the caller until the UI thread has replaced the previous message.
            this.Dispatcher.Invoke(() =>
                {
                    UpdateMessageTextBox.Text = message;
                });
        }

        public void LoadComplete()
        {
            // Closes directly when already on the UI thread.
            if (this.Dispatcher.CheckAccess())
            {
                this.Close();
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)this.Close);
            }
        }
    }
}
