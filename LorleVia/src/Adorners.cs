/*
 * Supplies small WPF helpers for list and feed views: three one-way value converters that double
 * as markup extensions, an event-argument type pairing a download task with a conversion profile,
 * and an adorner that paints a sort arrow. Each converter's ProvideValue returns a fresh instance,
 * so XAML can use it inline without a resource entry. SortAdorner reads only the adorned element's
 * render size when drawing.
 */
using System;
using System.Text;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using VD.Core;
using VD.Core.Instrumentation;
using WPFLocalization;

namespace LorleVia
{
    /// <summary>
    /// Flattens text to one line by turning each '\n' into a space; null passes through as null,
    /// and any other value is cast to String.
    /// </summary>
    [ValueConversion(typeof(String), typeof(String))] 
    class SingleLineConverter : MarkupExtension, IValueConverter
    {
        private static Logger logger = Logger.Instance;
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Only '\n' is replaced, so a Windows line break leaves its '\r' behind: "a\r\nb"
            // becomes "a\r b".
            return ((String)value).Replace('\n',' '); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            logger.Trace("ConvertBack");
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            logger.Trace("ProvideValue");
            return new SingleLineConverter();
        }
    }
    class FeedTooltipConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a MovieInfo, null included, yields an empty tooltip.
            if (value == null || !(value is MovieInfo))
            {
                return String.Empty;
            }
            var info = value as MovieInfo;
            // The parameter "flash" switches every branch below to its Flash resource key; any
            // other or missing parameter picks the plain key.
            bool isFlash = parameter != null && ((String)parameter == "flash");
            // IsUser is consulted only for groups, splitting them into channel and playlist texts,
            // so a single item always gets DownloadTooltip or FlashDownloadTooltip.
            if (info.IsGroup)
            {
                if (info.IsUser)
                {
                    if (!isFlash)
                        return LocExtension.GetString("ChannelDownloadTooltip");
                    else
                        return LocExtension.GetString("ChannelFlashDownloadTooltip");
                }
                else
                {
                    if (!isFlash)
                        return LocExtension.GetString("PLDownloadTooltip");
                    else
                        return LocExtension.GetString("PLFlashDownloadTooltip");  
                }
            }
            else
            {
                if (!isFlash)
                    return LocExtension.GetString("DownloadTooltip");
                else
                    return LocExtension.GetString("FlashDownloadTooltip");  
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new FeedTooltipConverter();
        }
    }

    class PlayCursorConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed bool; false shows the hand cursor, true the arrow.
            var val = (bool)value;
            if (!val)
                return Cursors.Hand;
            else
                return Cursors.Arrow;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new PlayCursorConverter();
        }
    }

    public class RedownloadEventArgs : EventArgs
    {
        public VD.Core.Tasks.DownloadTask Task { get; set; }
        public VD.Core.VideoConversionProfile ConversionProfile { get; set; }
    }

    public class SortAdorner : Adorner
    {
        private static Logger logger = Logger.Instance;
        
        /// <summary>
        /// Direction is set only here, so showing the other direction needs a new adorner.
        /// </summary>
        public SortAdorner(UIElement element, System.ComponentModel.ListSortDirection dir)
            : base(element)
        {
            Direction = dir;
        }

        /// <summary>
        /// Draw a sort arrow.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            logger.Trace("OnRender");
            // Below 20 px width nothing is drawn; otherwise the origin moves 15 px in from the
            // right edge and down by (height - 5) / 2, so for a 100 x 25 element the 10 x 5
            // triangle covers x 85 to 95, y 10 to 15, centred vertically.
            base.OnRender(drawingContext);
            // Don't draw if control too small
            if (AdornedElement.RenderSize.Width < 20)
            {
                return;
            }
            // Shift center of rotaion points[4] to 0,0 coord system
            drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width - 15, (AdornedElement.RenderSize.Height - 5) / 2));
            // Draw an arrow visual
            drawingContext.DrawGeometry(Brushes.Black, null, 
                Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);
            // Restore the coord system
            drawingContext.Pop();
        }

        // Cache arrow geometries.
        private static readonly Geometry _AscGeometry = Geometry.Parse("M 0,0 L 10,0 L 5,5 Z");
        /// <summary>
        /// The ascending shape has its flat side on top and its apex below, so ascending shows a
        /// downward triangle and descending an upward one; both shapes are static and shared by
        /// every adorner.
        /// </summary>
        private static readonly Geometry _DescGeometry = Geometry.Parse("M 0,5 L 10,5 L 5,0 Z");
        public ListSortDirection Direction
        {
            get;
            private set;
        }

    }
}
