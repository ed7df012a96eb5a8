using System.Windows;
using System.Windows.Controls;

namespace LorleVia
{
    /// <summary>
    /// A message with the caller's buttons; Result is the button pressed (null when the box was
    /// closed). The buttons' own Click handlers run as well.
    /// </summary>
    public class CustomMessageBox : Window
    {
        public CustomMessageBox(string message, params Button[] buttons)
        {
            Title = WPFLocalization.LocExtension.GetString("ApplicationName");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            foreach (Button button in buttons)
            {
                button.Margin = new Thickness(4, 0, 0, 0);
                button.MinWidth = 75;
                button.Click += (s, e) =>
                {
                    Result = (Button)s;
                    Close();
                };
                row.Children.Add(button);
            }
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(0, 0, 0, 12) });
            panel.Children.Add(row);
            Content = panel;
        }

        public Button Result { get; private set; }
    }
}
