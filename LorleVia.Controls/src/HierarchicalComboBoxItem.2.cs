/*
 * Container for one node of the hierarchical combo box's tree, which itself holds child nodes that
 * open as a nested submenu. Each container knows its parent through IHierarchical, reports mouse
 * entry to it, and tracks its own highlighted and open child the same way the combo box does for
 * the top level. On Loaded it chooses the element its popup is placed against. It exposes
 * highlight, submenu, selection and selectability states as dependency properties for the
 * template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LorleVia.Controls
{
    public class HierarchicalComboBoxItem : HeaderedItemsControl, IHierarchical
    {
        public static readonly DependencyProperty IsHighlightedProperty;
        /// <summary>
        /// Read-only from outside: the public field exposes the property, while writes go through
        /// this private key in the IsHighlighted setter.
        /// </summary>
        private static readonly DependencyPropertyKey IsHighlightedPropertyKey;
        internal static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty IsSubmenuOpenProperty;
        internal static readonly DependencyProperty PopupPlacementTargetProperty;
        public static readonly DependencyProperty CanBeSelectProperty;
        /// <summary>
        /// The combo box or parent item that created this container; it receives this container's
        /// NotifyMouseEnter calls.
        /// </summary>
        private readonly IHierarchical _parent;
        /// <summary>
        /// Placement choice taken from the creator and passed on to every nested container.
        /// </summary>
        private readonly PlacementTargetOption _placementTargetOption;

        public bool CanBeSelect
        {
            get { return (bool)GetValue(CanBeSelectProperty); }
            set { SetValue(CanBeSelectProperty, value); }
        }

        static HierarchicalComboBoxItem()
        {
            // Items are selectable by default. Setting CanBeSelect to false makes a node act only
            // as a submenu header, since clicks on it then change no selection.
            CanBeSelectProperty = DependencyProperty.Register("CanBeSelect", typeof(bool), typeof(HierarchicalComboBoxItem), new PropertyMetadata(true));
            // The static constructor assigns this field, so its declaration further down in the
            // class does not matter.
            SecondPlacementProperty = DependencyProperty.Register("SecondPlacement", typeof(PlacementMode), typeof(HierarchicalComboBoxItem), new PropertyMetadata(PlacementMode.Right));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(typeof(HierarchicalComboBoxItem)));
            IsHighlightedPropertyKey = DependencyProperty.RegisterReadOnly("IsHighlighted", typeof(bool), typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(false));
            IsHighlightedProperty = HierarchicalComboBoxItem.IsHighlightedPropertyKey.DependencyProperty;
            // Submenu state binds two-way by default. Its change callback does nothing and its
            // coercion returns the value unchanged.
            IsSubmenuOpenProperty = DependencyProperty.Register("IsSubmenuOpen", typeof(bool), typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HierarchicalComboBoxItem.OnIsSubmenuOpenChanged), new CoerceValueCallback(HierarchicalComboBoxItem.CoerceIsSubmenuOpen)));
            // Adds this type as an owner of Selector's IsSelected property, so it is the same
            // property that Selector-based styles and triggers recognise.
            IsSelectedProperty = System.Windows.Controls.Primitives.Selector.IsSelectedProperty.AddOwner(typeof(HierarchicalComboBoxItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HierarchicalComboBoxItem.OnIsSelectedChanged)));
            // Registered without metadata, so the target is null until Loaded sets it.
            PopupPlacementTargetProperty = DependencyProperty.Register("PopupPlacementTarget", typeof(UIElement), typeof(HierarchicalComboBoxItem));
        }

        /// <summary>
        /// Created only by GetContainerForItemOverride of the combo box or of a parent item.
        /// </summary>
        internal HierarchicalComboBoxItem(IHierarchical parent, PlacementTargetOption placementTargetOption, PlacementMode placementMode)
        {
            this._parent = parent;
            this._placementTargetOption = placementTargetOption;
            this.SecondPlacement = placementMode;
            this.Loaded += this.HierarchicalComboBoxItem_Loaded;
        }

        void HierarchicalComboBoxItem_Loaded(object sender, RoutedEventArgs e)
        {
            // ParentContainer places nested popups against the child of the parent's PART_Popup,
            // that is, the whole parent dropdown. This needs the parent to be a Control whose
            // template has been applied. Otherwise the popup is placed against this item.
            if (_placementTargetOption == PlacementTargetOption.ParentContainer) {
                Popup popup = ((Control)this._parent).Template.FindName("PART_Popup", (FrameworkElement)this._parent) as Popup;
                this.PopupPlacementTarget = popup.Child;
            }
            else {
                PopupPlacementTarget = this;
            }
        }


        [System.ComponentModel.Browsable(false), System.ComponentModel.Category("Appearance")]
        public bool IsHighlighted
        {
            get
            {
                return (bool)base.GetValue(HierarchicalComboBoxItem.IsHighlightedProperty);
            }
            set
            {
                // Writes through the private key, which is how a read-only dependency property is
                // set.
                this.SetValue(HierarchicalComboBoxItem.IsHighlightedPropertyKey, value);
            }
        }
        [System.ComponentModel.Bindable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false), System.ComponentModel.Category("Appearance")]
        public bool IsSubmenuOpen
        {
            get
            {
                return (bool)base.GetValue(HierarchicalComboBoxItem.IsSubmenuOpenProperty);
            }
            set
            {
                base.SetValue(HierarchicalComboBoxItem.IsSubmenuOpenProperty, value);
            }
        }
        internal bool IsSelected
        {
            get
            {
                return (bool)base.GetValue(HierarchicalComboBoxItem.IsSelectedProperty);
            }
            set
            {
                this.SetValue(HierarchicalComboBoxItem.IsSelectedProperty, value);
            }
        }
        internal UIElement PopupPlacementTarget
        {
            get
            {
                return (UIElement)base.GetValue(HierarchicalComboBoxItem.PopupPlacementTargetProperty);
            }
            set
            {
                base.SetValue(HierarchicalComboBoxItem.PopupPlacementTargetProperty, value);
            }
        }
        internal static readonly DependencyProperty SecondPlacementProperty;

        internal PlacementMode SecondPlacement
        {
            get
            {
                return (PlacementMode)base.GetValue(HierarchicalComboBoxItem.SecondPlacementProperty);
            }
            set
            {
                base.SetValue(HierarchicalComboBoxItem.SecondPlacementProperty, value);
            }
        }

        private static void OnIsSubmenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static object CoerceIsSubmenuOpen(DependencyObject d, object value)
        {
            return value;
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Nested containers take this item as their parent, so hover inside a submenu is tracked
        /// by this item. They copy this item's placement option and SecondPlacement.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new HierarchicalComboBoxItem(this, _placementTargetOption, this.SecondPlacement);
        }

        /// <summary>
        /// Marks the event handled, then lets the parent update highlight and submenu state for
        /// this item.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            e.Handled = true;
            if (this._parent != null)
            {
                this._parent.NotifyMouseEnter(this);
            }
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Same logic as the combo box's NotifyMouseEnter, applied to this item's children.
        /// Entering a child highlights it and opens its submenu if it has items. It also removes
        /// the highlight from the previously entered sibling and closes that sibling's submenu.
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

        /// <summary>
        /// Kept per item, so each nesting level remembers its own last open and last highlighted
        /// child.
        /// </summary>
        private HierarchicalComboBoxItem _previouslySelectedItem;
        private HierarchicalComboBoxItem _previouslyHighlightedItem;
    }
}
