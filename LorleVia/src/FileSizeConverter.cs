/*
 * Formats a byte count given as a long into a short size string with up to two decimals and a GB,
 * MB, KB or B unit, for one-way bindings; converting back throws, and the markup extension lets
 * XAML create an instance inline.
 */
#region usings
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using VD.Core.Instrumentation;
#endregion

namespace LorleVia
{
    [ValueConversion(typeof(long), typeof(string))]
    internal class FileSizeConverter : MarkupExtension, IValueConverter
    {
        private static Logger logger = Logger.Instance;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            logger.Trace($"Convert value={value?.ToString() ?? string.Empty}");
            // Unboxing needs a boxed long; null or a boxed int throws here.
            var size = (long)value;
            // The thresholds are strict: exactly 1024 stays "1024 B", 1536 gives "1.5 KB", and
            // 1048576 gives "1024 KB".
            var text = size > 1073741824 ? $"{(size / 1073741824d).ToString("0.##")} GB" :
                size > 1048576 ? $"{(size / 1048576d).ToString("0.##")} MB" :
                size > 1024 ? $"{(size / 1024d).ToString("0.##")} KB" :
                    $"{size.ToString("0.##")} B";
            // Formatting uses the thread's current culture, not the culture parameter, so a
            // decimal comma such as "1,5 KB" is turned into "1.5 KB".
            return text.Replace(",", ".");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            logger.Trace(nameof(ConvertBack));
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace(nameof(ProvideValue));
            return new FileSizeConverter();
        }
    }
}
