using System.Windows;
using VD.Core;

namespace LorleVia
{
    /// <summary>
    /// A list of videos and feeds, each shown by the template that its kind and DisplayMode ask.
    /// </summary>
    public partial class VideoItemsExplorer
    {
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
            typeof(ExplorerMode), typeof(VideoItemsExplorer), new PropertyMetadata(ExplorerMode.Details, OnDisplayModeChanged));

        public VideoItemsExplorer()
        {
            InitializeComponent();
        }

        public ExplorerMode DisplayMode
        {
            get { return (ExplorerMode)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        private static void OnDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The selector is asked again for every item.
            var explorer = (VideoItemsExplorer)d;
            var selector = explorer.ItemTemplateSelector;
            explorer.ItemTemplateSelector = null;
            explorer.ItemTemplateSelector = selector;
        }
    }
}
