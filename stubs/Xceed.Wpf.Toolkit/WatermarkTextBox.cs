// Stand-in for the Xceed WPF toolkit, which no registry serves: only the WatermarkTextBox that
// TelmeLin's main window uses (xmlns "http://schemas.xceed.com/wpf/xaml/toolkit"), with its
// Watermark: a text box that shows the watermark, greyed, while it is empty and unfocused.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(object), typeof(WatermarkTextBox),
            new FrameworkPropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).InvalidateVisual()));

        /// <summary>
        /// The hint shown while the box is empty and has no keyboard focus.
        /// </summary>
        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            InvalidateVisual();
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            InvalidateVisual();
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Watermark == null || !string.IsNullOrEmpty(Text) || IsKeyboardFocused)
                return;
            var text = new FormattedText(Watermark.ToString(), System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Gray,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(text, new Point(Padding.Left + BorderThickness.Left + 2, Padding.Top + BorderThickness.Top + 1));
        }
    }
}
