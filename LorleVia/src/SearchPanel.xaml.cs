/*
 * Code-behind for a search panel that shows the same results in two item views, a list box
 * (boxVideoItems) and a grid (gridVideoItems), and keeps their selections matched with the view
 * model's SelectedItems. A selection change in either list updates vm.SelectedItems, refreshes the
 * feed panel state for playlist and user searches, then copies the selection into the other list
 * while inSync mutes the echoed events. The output profile is restored from ApplicationSettings at
 * construction, and a new choice is saved and forwarded through OutputProfileChanged. Most
 * handlers cast DataContext to SearchPanelViewModel, so it must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorleVia.ViewModel;
using VD.Core;
using VD.Core.Settings;
using VD.Core.Video.Search;
using VD.Core.VideoConversion;
using LorleVia.Controls;
using LorleVia.utils;
using System.Windows.Input;
using WPFLocalization;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for SearchPanel.xaml
    /// </summary> 
    public partial class SearchPanel : UserControl
    {
        /// <summary>
        /// True only while doSync edits the target list, so the SelectionChanged events that edit
        /// raises return early instead of syncing back and forth.
        /// </summary>
        private bool inSync;
        /// <summary>
        /// Records whether btnDropDown last opened the popup; the action buttons reset it to false
        /// when they close the popup.
        /// </summary>
        private bool isPopupOpen;
        /// <summary>
        /// Raised only after a non-null profile is picked and saved to settings.
        /// </summary>
        public event EventHandler OutputProfileChanged;
       
        #region Constructur
        public SearchPanel()
        {
            InitializeComponent();
            
            // Ctrl+A selects every list box item; the list box SelectionChanged handler then
            // mirrors that selection into the grid.
            boxVideoItems.InputBindings.Add(new KeyBinding(ApplicationCommands.SelectAll, new KeyGesture(Key.A, ModifierKeys.Control)));
            boxVideoItems.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (_sender, _e) => { boxVideoItems.SelectAll(); }));
            
            // Each get of these command properties builds a new RelayCommand, so each binding
            // keeps the instance it got here.
            boxVideoItems.InputBindings.Add(new KeyBinding(SelectNextCommand, new KeyGesture(Key.Down, ModifierKeys.Shift)));
            boxVideoItems.InputBindings.Add(new KeyBinding(DeselectPrevCommand, new KeyGesture(Key.Up, ModifierKeys.Shift)));

            //add the profiles to the control
            outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;

            // An empty or unknown stored id is replaced with the default id, so the Search below
            // is given a known profile id; the change is not saved here.
            if (string.IsNullOrEmpty(ApplicationSettings.Instance.ConversionProfileIdentify) 
                || ConversionProfileManager.Instance.FindById(ApplicationSettings.Instance.ConversionProfileIdentify) == null)
            {
                ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;
            }
            this.outputProfilesControl.SelectedItem = outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
            // The profile control's DataContext always follows its SelectedItem, and the
            // SelectedOutputProfile setter repeats this pairing.
            this.outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
        }
        #endregion

        /// <summary>
        /// Reading reselects the stored profile when nothing is selected; the result is null if the
        /// selected item is not a ProfileGroup.
        /// </summary>
        public ProfileGroup SelectedOutputProfile
        {
            get
            {
                //select the default
                if (outputProfilesControl.SelectedItem == null)
                {
                    outputProfilesControl.SelectedItem = outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
                    outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
                }
                
                return outputProfilesControl.SelectedItem as ProfileGroup;
            }
            set
            {
                outputProfilesControl.SelectedItem = value;
                outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
            }
        }

        #region Command Bindings
        private ICommand SelectNextCommand
        {
            get
            {
                return new RelayCommand
                    (ExecuteSelectNextCommand, (object param) => true);
            }
        }

        private ICommand DeselectPrevCommand
        {
            get
            {
                return new RelayCommand
                    (ExecuteDeselectPrevCommand, (object param) => true);
            }
        }

        /// <summary>
        /// Shift+Up handler. With fewer than two items selected it does nothing, so at least one
        /// item stays selected. The last selected item is read before the view-model command runs,
        /// so that same item can then be dropped from both visual selections.
        /// </summary>
        private void ExecuteDeselectPrevCommand(object param)
        {
            SearchPanelViewModel vm = (SearchPanelViewModel)this.DataContext;

            //this check is needed so TelmeLin doesn't deselect the only video item
            if (vm.SelectedItems.Count < 2)
            {
                return;
            }

            var itemRemoved = vm.SelectedItems[vm.SelectedItems.Count - 1];
            vm.ExecuteDeselectPreviousCommand(param);

            //visual part
            boxVideoItems.SelectedItems.Remove(itemRemoved);
            gridVideoItems.SelectedItems.Remove(itemRemoved);
        }

        /// <summary>
        /// Shift+Down handler. After the view-model command, the last item in vm.SelectedItems is
        /// added to both lists only when more than one is selected; the Contains check in
        /// SelectionChanged keeps it from being added to the view model twice.
        /// </summary>
        private void ExecuteSelectNextCommand(object param)
        {
            SearchPanelViewModel vm = (SearchPanelViewModel)this.DataContext;
            vm.ExecuteSelectNextCommand(param);

            //visual part
            if (vm.SelectedItems.Count > 1)
            {
                var newItem = vm.SelectedItems[vm.SelectedItems.Count - 1];

                //we need to update the underlying media code for the sake of the WPF commands                
                boxVideoItems.SelectedItems.Add(newItem);
                gridVideoItems.SelectedItems.Add(newItem);
            }
        }
        #endregion

        /// <summary>
        /// Runs when a list item loads: sender must be a ListBoxItem and args.Source a
        /// ListViewItem. Enter on that item runs DownloadVideoCommand with the item's data, and in
        /// explorer mode for a video search a grid holding exactly one item gets it auto-selected.
        /// </summary>
        public void OnLoaded(object sender, RoutedEventArgs args)
        {
            ListBoxItem item = (ListBoxItem)sender;
            SearchPanelViewModel vm = (SearchPanelViewModel)this.DataContext;

            var lvItem = (ListViewItem)args.Source;
                        
            var kb = new KeyBinding(vm.DownloadVideoCommand, new KeyGesture(Key.Enter));
            kb.CommandParameter = (lvItem).DataContext;

            item.InputBindings.Add(kb);

            //select the only item if it's displayed in explorer mode
            if (vm.CurrentSearchType == SearchType.VIDEO && ApplicationSettings.Instance.ViewExplorerMode 
                == ExplorerMode.EXPLORER && this.gridVideoItems.Items.Count == 1)
            {
                item.IsSelected = true;
            }
        }

        //used to keep the two lists selected indexes in sync
        private void boxVideoItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changes made by doSync land here too and are ignored.
            if (inSync)
            {
                return;
            }

            SearchPanelViewModel vm = (SearchPanelViewModel)this.DataContext;
            if (vm == null)
            {
                return;
            }

            //remove the old ones
            foreach (object removed in e.RemovedItems)
            {               
                // The as cast gives null for items that are not MovieInfo; the Contains checks
                // keep vm.SelectedItems free of duplicates when a command has already changed it.
                var item = removed as MovieInfo;
                if (vm.SelectedItems.Contains(item))
                {
                    vm.SelectedItems.Remove(item);
                }
            }

            //add the new 
            foreach (object added in e.AddedItems)
            {
                var item = added as MovieInfo;
                if (!vm.SelectedItems.Contains(item))
                {
                    vm.SelectedItems.Add(item);
                }
            }

            //check to see if the explorer panel should be enabled or disabled
            if (vm.CurrentSearchType == SearchType.PLAYLIST || vm.CurrentSearchType == SearchType.USER)
            {
                if (vm.SelectedItems.Count > 0)
                {
                    vm.FeedsAvailable = true;

                    switch (vm.CurrentSearchType)
                    {
                        case SearchType.PLAYLIST:
                            // One selection gives the singular caption; otherwise the plural text
                            // with the count, e.g. three selected playlists give the
                            // AddFeedPlaylists string followed by " (3)".
                            string caption = vm.SelectedItems.Count == 1 ? LocExtension.GetString("AddFeedPlaylist") :
                                string.Format("{0} ({1})", LocExtension.GetString("AddFeedPlaylists"),
                                vm.SelectedItems.Count);
                            vm.AddFeedPanelCaption = caption;
                            break;
                        case SearchType.USER:
                            caption = vm.SelectedItems.Count == 1 ? LocExtension.GetString("AddFeedUser") :
                                string.Format("{0} ({1})", LocExtension.GetString("AddFeedUsers"),
                                vm.SelectedItems.Count);
                            vm.AddFeedPanelCaption = caption;
                            break;
                    }
                }
                else
                {
                    vm.FeedsAvailable = false;
                }
            }

            // The sender's name sets the direction of the copy. The comparisons below test whether
            // the two collection references differ, not whether their contents differ.
            switch (((ListBox)sender).Name)
            {
                //synchronize the two lists
                case "boxVideoItems":
                    if (boxVideoItems.SelectedItems != gridVideoItems.SelectedItems)
                    {
                        doSync(boxVideoItems, gridVideoItems);                    
                    }
                    break;
                case "gridVideoItems":
                    if (gridVideoItems.SelectedItems != boxVideoItems.SelectedItems)
                    {
                        doSync(gridVideoItems, boxVideoItems);                    
                    }
                    break;
            }

            // Called only after the view model and both lists have been updated.
            vm.NotifySelectedItems();
        }

        //The synchronizer method for the two lists
        private void doSync(object selector1, object selector2)
        {

            //1) convert into the selecctors
            ListBox l1 = selector1 is ListView ? (ListView)selector1 : (ListBox)selector1;
            // ListView derives from ListBox, so both branches yield a ListBox.
            ListBox l2 = selector2 is ListView ? (ListView)selector2 : (ListBox)selector2;

            // Set before clearing so the Clear and Add calls on the target do not start a reverse
            // sync; reset once the copy is done.
            inSync = true;

            //2) Clear selection
            l2.SelectedItems.Clear();
                        
            //3) add the items
            foreach (var l1i in l1.SelectedItems)
            {
                l2.SelectedItems.Add(l1i);
            }
            inSync = false;
        }

        /// <summary>
        /// loads stored information into the box
        /// </summary>
        private void cbSearchType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new search type clears the feed flag and the current results. The search reruns
            // only when filter text is present or the type is "MyVideos"; otherwise the list is
            // left empty.
            SearchPanelViewModel model = (SearchPanelViewModel)this.DataContext;
            if (model != null)
            {
                if (model.FeedsAvailable)
                {
                    model.FeedsAvailable = false;
                }
                model.Items.Clear();
                if (!string.IsNullOrEmpty(model.FilterCriteria) || model.SearchType == "MyVideos")
                {
                    model.ExecuteSearchCommand(null);
                }
            }            
        }

        #region PublicMethods

        /// <summary>
        /// Called from the outside
        /// </summary>
        public void ResetScroll()
        {
            // Walks the templates to find each ScrollViewer: the list box via its first child
            // Border, and the grid via its first child's first child. Any failure is swallowed,
            // and a failure in the first step also skips the grid scroll.
            try {
                //list view                
                ((ScrollViewer)VisualTreeHelper.GetChild((Border)VisualTreeHelper.GetChild(boxVideoItems, 0), 0)).ScrollToTop();

                //grid view
                ((ScrollViewer)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(gridVideoItems, 0), 0)).ScrollToTop();
            }catch{}
        }
        #endregion

        #region PrivateMethods


        private void cmbSearchSites_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears the selection after each pick, so no entry stays selected.
            cmbSearchSites.SelectedItem = null;
        }
        #endregion

        #region UIcode
        private void btnDropDown_Click(object sender, RoutedEventArgs e)
        {
            // Toggles from the flag rather than from the popup's own IsOpen.
            dropDownPopup.IsOpen = !isPopupOpen;
            isPopupOpen = !isPopupOpen;
        }

        private void btnActionDownload_Click(object sender, RoutedEventArgs e)
        {
            //hide popup
            dropDownPopup.IsOpen = false;
            // Resetting the flag makes the next drop-down click open the popup again.
            isPopupOpen = false;
            ((SearchPanelViewModel) this.DataContext).ExecuteSelectMainActionCommand("download");
        }

        private void btnActionFlash_Click(object sender, RoutedEventArgs e)
        {
            //hide popup
            dropDownPopup.IsOpen = false;
            // Same as download, but passes the "flash" action to the view model.
            isPopupOpen = false;
            ((SearchPanelViewModel)this.DataContext).ExecuteSelectMainActionCommand("flash");
        }

        /// <summary>
        /// The conversion profile is passed to the view model even when the selection is null.
        /// Saving the id, writing the settings and raising the event happen only for a non-null
        /// selection.
        /// </summary>
        private void outputProfilesControl_SelectionMade(object sender, EventArgs e)
        {
            ((SearchPanelViewModel)this.DataContext).ConversionProfile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem);

            if (outputProfilesControl.SelectedItem != null)
            {
                ApplicationSettings.Instance.ConversionProfileIdentify = (outputProfilesControl.SelectedItem as ProfileGroup).Identity;
                ApplicationSettings.Instance.Save();

                if (OutputProfileChanged != null)
                {
                    //forward the event
                    OutputProfileChanged(this, new EventArgs());
                }
            }
        }

        private void cmbSearchSites_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return runs the search with a null parameter and is ignored when DataContext is
                // not the view model.
                SearchPanelViewModel vm = this.DataContext as SearchPanelViewModel;
                if (vm != null)
                {
                    vm.ExecuteSearchCommand(null);
                }
            }
        }

        private void cmbSearchSites_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click on an open drop-down passes through unchanged; a click on a closed one
            // focuses the combo and opens its list.
            if (cmbSearchSites.IsDropDownOpen)
            {
                return;
            }

            cmbSearchSites.Focus();
            cmbSearchSites.IsDropDownOpen = true;                      
        }
        #endregion
    }             
}
