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

        /// <summary>
        /// Downloads add their files from their own threads, under a lock on the collection.
        /// </summary>
        public void SetItems(ObservableCollection<string> completedOperations)
        {
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(completedOperations, completedOperations);
            list.ItemsSource = completedOperations;
        }
    }
}
