/*
 * Implements a nested item of a hierarchical drop-down: each generated child container is another
 * HierarchicalComboBoxItem that holds the creating item as its IHierarchical parent and copies its
 * placement option and mode. When the mouse enters an item, the item reports to its parent's
 * NotifyMouseEnter. That method highlights the item and opens the item's submenu when its
 * ItemsSource has items, and it resets whichever sibling was highlighted or open before. The two
 * "previously" fields live on the parent, so each level of the tree keeps at most one highlighted
 * sibling and one open sibling through this path. On Loaded, each item chooses where its popup is
 * placed.
 */
#region

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

#endregion

namespace LorleVia.Controls
{
    public class HierarchicalComboBoxItem : HeaderedItemsControl, IHierarchical
    {
        public bool CanBeSelect
        {
            get { return (bool) GetValue(CanBeSelectProperty); }
            set { SetValue(CanBeSelectProperty, value); }
        }

        public static readonly DependencyProperty IsHighlightedProperty;
        /// <summary>
        /// Only this class holds the key, so the read-only IsHighlighted value is set through it.
        /// The public IsHighlightedProperty serves for reading, binding and triggers.
        /// </summary>
        private static readonly DependencyPropertyKey IsHighlightedPropertyKey;
        internal static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty IsSubmenuOpenProperty;

        internal static readonly DependencyProperty PopupPlacementTargetProperty;
        public static readonly DependencyProperty CanBeSelectProperty;
        /// <summary>
        /// This can be null, in which case mouse-enter notifications stop at this item.
        /// </summary>
        private readonly IHierarchical _parent;
        private readonly PlacementTargetOption _placementTargetOption;
        /// <summary>
        /// Per-level memory of the child last highlighted, and of the child last passed through the
        /// submenu branch, so the next sibling entered can reset it.
        /// </summary>
        private HierarchicalComboBoxItem _previouslyHighlightedItem;
        private HierarchicalComboBoxItem _previouslySelectedItem;

        static HierarchicalComboBoxItem()
        {
            CanBeSelectProperty = DependencyProperty.Register(
                "CanBeSelect",
                typeof (bool),
                typeof (HierarchicalComboBoxItem),
                new PropertyMetadata(true));

            // The metadata default is Right, but the instance constructor always overwrites it
            // with the mode it receives.
            SecondPlacementProperty = DependencyProperty.Register(
                "SecondPlacement",
                typeof (PlacementMode),
                typeof (HierarchicalComboBoxItem),
                new PropertyMetadata(PlacementMode.Right));

            // Makes WPF look up the default style and template keyed by this type instead of
            // HeaderedItemsControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (HierarchicalComboBoxItem),
                new FrameworkPropertyMetadata(typeof (HierarchicalComboBoxItem)));

            IsHighlightedPropertyKey = DependencyProperty.RegisterReadOnly(
                "IsHighlighted",
                typeof (bool),
                typeof (HierarchicalComboBoxItem),
                new FrameworkPropertyMetadata(false));
            IsHighlightedProperty = IsHighlightedPropertyKey.DependencyProperty;

            // TwoWay is the default here, so a plain binding on IsSubmenuOpen writes popup open or
            // close changes back to its source.
            IsSubmenuOpenProperty = DependencyProperty.Register(
                "IsSubmenuOpen",
                typeof (bool),
                typeof (HierarchicalComboBoxItem),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnIsSubmenuOpenChanged,
                    CoerceIsSubmenuOpen));

            // AddOwner shares the Selector.IsSelected property identity instead of registering a
            // new property, which lets Selector-based styles and bindings address it.
            IsSelectedProperty = IsSelectedProperty = Selector.IsSelectedProperty.AddOwner(
                typeof (HierarchicalComboBoxItem),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnIsSelectedChanged));

            // Registered without metadata, so it stays null until the Loaded handler assigns it.
            PopupPlacementTargetProperty = DependencyProperty.Register(
                "PopupPlacementTarget",
                typeof (UIElement),
                typeof (HierarchicalComboBoxItem));
        }

        internal HierarchicalComboBoxItem(IHierarchical parent, PlacementTargetOption placementTargetOption,
            PlacementMode placementMode)
        {
            _parent = parent;
            _placementTargetOption = placementTargetOption;
            SecondPlacement = placementMode;
            // Placement is resolved in Loaded rather than here because the parent's template parts
            // do not exist yet at construction time.
            Loaded += HierarchicalComboBoxItem_Loaded;
        }

        private void HierarchicalComboBoxItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (_placementTargetOption == PlacementTargetOption.ParentContainer)
            {
                // Needs the parent to be a Control whose applied template contains a Popup named
                // PART_Popup. The submenu then anchors to that popup's content rather than to this
                // item.
                var popup = ((Control)_parent).Template.FindName("PART_Popup", (FrameworkElement) _parent) as Popup;
                PopupPlacementTarget = popup.Child;
            }
            else PopupPlacementTarget = this;
        }

        [Browsable(false)]
        [Category("Appearance")]
        public bool IsHighlighted
        {
            get { return (bool) GetValue(IsHighlightedProperty); }
            // The setter goes through the private key. Calling SetValue with the public read-only
            // property would throw.
            set { SetValue(IsHighlightedPropertyKey, value); }
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Category("Appearance")]
        public bool IsSubmenuOpen
        {
            get { return (bool) GetValue(IsSubmenuOpenProperty); }
            set { SetValue(IsSubmenuOpenProperty, value); }
        }

        internal bool IsSelected
        {
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        internal UIElement PopupPlacementTarget
        {
            get { return (UIElement) GetValue(PopupPlacementTargetProperty); }
            set { SetValue(PopupPlacementTargetProperty, value); }
        }

        internal static readonly DependencyProperty SecondPlacementProperty;

        internal PlacementMode SecondPlacement
        {
            get { return (PlacementMode) GetValue(SecondPlacementProperty); }
            set { SetValue(SecondPlacementProperty, value); }
        }

        private static void OnIsSubmenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static object CoerceIsSubmenuOpen(DependencyObject d, object value)
        {
            var newValue = (bool) value;

            return value;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Passes this item as the parent, so mouse tracking for these children is kept in this
        /// instance's fields.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new HierarchicalComboBoxItem(this, _placementTargetOption, SecondPlacement);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Marks the event handled before telling the parent, which then updates the highlight
            // and submenu state of this item and its siblings.
            e.Handled = true;
            if (_parent != null) _parent.NotifyMouseEnter(this);
            base.OnMouseEnter(e);
        }

        public void NotifyMouseEnter(HierarchicalComboBoxItem item)
        {
            // Example: entering A highlights A. Entering B then highlights B, clears A, and
            // records B. Re-entering B skips this block.
            if (!item.IsHighlighted)
            {
                item.IsHighlighted = true;

                if(_previouslyHighlightedItem!=null)
                    if(_previouslyHighlightedItem!=item)
                        _previouslyHighlightedItem.IsHighlighted = false;

                _previouslyHighlightedItem = item;
            }

            if (!item.IsSubmenuOpen)
            {
                // A leaf with a null or empty ItemsSource stays closed. It is still recorded
                // below, so moving onto a leaf closes a sibling's open submenu.
                if(item.ItemsSource.HasItems())
                    item.IsSubmenuOpen = item.ItemsSource.HasItems();

                if (_previouslySelectedItem != null)
                    if (_previouslySelectedItem != item)
                        _previouslySelectedItem.IsSubmenuOpen = false;

                _previouslySelectedItem = item;
            }
        }
    }
}
