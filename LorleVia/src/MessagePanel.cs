using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using RalveVo;
using Button = System.Windows.Controls.Button;

namespace LorleVia
{
    /// <summary>
    /// Shows one broadcast message: its title, its text and its buttons. A button runs its
    /// handler, or opens its link; the link "cancel" only closes the message.
    /// </summary>
    public class BackMessageViewer : ContentControl
    {
        /// <summary>Tells the user about a message while the window is out of sight.</summary>
        public delegate void DisplayBaloonTip(string message);

        /// <summary>The user closed the message.</summary>
        public event EventHandler<MessageViewerCloseEventArgs> Close;

        public void Show(Broadcast message)
        {
            var line = new DockPanel { LastChildFill = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(buttons, Dock.Right);
            if (message.Buttons != null)
            {
                foreach (RalveVo.Button definition in message.Buttons)
                {
                    var button = new Button { Content = definition.Text, Margin = new Thickness(2, 0, 2, 0), Padding = new Thickness(6, 0, 6, 0) };
                    RalveVo.Button current = definition;
                    button.Click += (s, e) => ButtonClick(current, s, e);
                    buttons.Children.Add(button);
                }
            }
            var closeButton = new Button { Content = "x", Margin = new Thickness(2, 0, 2, 0), Padding = new Thickness(4, 0, 4, 0) };
            closeButton.Click += (s, e) => RaiseClose();
            buttons.Children.Add(closeButton);
            line.Children.Add(buttons);
            line.Children.Add(new TextBlock
            {
                Text = string.IsNullOrEmpty(message.Content) ? message.Title : message.Title + " " + message.Content,
                TextTrimming = TextTrimming.CharacterEllipsis,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 0, 4, 0),
                ToolTip = message.Content
            });
            Content = line;
        }

        private void ButtonClick(RalveVo.Button definition, object sender, RoutedEventArgs e)
        {
            if (definition.OnClickHandler != null)
            {
                definition.OnClickHandler(sender, e);
                return;
            }
            if (!string.IsNullOrEmpty(definition.Link) && definition.Link != "cancel")
                Process.Start(definition.Link);
            RaiseClose();
        }

        private void RaiseClose()
        {
            EventHandler<MessageViewerCloseEventArgs> handler = Close;
            if (handler != null)
                handler(this, new MessageViewerCloseEventArgs());
        }
    }

    /// <summary>
    /// The message strip of the main window: shows a broadcast (HasMessage) until the user closes
    /// it or the application takes it back.
    /// </summary>
    public class MessagePanel : UserControl, INotifyPropertyChanged
    {
        private readonly BackMessageViewer viewer = new BackMessageViewer();
        private bool hasMessage;

        public MessagePanel()
        {
            viewer.Close += (s, e) =>
            {
                ClosePanel();
                EventHandler<MessageViewerCloseEventArgs> handler = WindowClose;
                if (handler != null)
                    handler(this, e);
            };
            Content = viewer;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<MessageViewerCloseEventArgs> WindowClose;

        public bool HasMessage
        {
            get { return hasMessage; }
            private set
            {
                hasMessage = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs("HasMessage"));
            }
        }

        /// <summary>
        /// Shows message; while owner is minimized or hidden, displayBaloonTip tells its title too.
        /// </summary>
        public void ShowMessage(Broadcast message, BackMessageViewer.DisplayBaloonTip displayBaloonTip, Window owner)
        {
            viewer.Show(message);
            Visibility = Visibility.Visible;
            HasMessage = true;
            if (displayBaloonTip != null && owner != null && (owner.WindowState == WindowState.Minimized || !owner.IsVisible))
                displayBaloonTip(message.Title);
        }

        public void ClosePanel()
        {
            viewer.Content = null;
            Visibility = Visibility.Collapsed;
            HasMessage = false;
        }
    }
}
