/*
 * Turns a nullable boolean status into a glow effect for WPF bindings: true gives a green shadow,
 * false a red one, and null or any value that is not a bool gives a transparent shadow with zero
 * blur. The class is also a markup extension, so XAML can create it inline, and converting back
 * yields null.
 */
#region using

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using VD.Core.Instrumentation;

using C = System.Windows.Media.Colors;

#endregion

namespace LorleVia
{
    [ValueConversion(typeof(bool?), typeof(DropShadowEffect))]
    internal class DownloadStatusColorConverter : MarkupExtension, IValueConverter
    {
        private static Logger logger = Logger.Instance;

        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A boxed bool becomes true or false here, and anything else, including null, becomes
            // null and so falls through to the transparent case.
            var val = value as bool?;
            var color = val == true ? Color.FromRgb(106, 207, 54) : val == false ? C.Red : C.Transparent;
            return new DropShadowEffect { BlurRadius = val == null ? 0 : 15, ShadowDepth = 0, Color = color };
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture) => null;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace(nameof(ProvideValue));
            return new DownloadStatusColorConverter();
        }
    }
}
