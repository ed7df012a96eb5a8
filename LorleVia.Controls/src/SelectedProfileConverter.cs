/*
 * Turns a selected ProfileGroup into its Caption for display. Null passes through as null; any
 * other type throws, and converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace LorleVia.Controls
{
    public class SelectedProfileConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            if (value is ProfileGroup)
            {
                var profile = value as ProfileGroup;
                return profile.Caption;
            }
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
