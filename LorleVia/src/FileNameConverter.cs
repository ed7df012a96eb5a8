/*
 * Converts a path string to its file name with no directory or extension for display; for example,
 * "C:\a\report.pdf" gives "report". Other values are turned into strings first, and null stays
 * null. Converting back throws, and the markup extension lets XAML create an instance inline.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Markup;
using VD.Core.Instrumentation;

namespace LorleVia
{
    [ValueConversion(typeof(string), typeof(string))]
    public class FileNameConverter : MarkupExtension, IValueConverter
    {
        private static Logger logger = Logger.Instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            logger.Trace($"Convert value={value?.ToString() ?? string.Empty}");
            return Path.GetFileNameWithoutExtension(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            logger.Trace(nameof(ConvertBack));
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace(nameof(ProvideValue));
            return new FileNameConverter();
        }
    }

}
