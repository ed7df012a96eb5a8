/*
 * A combo box whose dropdown shows a tree of items with nested flyout submenus, keeping its
 * selection in its own two-way SelectedItem property. Items are wrapped in
 * HierarchicalComboBoxItem containers that report mouse entry back through NotifyMouseEnter, which
 * keeps one highlighted child and one open child per level. Releasing the left button over a
 * selectable container copies its DataContext into SelectedItem, raises SelectionMade and closes
 * the dropdown. The selection reaches the templated text box through that box's DataContext.
 * Search walks the ProfileGroup tree behind ItemsSource to find a group by identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace LorleVia.Controls
{
    public class HierarchicalComboBox : ComboBox, IHierarchical
    {
        /// <summary>
        /// Dropdown state as toggled by clicks on a bare TextBlock. OnDropDownClosed clears it only
        /// when the pointer is outside the control.
        /// </summary>
        private bool isOpen;
        /// <summary>
        /// True between OnMouseEnter and OnMouseLeave. It tracks hovering, not WPF mouse capture.
        /// </summary>
        private bool isMouseCaptured;
        public static readonly DependencyProperty PlacementTargetProperty;
        public static readonly DependencyProperty FirstPlacementProperty;
        public static readonly DependencyProperty SecondPlacementProperty;
        /// <summary>
        /// Declared on this class, apart from the Selector selection that ComboBox keeps. Clicks
        /// handled in OnPreviewMouseLeftButtonUp write to this property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty;
        /// <summary>
        /// Null until OnApplyTemplate finds the part in the template.
        /// </summary>
        private TextBox PART_EditableTextBox;
        /// <summary>
        /// The child whose submenu NotifyMouseEnter last handled. Its submenu is closed when
        /// another child is entered.
        /// </summary>
        private HierarchicalComboBoxItem _previouslySelectedItem;
        /// <summary>
        /// The child NotifyMouseEnter last highlighted. It loses its highlight when another child
        /// is entered.
        /// </summary>
        private HierarchicalComboBoxItem _previouslyHighlightedItem;

        /// <summary>
        /// Raised after a click sets SelectedItem and before the dropdown closes.
        /// </summary>
        public event EventHandler SelectionMade;

        //
        // Summary:
        //     Gets or sets the selected item.
        //
        // Returns:
        //     The selected item.
        [System.ComponentModel.Bindable(true)]
        public object SelectedItem
        {
            get
            {
                return GetValue(HierarchicalComboBox.SelectedItemProperty);
            }

            // The editable text box shows the selection through its DataContext, so it is updated
            // in OnSelectedItemChanged. Before the template is applied, OnApplyTemplate sets it instead.
            set
            {
                SetValue(HierarchicalComboBox.SelectedItemProperty, value);
            }
        }
        //
        // Summary:
        //     Gets or sets a value indicating where the second menu will be placed on the
        //     screen in relationship to the parent menu.
        //
        // Returns:
        //     PopupPlacementModePopupPlacementMode. The default is
        //     Right.
        public PlacementMode SecondPlacement
        {
            get
            {
                return (PlacementMode)GetValue(HierarchicalComboBox.SecondPlacementProperty);
            }
            set
            {
                SetValue(HierarchicalComboBox.SecondPlacementProperty, value);
            }
        }

        //
        // Summary:
        //     Gets or sets a value indicating where the first menu will be placed on the
        //     screen.
        //
        // Returns:
        //     PopupPlacementModePopupPlacementMode. The default is
        //     Bottom.
        public PlacementMode FirstPlacement
        {
            get
            {
                return (PlacementMode)GetValue(HierarchicalComboBox.FirstPlacementProperty);
            }
            set
            {
                SetValue(HierarchicalComboBox.FirstPlacementProperty, value);
            }
        }

        //
        // Summary:
        //     Gets or sets the placement target for the menu. The I.E. aligns itself based
        //     on this property.
        //
        // Returns:
        //     PlacementTargetOptionPlacementTargetOption.
        public PlacementTargetOption PlacementTarget
        {
            get
            {
                return (PlacementTargetOption)GetValue(HierarchicalComboBox.PlacementTargetProperty);
            }
            set
            {
                SetValue(HierarchicalComboBox.PlacementTargetProperty, value);
            }
        }

        /// <summary>
        /// Default values: placement relative to Parent, the first menu at Bottom, and nested menus
        /// at Right.
        /// </summary>
        static HierarchicalComboBox()
        {
            PlacementTargetProperty = DependencyProperty.Register("PlacementTarget", typeof(PlacementTargetOption), typeof(HierarchicalComboBox), new PropertyMetadata(PlacementTargetOption.Parent));
            FirstPlacementProperty = DependencyProperty.Register("FirstPlacement", typeof(PlacementMode), typeof(HierarchicalComboBox), new PropertyMetadata(PlacementMode.Bottom));
            SecondPlacementProperty = DependencyProperty.Register("SecondPlacement", typeof(PlacementMode), typeof(HierarchicalComboBox), new PropertyMetadata(PlacementMode.Right));
            // SelectedItem binds two-way by default, and every change goes through
            // OnSelectedItemChanged.
            SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(Object), typeof(HierarchicalComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));
            
            // Points the default style key at this type, so the theme style keyed by
            // HierarchicalComboBox is applied rather than the plain ComboBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HierarchicalComboBox),
                new FrameworkPropertyMetadata(typeof(HierarchicalComboBox)));
        }

        /// <summary>
        /// Pushes the new selection into the editable text box. Changes made before the template
        /// exists are picked up later by OnApplyTemplate.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var combo = (HierarchicalComboBox)d;
            if (combo.PART_EditableTextBox != null)
            {
                combo.PART_EditableTextBox.DataContext = e.NewValue;
            }
        }

        private List<string> strlist = new List<string>();

        public HierarchicalComboBox()
        {
            this.Loaded += HierarchicalComboBox_Loaded;
        }

        void HierarchicalComboBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Each top-level item gets a HierarchicalComboBoxItem with this control as its parent, so
        /// the item's mouse entry comes back to NotifyMouseEnter here. The placement option and
        /// SecondPlacement are handed down; FirstPlacement is not.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new HierarchicalComboBoxItem(this, PlacementTarget, this.SecondPlacement);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.isMouseCaptured = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            this.isMouseCaptured = true;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Hovering B after A highlights B and removes A's highlight. B's submenu opens only if its
        /// ItemsSource has items, while A's submenu is closed either way. The two blocks run
        /// independently, so an item that is already highlighted can still have its submenu
        /// reopened.
        /// </summary>
        public void NotifyMouseEnter(HierarchicalComboBoxItem item)
        {
            if (!item.IsHighlighted)
            {
                item.IsHighlighted = true;
                if (this._previouslyHighlightedItem != null && !object.ReferenceEquals(this._previouslyHighlightedItem, item))
                {
                    this._previouslyHighlightedItem.IsHighlighted = false;
                }
                this._previouslyHighlightedItem = item;
            }
            if (!item.IsSubmenuOpen)
            {
                if (item.ItemsSource.HasItems())
                {
                    item.IsSubmenuOpen = true;
                }
                if (this._previouslySelectedItem != null && !object.ReferenceEquals(this._previouslySelectedItem, item))
                {
                    this._previouslySelectedItem.IsSubmenuOpen = false;
                }
                this._previouslySelectedItem = item;
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            // When the dropdown closes while the pointer is inside the control, isOpen keeps its
            // value, so the next TextBlock click toggles from the remembered state.
            if (!isMouseCaptured)
            {
                this.isOpen = false;
            }

            base.OnDropDownClosed(e);
        }

        /// <summary>
        /// Finds the item container under the released pointer by walking up the visual tree from
        /// the original source.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                var menutem = FindVisualParent<HierarchicalComboBoxItem>(e.OriginalSource as UIElement);
                if (menutem != null)
                {
                    // For a selectable item, the event is left unhandled, the item's data becomes
                    // SelectedItem, and the return skips the base handler. A non-selectable item
                    // falls through to the base handler without changing the selection.
                    if (menutem.CanBeSelect)
                    {
                        e.Handled = false;
                        SelectedItem = menutem.DataContext;
                        if (this.SelectionMade != null)
                        {
                            this.SelectionMade(this, new EventArgs());
                        }
                        this.IsDropDownOpen = false;
                        return;
                    }
                }
                else if (e.OriginalSource is TextBlock)
                {
                    // A click on a TextBlock outside any item toggles the dropdown. It uses
                    // isOpen, not IsDropDownOpen, as the current state.
                    IsDropDownOpen = !isOpen;
                    isOpen = !isOpen;
                }
            }

            base.OnPreviewMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Starts at the element itself, so a matching element returns itself. It stops with null
        /// at the root or at the first parent that is not a UIElement.
        /// </summary>
        public static T FindVisualParent<T>(UIElement element)
            where T : UIElement
        {
            var parent = element as UIElement;
            while (parent != null)
            {
                var correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                parent =
                    VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Searches ItemsSource and all nested Groups breadth-first for the first group whose
        /// Identity equals the argument. Any exception gives null, including a null ItemsSource,
        /// whose failure surfaces when Flatten is enumerated, and an ItemsSource that is not a
        /// sequence of ProfileGroup.
        /// </summary>
        public ProfileGroup Search(string identify)
        {
            try
            {
                return ((IEnumerable<ProfileGroup>)this.ItemsSource)
                    .Flatten(profile => profile.Groups)
                    .FirstOrDefault(profile => profile.Identity == identify);
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// The text box is looked up here because template parts exist only after the template is
        /// applied. Setting its DataContext covers selections made earlier, when
        /// OnSelectedItemChanged had no text box to update.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.PART_EditableTextBox = this.Template.FindName("PART_EditableTextBox", this) as TextBox;
            this.PART_EditableTextBox.DataContext = this.SelectedItem;
        }
    }
}
