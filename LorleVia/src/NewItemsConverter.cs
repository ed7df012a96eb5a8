/*
 * Formats a count of new items for display, capping it at "+50". As a markup extension, it gives
 * XAML a new instance.
 */
using System;

using System.Windows.Data;
using System.Windows.Markup;

namespace LorleVia
{
    class NewItemsConverter: MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, 73 displays as "+50" and 12 displays as "12".
            if (System.Convert.ToInt32(value) >= 50)
                return "+50";
            else
                return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only. Converting back gives null.
            return null;
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new NewItemsConverter();
        }

        #endregion
    }
}
