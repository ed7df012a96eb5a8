using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorleVia.utils;

namespace LorleVia.ViewModel
{
    /// <summary>
    /// The videos embedded in a page of domain: each link looks up its title on its own; the
    /// user ticks those wanted and closes the window with OK.
    /// </summary>
    public class DetectedEmbeddedWindowViewModel : Notifier
    {
        private readonly Window _window;
        private bool _selectAll = true;

        public DetectedEmbeddedWindowViewModel(Window window, IEnumerable<string> links, string domain)
        {
            _window = window;
            Domain = domain;
            Items = new ObservableCollection<FoundEmbeddedVideo>(links.Select(l => new FoundEmbeddedVideo(l)));
            OkCommand = new RelayCommand(param => _window.DialogResult = true);
            CancelCommand = new RelayCommand(param => _window.DialogResult = false);
        }

        public string Domain { get; private set; }

        public ObservableCollection<FoundEmbeddedVideo> Items { get; private set; }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>Ticks or clears every video.</summary>
        public bool SelectAll
        {
            get { return _selectAll; }
            set
            {
                _selectAll = value;
                foreach (var item in Items)
                    item.Selected = value;
                NotifyPropertyChanged("SelectAll");
            }
        }

        /// <summary>The links of the ticked videos whose lookup succeeded.</summary>
        public IList<string> SelectedLinks
        {
            get { return Items.Where(i => i.Selected && i.IsValid).Select(i => i.Link).ToList(); }
        }
    }
}
