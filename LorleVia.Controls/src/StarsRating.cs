/*
 * Draws a row of five star outlines and fills the first Rating of them with the Foreground brush.
 */
namespace LorleVia.Controls
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  public class StarsRating : Control
  {
    static string StarPath = "M 5.5,0 L 4,4 L 0,4 L 3,7 L 2,11 L 5.5,9 L 5.5,9 L 9,11 L 8,7 L 11,4 L 7,4 L 5.5,0";
    public static readonly DependencyProperty RatingProperty = DependencyProperty.Register("Rating", typeof(short), typeof(StarsRating));

    SizeChangedInfo _sizeInfo;

    /// <summary>
    /// Stars are 11 units wide and placed every 15 units, at x = 0, 15, 30, 45 and 60. With Rating
    /// 3, stars 0 to 2 are filled and the rest are outlined; zero or a negative value fills none,
    /// and 5 or more fills all. Once a size is known, drawing is clipped to the control's width and
    /// to a height of at least 15 units.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      base.OnRender(drawingContext);
      int width = 15;

      if (_sizeInfo != null)
      {
        var newSize = _sizeInfo.NewSize;
        double height = (newSize.Height > width) ? newSize.Height : width;
        drawingContext.PushClip(new RectangleGeometry(new Rect(0, 0, _sizeInfo.NewSize.Width, height)));
      }

      for (int i = 0; i < 5; i++)
      {
        int offset = width * i;
        Geometry translatedStar = Geometry.Parse(StarPath);
        Geometry clone = translatedStar.Clone();

        clone.Transform = new TranslateTransform { X = offset };
        
        if (i < Rating)
          drawingContext.DrawGeometry(Foreground, new Pen(Foreground,1), clone);
        else
        drawingContext.DrawGeometry(new SolidColorBrush(System.Windows.Media.Colors.Transparent), new Pen(Foreground, 1), clone);
      }
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) 
    {
      _sizeInfo = sizeInfo;
      base.OnRenderSizeChanged(sizeInfo);
    }

    public short Rating    
    {
      get { return (short)GetValue(RatingProperty);}
      set { SetValue(RatingProperty, value); }
    }
  }
}
