/*
 * Loads a local image at 150x60 for a WPF binding, taking its path from the First element of a
 * Pair. Every call is traced through the shared logger. As a markup extension, it gives XAML a new
 * instance.
 */
using System;
using System.Windows.Data;
using System.Web.UI;
using VD.Core.Instrumentation;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using VD.Core.Common;
using System.Globalization;
using System.Web;

namespace LorleVia
{
    [ValueConversion(typeof(Pair), typeof(BitmapImage))]
    public class LocalImage : MarkupExtension, IValueConverter
    {

        private static readonly Logger logger = Logger.Instance;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            logger.Trace(String.Format("Convert value={0}", value!=null ? value.ToString() : String.Empty));
            // The value must be a Pair. A First that is not a string reaches GetLocalImage as a
            // null path.
            return ImageHelper.GetLocalImage(((Pair)value).First as string, 150, 60);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            logger.Trace("ConvertBack");
            // One-way only. Converting back throws.
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace("ProvideValue");
            return new LocalImage();
        }

        #endregion
    }
}
