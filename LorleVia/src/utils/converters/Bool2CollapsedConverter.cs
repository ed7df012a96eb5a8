/*
 * Converts a boolean binding value to a WPF Visibility, mapping true to Visible and false to
 * Collapsed, or the reverse when the converter parameter is "1". ProvideValue returns this
 * instance, so XAML can use the converter inline as a markup extension.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using System.Globalization;
using NLog;

namespace LorleVia.utils.converters
{
    [ValueConversion( typeof( bool ) , typeof( System.Windows.Visibility ) )]
    public class Bool2CollapsedConverter : MarkupExtension, IValueConverter
    {
        private static Logger logger =
            LogManager.GetCurrentClassLogger();

        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            logger.Trace( "ProvideValue" );

            return this;
        }

        public object Convert( object value , Type targetType , object parameter , CultureInfo culture )
        {
            logger.Trace( "ProvideValue" );

            // Null or any parameter whose text isn't exactly "1" keeps the direct mapping; a
            // non-bool value makes the cast throw.
            if ( parameter == null || parameter.ToString() != "1" )
            {
                return ( bool )value ? Visibility.Visible : Visibility.Collapsed;
            }

            // Parameter "1": true collapses the element, false shows it.
            return ( bool )value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack( object value , Type targetType , object parameter , CultureInfo culture )
        {
            logger.Trace( "ConvertBack" );

            // Only Visible gives true; Hidden and Collapsed both give false, and the parameter is
            // not consulted.
            return ( Visibility )value == Visibility.Visible;
        }
    }
}
