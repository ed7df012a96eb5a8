/*
 * One-way converter that shows a selected ProfileGroup by its Caption. A null value passes through
 * as null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using LorleVia.Controls.Schema;

namespace LorleVia.Controls
{
    public class SelectedProfileConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is ProfileGroup)
            {
                return (value as ProfileGroup).Caption;
            }

            // Any value other than null or a ProfileGroup throws NotImplementedException, and
            // ConvertBack always throws it.
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
