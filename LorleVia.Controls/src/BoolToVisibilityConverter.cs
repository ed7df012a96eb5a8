/*
 * Maps a boolean binding value to Visible when true and Collapsed when false, and supports one-way
 * binding only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace LorleVia.Controls
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a non-null bool and throws for null or any other type.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
