/*
 * Labels a count as new by appending " new" to the value's text, so 3 becomes "3 new". It is
 * one-way and, as a markup extension, gives XAML a new instance.
 */
using System;
using System.Windows.Markup;

namespace LorleVia
{
    class NewItemsTextConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString() + " new";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new NewItemsTextConverter();
        }

        #endregion
    }
}
