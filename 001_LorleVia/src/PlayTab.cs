using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using VD.Core;

namespace LorleVia
{
    /// <summary>
    /// The Play tab: the files of the completed downloads and conversions; a double click plays
    /// one with the system's player.
    /// </summary>
    public class PlayTab : UserControl
    {
        private readonly ListBox list = new ListBox();

        public PlayTab()
        {
            list.MouseDoubleClick += (s, e) =>
            {
                var file = list.SelectedItem as string;
                if (file != null && File.Exists(file))
                    Utils.OpenByShell(file);
            };
            Content = list;
        }

        public void SetItems(ObservableCollection<string> completedOperations)
        {
            list.ItemsSource = completedOperations;
        }
    }
}
