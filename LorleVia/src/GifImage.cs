using System.Windows;
using System.Windows.Controls;

namespace LorleVia
{
    /// <summary>
    /// The activity sign of a panel or the main window: seen only while work is going on.
    /// </summary>
    public class GifImage : Image
    {
        public GifImage()
        {
            Visibility = Visibility.Hidden;
        }

        public void Show()
        {
            Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            Visibility = Visibility.Hidden;
        }
    }
}
