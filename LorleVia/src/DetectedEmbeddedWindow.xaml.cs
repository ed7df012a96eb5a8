using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LorleVia.ViewModel;
using WPFMessageBox;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for DetectedEmbeddedWindow.xaml
    /// </summary>
    public partial class DetectedEmbeddedWindow : CustomWindow
    {
        public DetectedEmbeddedWindow(IEnumerable<string> links, string domain)
        {
            this.InitializeComponent();
            // The links and domain go only to the view model; the window keeps no reference of its
            // own.
            this.DataContext = new DetectedEmbeddedWindowViewModel(this, links, domain);
        }
    }
}
