/*
 * Picks a 24x24 site icon for a MovieInfo in a WPF binding. The icon name comes from the
 * lower-cased link URL through ImageHelper.MapProtocolToIcon, and the image is loaded through
 * ImageHelper. A null value or a non-MovieInfo value gives null. Each call is traced through the
 * shared logger, and as a markup extension the class gives XAML a new instance.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using VD.Core;
using VD.Core.Common;
using System.Windows.Markup;
using VD.Core.Instrumentation;

namespace LorleVia
{
    [ValueConversion(typeof(MovieInfo), typeof(RenderTargetBitmap))]
    class MovieInfoIconConverter : MarkupExtension, IValueConverter
    {
        private static readonly Logger logger = Logger.Instance;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            logger.Trace("Convert");
            if (value == null || !(value is MovieInfo)) return null;

            MovieInfo mi = (MovieInfo)value;

            string iconPath;
            if (!String.IsNullOrEmpty(mi.LinkUrl))
            {
                // The URL is lower-cased before mapping, so the icon chosen does not depend on its
                // case.
                iconPath = String.Format("/img/sites/24x24/{0}.png", ImageHelper.MapProtocolToIcon(mi.LinkUrl.ToLower()));
            }
            else
            {
                // An item with no link URL falls back to the youtube icon.
                iconPath = "/img/sites/24x24/youtube.png";
            };
            return ImageHelper.GetLocalImage(iconPath, 24, 24);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            logger.Trace("ConvertBack");
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace("ProvideValue");
            return new MovieInfoIconConverter();
        }

        #endregion
    }
}
