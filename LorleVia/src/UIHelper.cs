using System;
using System.Windows;
using System.Windows.Media;

namespace LorleVia
{
    /// <summary>
    /// Walks the visual tree for the panels and the main window.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>The nearest ancestor of type T, or null.</summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParent(child);
            while (parent != null && !(parent is T))
                parent = GetParent(parent);
            return parent as T;
        }

        /// <summary>The window that holds element, or null.</summary>
        public static Window GetParentWindow(DependencyObject element)
        {
            return element is Window ? (Window)element : Window.GetWindow(element);
        }

        /// <summary>The first descendant of type T that matches, depth first, or null.</summary>
        public static T FindChild<T>(DependencyObject parent, Func<T, bool> predicate) where T : DependencyObject
        {
            if (parent == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T typed = child as T;
                if (typed != null && predicate(typed))
                    return typed;
                T found = FindChild(child, predicate);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
                return null;
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
                return VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child);
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
