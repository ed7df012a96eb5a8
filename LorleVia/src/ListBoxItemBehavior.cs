namespace LorleVia
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public static class ListBoxItemBehavior
    {
        // Using a DependencyProperty as the backing store for IsBroughtIntoViewWhenSelected.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof(bool),
            typeof(ListBoxItemBehavior), new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

        public static bool GetIsBroughtIntoViewWhenSelected(ListBoxItem listBoxItem)
        {
            return (bool)listBoxItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
        }

        public static void SetIsBroughtIntoViewWhenSelected(ListBoxItem listBoxItem, bool value)
        {
            listBoxItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var item = depObj as ListBoxItem;
            if (item == null)
                return;

            // Guards the unboxing cast below against a non-bool value.
            if (!(e.NewValue is bool))
                return;

            // Setting the property to true twice subscribes the handler twice, and each
            // registration calls BringIntoView once; one false removes only one registration.
            if ((bool)e.NewValue)
                item.Selected += OnListBoxItemSelected;
            else
                item.Selected -= OnListBoxItemSelected;
        }

        /// <summary>
        /// Selected is a bubbling routed event, so this handler can run for events raised by other
        /// items as well.
        /// </summary>
        private static void OnListBoxItemSelected(object sender, RoutedEventArgs e)
        {
            // Only react to the Selected event raised by the ListBoxItem 
            // whose IsSelected property was modified.  Ignore all ancestors
            // who are merely reporting that a descendant's Selected fired. 
            if (!object.ReferenceEquals(sender, e.OriginalSource))
                return;

            // Reaching this point means sender is the original source, and the handler is only
            // attached to ListBoxItem instances, so this branch is the one normally taken.
            Action bringIntoView = e.OriginalSource is ListBoxItem ?
                (e.OriginalSource as ListBoxItem).BringIntoView :
                (Action)null;

            if (bringIntoView == null)
                return;

            bringIntoView();
        }
    }
}
