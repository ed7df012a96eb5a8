/*
 * Draws five 11x11 star outlines 15 units apart and fills the first Rating of them with
 * Foreground. The render size is cached on every size change so that later renders can clip to it.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace LorleVia.Controls
{
    public class StarsRating : Control
    {
        public static readonly DependencyProperty RatingProperty = DependencyProperty.Register("Rating", typeof(short),
                                                                                               typeof(StarsRating));

        private static string StarPath = "M 5.5,0 L 4,4 L 0,4 L 3,7 L 2,11 L 5.5,9 L 5.5,9 L 9,11 L 8,7 L 11,4 L 7,4 L 5.5,0";
        private SizeChangedInfo _sizeInfo;


        #region Methods

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            const int margin = 15;

            if (_sizeInfo != null)
            {
                // The clip is at least 15 units tall, so a shorter control still shows whole
                // stars. Before the first size change there is no clip at all.
                var h = System.Math.Max(_sizeInfo.NewSize.Height, 15);
                drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, _sizeInfo.NewSize.Width, h)));
            }

            for (int i = 0; i < 5; i++)
            {
                // Stars start at x = 0, 15, 30, 45 and 60, so the row spans 71 units.
                int x = margin * i;

                var geometry = Geometry.Parse(StarPath).Clone();

                geometry.Transform = new TranslateTransform
                                         {
                                             X = x
                                         };

                // Rating 3 fills stars 0 to 2. Zero or a negative value fills none, and 5 or more
                // fills all five.
                if (i < Rating)
                    drawingContext.DrawGeometry(Foreground, new Pen(Foreground, 1), geometry);
                else
                    drawingContext.DrawGeometry(new SolidColorBrush(Colors.Transparent), new Pen(Foreground, 1),
                                                geometry);
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            _sizeInfo = sizeInfo;
            base.OnRenderSizeChanged(sizeInfo);
        }

        #endregion

        #region Properties

        public short Rating
        {
            get { return (short)GetValue(RatingProperty); }
            set { SetValue(RatingProperty, value); }
        }

        #endregion
    }
}
