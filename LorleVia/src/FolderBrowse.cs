using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LorleVia
{
    /// <summary>
    /// A path box with a browse button. With a Filter, or a Value that names a file, the button
    /// picks a file (one that need not exist yet); otherwise a folder.
    /// </summary>
    public class FolderBrowse : UserControl
    {
        private readonly TextBox _text = new TextBox();

        public FolderBrowse()
        {
            var browse = new Button { Content = "...", MinWidth = 24, Margin = new Thickness(4, 0, 0, 0) };
            browse.Click += Browse_Click;
            DockPanel.SetDock(browse, Dock.Right);
            _text.TextChanged += (s, e) => Value = _text.Text;
            var panel = new DockPanel();
            panel.Children.Add(browse);
            panel.Children.Add(_text);
            Content = panel;
        }

        public event EventHandler ValueChanged;

        /// <summary>The file dialog's filter, e.g. "Images | *.png".</summary>
        public string Filter { get; set; }

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string),
            typeof(FolderBrowse), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var browse = (FolderBrowse)d;
            if (browse._text.Text != (string)e.NewValue)
                browse._text.Text = (string)e.NewValue;
            EventHandler handler = browse.ValueChanged;
            if (handler != null)
                handler(browse, EventArgs.Empty);
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Filter) || Path.HasExtension(Value ?? string.Empty))
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { CheckFileExists = false, Filter = Filter ?? string.Empty };
                if (!string.IsNullOrEmpty(Value))
                {
                    dialog.FileName = Path.GetFileName(Value);
                    dialog.InitialDirectory = Path.GetDirectoryName(Value);
                }
                if (dialog.ShowDialog(Window.GetWindow(this)) == true)
                    Value = dialog.FileName;
            }
            else
            {
                string folder;
                if (new BrowseButton().GetFolder(Value, out folder) == System.Windows.Forms.DialogResult.OK)
                    Value = folder;
            }
        }
    }

    /// <summary>
    /// Asks the user for a folder (the Windows folder dialog).
    /// </summary>
    public class BrowseButton
    {
        /// <summary>OK with the chosen folder, else Cancel and folder as given.</summary>
        public System.Windows.Forms.DialogResult GetFolder(string selectedPath, out string folder)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(selectedPath))
                    dialog.SelectedPath = selectedPath;
                var result = dialog.ShowDialog();
                folder = result == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : selectedPath;
                return result;
            }
        }
    }
}
