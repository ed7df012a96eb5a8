/*
 * Provides a combo box whose drop-down items can open nested submenus, with a separate two-way
 * SelectedItem that follows mouse clicks rather than the base selection. Each item container is
 * built with the placement settings read at creation time. Items report mouse entry through
 * NotifyMouseEnter, and two fields remember which item is highlighted and which has its submenu
 * open, so that moving to a new item clears the previous one. A left-button release on a
 * selectable item stores the item's DataContext in SelectedItem and closes the drop-down. The
 * property callback then hands that value to the template's editable text box as its DataContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using LorleVia.Misc;

namespace LorleVia.Controls
{
    public class HierarchicalComboBox : ComboBox, IHierarchical
    {
        #region DependencyProperty

        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register(
             "PlacementTarget",
             typeof(PlacementTargetOption),
             typeof(HierarchicalComboBox),
             new PropertyMetadata(
                    PlacementTargetOption.Parent)
             );

        public static readonly DependencyProperty FirstPlacementProperty =
            DependencyProperty.Register("FirstPlacement", typeof(PlacementMode), typeof(HierarchicalComboBox),
             new PropertyMetadata(
                   PlacementMode.Bottom));

        public static readonly DependencyProperty SecondPlacementProperty = DependencyProperty.Register(
             "SecondPlacement",
             typeof(PlacementMode),
             typeof(HierarchicalComboBox),
             new PropertyMetadata(
                    PlacementMode.Right));

        /// <summary>
        /// This is a separate property registered on this class, so it is distinct from the
        /// Selector's own SelectedItem; it binds two-way by default so a bound source receives
        /// click selections.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
                        DependencyProperty.Register("SelectedItem", typeof(object),
                        typeof(HierarchicalComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = (HierarchicalComboBox)d;
            // The text box is only found in OnApplyTemplate, so a value set before the template is
            // applied is skipped here and copied there instead.
            if (comboBox.PART_EditableTextBox != null)
            {
                comboBox.PART_EditableTextBox.DataContext = e.NewValue;
            }
        }

        [Bindable(true)]
        public object SelectedItem
        {
            get { return (object)GetValue(SelectedItemProperty); }
            set
            {
                // The text box is updated by the property-changed callback, which also runs for
                // bindings that write the dependency property directly and skip this setter.
                SetValue(SelectedItemProperty, value);
            }
        }

        public PlacementMode SecondPlacement
        {
            get { return (PlacementMode)GetValue(SecondPlacementProperty); }
            set { SetValue(SecondPlacementProperty, value); }
        }

        public PlacementMode FirstPlacement
        {
            get { return (PlacementMode)GetValue(FirstPlacementProperty); }
            set { SetValue(FirstPlacementProperty, value); }
        }

        public PlacementTargetOption PlacementTarget
        {
            get { return (PlacementTargetOption)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }
        #endregion

        static HierarchicalComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(typeof(HierarchicalComboBox)));
        }

        public HierarchicalComboBox()
        {
            Loaded += HierarchicalComboBox_Loaded;
        }

        private void HierarchicalComboBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // PlacementTarget and SecondPlacement are passed by value, so containers already
            // generated keep the settings that were current when they were made.
            return new HierarchicalComboBoxItem(this, PlacementTarget, SecondPlacement);
        }


        /// <summary>
        ///     Used by submenu to notify this parent menu that 
        ///     it has been selected.
        /// </summary>
        /// 
        /// <param name="item">
        ///     HierarchicalComboBoxItem that is being navigated to by the 
        ///     mouse and therefore gets notiffied on.
        /// </param>
        public void NotifyMouseEnter(HierarchicalComboBoxItem item)
        {
            //Highlight the newly entered item
            if (!item.IsHighlighted)
            {
                // Example: moving from item A to item B highlights B, then clears A if A's
                // MouseLeave has not already done so.
                item.IsHighlighted = true;

                //A previous child was highlighted (mouse movement is not slow 
                //so that the MouseLeave event was able to remove highlighting)
                if (_previouslyHighlightedItem != null
                        && _previouslyHighlightedItem != item)
                {
                    //Remove highlighting from previous item
                    _previouslyHighlightedItem.IsHighlighted = false;
                }

                //Remember item highlighted (next time we need to remove highligh)
                _previouslyHighlightedItem = item;
            }

            //The HMI that was just entered knows if it has already a submenu. If yes expand it
            if (!item.IsSubmenuOpen)
            {
                //Expand submenu if current item has submenu
                if (item.ItemsSource.HasItems())
                {
                    // An item is only expanded when its ItemsSource has children, but it still
                    // becomes the remembered item so the next entered item closes its submenu.
                    item.IsSubmenuOpen = true;
                }

                //A previous HMI was selected
                if ((_previouslySelectedItem != null)
                    && (_previouslySelectedItem != item))
                {
                    //Close (collapse) the submenu of the previous HMI
                    _previouslySelectedItem.IsSubmenuOpen = false;
                }

                //Remember HMI selected (next time we need to close submenu)
                _previouslySelectedItem = item;
            }
        }

        /// <summary>
        /// Last item whose submenu state was handled in NotifyMouseEnter; used to collapse it when
        /// another item is entered.
        /// </summary>
        private HierarchicalComboBoxItem _previouslySelectedItem;
        /// <summary>
        /// Last item highlighted in NotifyMouseEnter; used to clear it when another item is
        /// entered.
        /// </summary>
        private HierarchicalComboBoxItem _previouslyHighlightedItem;

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                var source = e.OriginalSource as UIElement;
                // The walk starts at the clicked element itself, so a click on the container or on
                // anything inside its visual tree finds the item.
                HierarchicalComboBoxItem item = FindVisualParent<HierarchicalComboBoxItem>(source);
                if (item != null && item.CanBeSelect)
                {
                    // The event is left unhandled and base is skipped by the early return, so the
                    // click keeps routing after the selection and the drop-down closes.
                    e.Handled = false;                    
                    SelectedItem = item.DataContext;                    
                    IsDropDownOpen = false;
                    return;
                }
                else if (item == null && e.OriginalSource is TextBlock)
                {
                    // A TextBlock outside any item opens the drop-down of the nearest enclosing
                    // combo box, falling back to this one.
                    HierarchicalComboBox comboBox = FindVisualParent<HierarchicalComboBox>(source) ?? this;
                    comboBox.IsDropDownOpen = true;
                }
            }
            // Every path that reaches here marks the event handled before passing it to base.
            e.Handled = true;
            base.OnPreviewMouseLeftButtonUp(e);
        }


        /// <summary>
        /// Returns the element itself when it already is a T, otherwise the nearest visual ancestor
        /// of type T, or null when none exists.
        /// </summary>
        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;

            while (parent != null)
            {
                var correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                // The walk also stops when a parent is not a UIElement, so such an ancestor ends
                // the search with null.
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
        }

        public ProfileGroup Search(string identify)
        {
            // ItemsSource must be an IEnumerable<ProfileGroup>, or the cast throws; the search
            // runs over the sequence Flatten builds from each group's Groups and returns the first
            // group whose Identity equals the argument, or null.
            return ((IEnumerable<ProfileGroup>)ItemsSource).Flatten(profile => profile.Groups).FirstOrDefault(profile => profile.Identity == identify);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part is looked up by name in the applied template so the property callback can
            // later update its DataContext.
            PART_EditableTextBox = this.Template.FindName("PART_EditableTextBox", this) as TextBox;
            PART_EditableTextBox.DataContext = SelectedItem;
        }

        /// <summary>
        /// Stays null until OnApplyTemplate runs, which is why the SelectedItem callback checks it.
        /// </summary>
        private TextBox PART_EditableTextBox = null;
    }
}
