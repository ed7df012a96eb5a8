/*
 * Chooses a grid item's template by resource key: feed items get feed templates and anything else
 * gets video templates, each in large or regular form following the enclosing explorer's display
 * mode.
 */
using System.Windows;
using System.Windows.Controls;
using VD.Core;

namespace LorleVia
{
    public class GridViewTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            var explorer = UIHelper.TryFindParent<VideoItemsExplorer>(container);
            string key;
            // A null item, or any item that is not a FeedItemInfo, takes the video branch.
            if (element != null && item != null && item is FeedItemInfo)
            {
                key =
                    explorer.DisplayMode == ExplorerMode.Large
                        ? "FeedItemLargeTemplate"
                        : "FeedItemTemplate";
            }
            else
            {
                key = explorer.DisplayMode == ExplorerMode.Large
                    ? "VideoItemLargeTemplate"
                    : "VideoItemTemplate";
            }
            // Lookup starts at the container and walks up through its enclosing resource scopes.
            var template = element.FindResource(key) as DataTemplate;
            return template;
        }
    }
}
