using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LorleVia.Controls
{
    /// <summary>
    /// This popup stays fixed in place, with its click-through-able child aligned to its PlacementTarget.
    /// This is to create the effect that the Popup control moves sync'd to the Thumb.
    /// 
    /// It's intended to be a child of PlacementTarget, so that it is  moved along with its PlacementTarget.
    /// If any Popup ancestors are present, there could be rendering glitches.
    /// </summary>
    public class PopupSliderLabel : Popup
    {
        public bool IsShown
        {
            get { return (bool)GetValue(IsShownProperty); }
            set { SetValue(IsShownProperty, value); }
        }
        public static readonly DependencyProperty IsShownProperty =
            DependencyProperty.Register("IsShown", typeof (bool), typeof (PopupSliderLabel),
                new PropertyMetadata(false, IsOpenChangedCallback));

        /// <summary>
        /// The net offset is zero, but changing it makes the popup recompute its position. The
        /// label then re-aligns with the thumb each time the cursor is queried over the target.
        /// </summary>
        private void OnPlacementTargetQueryCursor(object sender, QueryCursorEventArgs e)
        {
            this.HorizontalOffset += 0.1;
            this.HorizontalOffset += -0.1;
        }

        /// <summary>
        /// The callback runs only on a real change, so each subscribe is paired with one
        /// unsubscribe. PlacementTarget must be set before IsShown changes.
        /// </summary>
        private static void IsOpenChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            PopupSliderLabel popup = (PopupSliderLabel) dependencyObject;

            UIElement placementTarget = popup.PlacementTarget;

            if ((bool) args.NewValue == true)
            {
                popup.IsOpen = true;
                placementTarget.QueryCursor += popup.OnPlacementTargetQueryCursor;
            }
            else
            {
                popup.IsOpen = false;
                placementTarget.QueryCursor -= popup.OnPlacementTargetQueryCursor;

            }
        }

        /// <summary>
        /// Show and Hide set IsOpen directly and leave IsShown unchanged, so they do not attach or
        /// detach the QueryCursor handler.
        /// </summary>
        public void Show()
        {
            this.IsOpen = true;
        }

        public void Hide()
        {
            this.IsOpen = false;
        }
    }
}
