// Stand-in for the WPFMessageBox library (no registry serves it): the calls that 001 and 010
// make, shown with WPF's own message box.
using System.Windows;

namespace WPFMessageBox
{
    public enum WPFMessageBoxButtons
    {
        OK,
        OKCancel,
        YesNo
    }

    public enum WPFMessageBoxImage
    {
        None,
        Error,
        Exclamation,
        Information,
        Question,
        Warning,
        Update
    }

    public enum WPFMessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    public static class MessageBox
    {
        /// <summary>Owner of the boxes when a window of the application is open.</summary>
        public static Window MainWindow { get; set; }

        /// <summary>
        /// Shows message under caption; details, when given, follow the message.
        /// </summary>
        public static WPFMessageBoxResult Show(string caption, string message, WPFMessageBoxButtons buttons,
            WPFMessageBoxImage image, string details = null)
        {
            if (!string.IsNullOrEmpty(details))
                message += "\n\n" + details;
            MessageBoxButton button = buttons == WPFMessageBoxButtons.OKCancel ? MessageBoxButton.OKCancel
                : buttons == WPFMessageBoxButtons.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK;
            MessageBoxImage icon;
            switch (image)
            {
                case WPFMessageBoxImage.Error: icon = MessageBoxImage.Error; break;
                case WPFMessageBoxImage.Exclamation:
                case WPFMessageBoxImage.Warning: icon = MessageBoxImage.Warning; break;
                case WPFMessageBoxImage.Information:
                case WPFMessageBoxImage.Update: icon = MessageBoxImage.Information; break;
                case WPFMessageBoxImage.Question: icon = MessageBoxImage.Question; break;
                default: icon = MessageBoxImage.None; break;
            }
            Window owner = MainWindow != null && MainWindow.IsVisible ? MainWindow : null;
            MessageBoxResult result = owner != null
                ? System.Windows.MessageBox.Show(owner, message, caption, button, icon)
                : System.Windows.MessageBox.Show(message, caption, button, icon);
            switch (result)
            {
                case MessageBoxResult.OK: return WPFMessageBoxResult.OK;
                case MessageBoxResult.Cancel: return WPFMessageBoxResult.Cancel;
                case MessageBoxResult.Yes: return WPFMessageBoxResult.Yes;
                case MessageBoxResult.No: return WPFMessageBoxResult.No;
                default: return WPFMessageBoxResult.None;
            }
        }

        /// <summary>
        /// The form 010's events list calls: message, then its details, under caption.
        /// </summary>
        public static WPFMessageBoxResult Show(string caption, string message, string details,
            WPFMessageBoxButtons buttons, WPFMessageBoxImage image)
        {
            return Show(caption, message, buttons, image, details);
        }
    }

    /// <summary>
    /// The library's window base (DetectedEmbeddedWindow derives from it): a plain dialog window.
    /// </summary>
    public class CustomWindow : Window
    {
        public CustomWindow()
        {
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
        }
    }
}
