/*
 * Code-behind for a feed panel that shows the same items in two views, boxVideoItems and
 * gridVideoItems, backed by an RssPanelViewModel taken from DataContext. A selection change in
 * either view is copied into the view model's SelectedItems and then mirrored into the other view,
 * with inSync blocking re-entry while the mirror is written. Once SetEndScrollAction has hooked
 * both scroll viewers, reaching the bottom asks the view model for more results. Two picker
 * controls set the conversion profile, which is saved to ApplicationSettings and announced through
 * OutputProfileChanged, and the feed refresh mode, which is handed to the view model and saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using VD.Core;
using VD.Core.VideoConversion;
using VD.Core.Settings;

using LorleVia.utils;
using WPFLocalization;
using LorleVia.Controls;
using LorleVia.ViewModel;

namespace LorleVia
{
    /// <summary>
    /// Interaction logic for RssPanel.xaml
    /// </summary>
    public partial class RssPanel : UserControl
    {

        /// <summary>
        /// Raised only after a non-null profile has been picked and saved; a null selection never
        /// raises it.
        /// </summary>
        public event EventHandler OutputProfileChanged;

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer aux = (ScrollViewer)sender;
            // When the content fits, both values are zero and the equality test below would hold,
            // so this guard stops a short list from requesting more items.
            if ((int)aux.ScrollableHeight == 0)
                return;

            // Exact match on the bottom edge; for example, with a ScrollableHeight of 300, only an
            // offset of 300 triggers loading.
            if (aux.VerticalOffset == aux.ScrollableHeight)
            {
                RssPanelViewModel panel = (RssPanelViewModel)DataContext;
                // While the view model reports IsActive, no further request is made.
                if (panel.IsActive)
                    return;

                panel.GetMoreResults();
            }
        }

        public RssPanel()
        {
            InitializeComponent();

            // Must run after InitializeComponent because it fills cmbRefresh.
            InitRefreshOptions();

            // Ctrl+A selects everything, and Shift+Down or Shift+Up grows or shrinks the selection
            // through the commands defined below.
            boxVideoItems.InputBindings.Add(new KeyBinding(ApplicationCommands.SelectAll, new KeyGesture(Key.A, ModifierKeys.Control)));
            boxVideoItems.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll,  (_sender,_e)=> { boxVideoItems.SelectAll(); }));
            boxVideoItems.InputBindings.Add(new KeyBinding(SelectNextCommand, new KeyGesture(Key.Down, ModifierKeys.Shift)));
            boxVideoItems.InputBindings.Add(new KeyBinding(DeselectPrevCommand, new KeyGesture(Key.Up, ModifierKeys.Shift)));

            outputProfilesControl.ItemsSource = ConversionProfileManager.Instance.Groups;
			// An empty or no longer known stored id is replaced by the default before the lookup,
			// so Search is given an id the manager knows.
			if (String.IsNullOrEmpty(ApplicationSettings.Instance.ConversionProfileIdentify) || ConversionProfileManager.Instance.FindById(ApplicationSettings.Instance.ConversionProfileIdentify) == null)
				ApplicationSettings.Instance.ConversionProfileIdentify = ConversionProfileManager.DEFAULT_PROFILE_ID;

            outputProfilesControl.SelectedItem = outputProfilesControl.Search(ApplicationSettings.Instance.ConversionProfileIdentify);
            outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
        }

        /// <summary>
        /// Walks fixed template positions: the list box's first child must be a Border whose first
        /// child is the ScrollViewer. This throws if the templates are not built yet, and each call
        /// adds one more subscription.
        /// </summary>
        public void SetEndScrollAction()
        {
            ((ScrollViewer)VisualTreeHelper.GetChild(
                (Border)VisualTreeHelper.GetChild(boxVideoItems, 0), 0))
                .ScrollChanged += new ScrollChangedEventHandler(OnScrollChanged);

            ((ScrollViewer)VisualTreeHelper.GetChild(
                VisualTreeHelper.GetChild(gridVideoItems, 0), 0))
                .ScrollChanged += new ScrollChangedEventHandler(OnScrollChanged);
        }

        /// <summary>
        /// A null or unknown value falls to the default branch; the indexes match the order in
        /// which InitRefreshOptions adds the options.
        /// </summary>
        public void SetSelectedFeedMode(string refreshOption)
        {
            switch (refreshOption)
            {
                case "AutoRefresh":
                    cmbRefresh.SelectedItem = refreshOptions[0];
                    break;
                case "AutoDownload":
                    cmbRefresh.SelectedItem = refreshOptions[1];
                    break;
                case "Disabled":
                    cmbRefresh.SelectedItem = refreshOptions[2];
                    break;
                default:
                    cmbRefresh.SelectedItem = refreshOptions[0];
                    break;
            }
        }

        private void InitRefreshOptions()
        {
            // The three options are added in the order AutoRefresh, AutoDownload, Disabled. Their
            // Tag strings are what cmbRefresh_SelectionMade passes to the view model.
            refreshOptions = new List<ProfileGroup>();

           
            ProfileGroup aux = new ProfileGroup()
            {
                Tag = "AutoRefresh",
                Icon = ProfileGroupIcons.FeedAutoRefresh,
                Caption = "FeedAutoRefresh".GetString(),
                CaptionId = "AutoRefresh",
                IsSelectable = true
            };

            refreshOptions.Add(aux);

            aux = new ProfileGroup()
            {
                Tag = "AutoDownload",
                Icon = ProfileGroupIcons.FeedAutoDownload,
                Caption = "FeedAutoDownload".GetString(),
                CaptionId = "AutoDownload",
                IsSelectable = true
            };
            refreshOptions.Add(aux);

            aux = new ProfileGroup()
            {
                Tag = "Disabled",
                Icon = ProfileGroupIcons.FeedDisabled,
                Caption = "FeedDisabled".GetString(),
                CaptionId = "Disabled",
                IsSelectable = true
            };
            refreshOptions.Add(aux);

            cmbRefresh.ItemsSource = refreshOptions;
            cmbRefresh.SelectedItem = refreshOptions[0];
            // The combo's DataContext follows its selected item, the same pattern used for the
            // output profile control.
            cmbRefresh.DataContext = cmbRefresh.SelectedItem;

        }

        public ProfileGroup SelectedOutputProfile
        {
            get
            {
                // Returns null when nothing is selected or the selection is not a ProfileGroup.
                return outputProfilesControl.SelectedItem as ProfileGroup;
            }

            set
            {
                outputProfilesControl.SelectedItem = value;
                outputProfilesControl.DataContext = outputProfilesControl.SelectedItem;
            }
        }
		
        private ICommand SelectNextCommand
        {
            // Each read creates a new, always-executable RelayCommand; the key bindings keep the
            // instance they got in the constructor.
            get { return new RelayCommand(ExecuteSelectNextCommand, param => true); }
        }

        public ICommand DeselectPrevCommand
        {
            get { return new RelayCommand(ExecuteDeselectPrevCommand, param => true); }
        }

        private void ExecuteDeselectPrevCommand(object param)
        {
            RssPanelViewModel vm = (RssPanelViewModel)DataContext;

            // A single remaining selection is never shrunk.
            if (vm.SelectedItems.Count < 2)
                return;

            // The last item is captured before the view model call so it can be removed from both
            // views afterwards.
            FeedItemInfo item = vm.SelectedItems[vm.SelectedItems.Count - 1];
            vm.ExecuteDeselectPreviousCommand(param);
            boxVideoItems.SelectedItems.Remove(item);
            gridVideoItems.SelectedItems.Remove(item);
        }

        private void ExecuteSelectNextCommand(object param)
        {
            RssPanelViewModel vm = (RssPanelViewModel)DataContext;
            vm.ExecuteSelectNextCommand(param);

            // Only the newest entry, the last one, is added to the views, and only when the
            // selection holds more than one item.
            if (vm.SelectedItems.Count > 1)
            {
                FeedItemInfo item = vm.SelectedItems[vm.SelectedItems.Count - 1]; // Get new selected item (last one)
                boxVideoItems.SelectedItems.Add(item);
                gridVideoItems.SelectedItems.Add(item);
            }
        }

        public void ControlScroll()
        {
            // Unlike ResetScroll, this searches the tree for the ScrollViewer, so an unexpected
            // template yields null and is skipped rather than throwing.
            var scroll = GetDescendantByType(gridVideoItems, typeof(ScrollViewer)) as ScrollViewer;
            if (scroll != null)
            {
                scroll.ScrollToTop();
            }

            scroll = GetDescendantByType(boxVideoItems, typeof(ScrollViewer)) as ScrollViewer;
            if (scroll != null)
            {
                scroll.ScrollToTop();
            }
        }

        /// <summary>
        /// Depth-first search that returns the first element whose runtime type equals the given
        /// type exactly; subclasses do not match.
        /// </summary>
        private Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
                return null;
            if (element.GetType() == type)
                return element;
            Visual foundElement = null;
            // Applying the template first makes its visual children exist, so they can be counted
            // and searched.
            if (element is FrameworkElement)
                (element as FrameworkElement).ApplyTemplate();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                    break;
            }
            return foundElement;
        }

        private void boxVideoItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set by doSync, so the selection changes it writes into the other view are not
            // handled a second time.
            if (inSync)
                return;

            RssPanelViewModel vm = (RssPanelViewModel)this.DataContext;
            if (vm == null)
                return;

            // Removals are processed before additions, and the Contains checks keep duplicates out
            // of the view model's list.
            foreach (object item in e.RemovedItems)
            {
                FeedItemInfo fi = item as FeedItemInfo;
                if (vm.SelectedItems.Contains(fi))
                    vm.SelectedItems.Remove(fi);
            }

            foreach (object item in e.AddedItems)
            {
                FeedItemInfo fi = item as FeedItemInfo;
                if (!vm.SelectedItems.Contains(fi))
                    vm.SelectedItems.Add(fi);
            }

            // ListView derives from ListBox, so both branches yield a ListBox; the control's Name
            // decides which view is copied into the other.
            switch ((sender is ListView ? (ListView)sender : (ListBox)sender).Name)
            {
                case "boxVideoItems":
                    if (boxVideoItems.SelectedItems != gridVideoItems.SelectedItems)
                        doSync(boxVideoItems, gridVideoItems);
                    break;
                case "gridVideoItems":
                    if (gridVideoItems.SelectedItems != boxVideoItems.SelectedItems)
                        doSync(gridVideoItems, boxVideoItems);
                    break;
            }
            // The view model is notified once, after both views and its own list agree.
            vm.NotifySelectedItems();
            
        }

        private void doSync(object selector1, object selector2)
        {
            // Copies the whole selection of the first list into the second by clearing the target
            // and adding each source item.
            ListBox l1 = selector1 is ListView ? (ListView)selector1 : (ListBox)selector1;
            ListBox l2 = selector2 is ListView ? (ListView)selector2 : (ListBox)selector2;

            this.inSync = true; // block further SelectionChanged handling
            l2.SelectedItems.Clear(); // synchronize selected items
            foreach (var item in l1.SelectedItems)
                l2.SelectedItems.Add(item);
            this.inSync = false; // re-activate SelectionChanged handling
        }

        private void outputProfilesControl_SelectionMade(object sender, EventArgs e)
        {
            (this.DataContext as RssPanelViewModel).ConversionProfile = ConversionProfileManager.Instance.FromProfileGroup((ProfileGroup)outputProfilesControl.SelectedItem); 

            if (outputProfilesControl.SelectedItem != null)
            {
                ApplicationSettings.Instance.ConversionProfileIdentify = (outputProfilesControl.SelectedItem as ProfileGroup).Identity;
                ApplicationSettings.Instance.Save();
				                
                if ( OutputProfileChanged != null )
                    OutputProfileChanged(this, new EventArgs());
						
            }

        }


        /// <summary>
        /// Uses the same fixed template paths as SetEndScrollAction, so the same precondition on
        /// built templates applies.
        /// </summary>
        public void ResetScroll()
        {
            ((ScrollViewer)VisualTreeHelper.GetChild(
                (Border)VisualTreeHelper.GetChild(boxVideoItems, 0), 0)).ScrollToTop();

            ((ScrollViewer)VisualTreeHelper.GetChild(
                VisualTreeHelper.GetChild(gridVideoItems, 0), 0)).ScrollToTop();
        }

        private void btnDropDown_Click(object sender, RoutedEventArgs e)
        {
            // The popup state is tracked in isPopupOpen instead of being read back from the popup.
            dropDownPopup.IsOpen = !isPopupOpen;
            isPopupOpen = !isPopupOpen;
        }

        private void btnActionDownload_Click(object sender, RoutedEventArgs e)
        {
            // Both action buttons close the popup and clear the flag before passing their action
            // name to the view model.
            dropDownPopup.IsOpen = false;
            isPopupOpen = false;

            RssPanelViewModel vm = (RssPanelViewModel)DataContext;
            vm.ExecuteSelectMainActionCommand("download");
        }

        private void btnActionFlash_Click(object sender, RoutedEventArgs e)
        {
            dropDownPopup.IsOpen = false;
            isPopupOpen = false;

            RssPanelViewModel vm = (RssPanelViewModel)DataContext;
            vm.ExecuteSelectMainActionCommand("flash");
        }


        private List<ProfileGroup> refreshOptions;
        /// <summary>
        /// True only while doSync rewrites a selection.
        /// </summary>
        private bool inSync;
        private bool isPopupOpen;

        private void cmbRefresh_SelectionMade(object sender, EventArgs e)
        {
            RssPanelViewModel vm = this.DataContext as RssPanelViewModel;
            // The combo stays disabled while the option is applied and the feeds are saved; any
            // exception is swallowed and finally re-enables it.
            cmbRefresh.IsEnabled = false;

            try
            {
                // Passes the Tag string of the chosen option, such as "AutoDownload", to the view
                // model.
                vm.SetSelectedFeedRefreshOption((string)((ProfileGroup)cmbRefresh.SelectedItem).Tag);

                vm.ExecuteSaveFeedsCommand(null);
            } catch {}
            finally
            {
                cmbRefresh.IsEnabled = true;
            }
        }

        private void txtFilter_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Gives the filter box keyboard focus when the left mouse button is released over it,
            // in the preview stage.
            txtFilter.Focus();
        }

    }

}
