/*
 * Adds drag-rectangle selection to a ListBox through the attached Enabled property. Turning
 * Enabled on creates one helper per ListBox, kept in a static dictionary; once the ListBox is
 * loaded, the helper finds its ScrollContentPresenter and wires mouse handlers, an adorner that
 * draws the rectangle, an auto-scroller and an item selector. A left press inside the content area
 * captures the mouse and starts a selection; each move updates the end point, may scroll the view,
 * and reselects the item containers under the rectangle; release stops it. Scroll offsets gathered
 * by AutoScroller shift the start point so the rectangle stays anchored to the content while the
 * view scrolls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace LorleVia
{
    public class DragSelectionHelper
    {
        /// <summary>
        /// Defaults to false; every change of value is routed to IsEnabledChangedCallback.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(DragSelectionHelper),
            new UIPropertyMetadata(false, IsEnabledChangedCallback));

        /// <summary>
        /// Entries are removed when Enabled is set back to false or the ListBox is unloaded, and
        /// added again when it loads while still enabled. Until then the dictionary keeps the
        /// ListBox and its helper reachable.
        /// </summary>
        static readonly Dictionary<ListBox, DragSelectionHelper> attachedControls = new Dictionary<ListBox, DragSelectionHelper>();
        readonly ListBox listBox;
        ScrollContentPresenter scrollContent;
        AutoScroller autoScroller;
        ItemsControlSelector selector;
        SelectionAdorner selectionRect;
        /// <summary>
        /// True from a successful capture on press until release or unload; move and release
        /// handlers do nothing while it is false.
        /// </summary>
        bool mouseCaptured;
        /// <summary>
        /// Drag anchor, in ScrollContentPresenter coordinates as it was when the press happened.
        /// </summary>
        Point start;
        /// <summary>
        /// Current pointer position in ScrollContentPresenter coordinates; it can lie outside the
        /// presenter, which is what triggers auto-scrolling.
        /// </summary>
        Point end;

        /// <summary>
        /// Register can fail before the template is applied because no ScrollContentPresenter
        /// exists yet; in that case the Loaded handler keeps retrying.
        /// </summary>
        DragSelectionHelper(ListBox listBox)
        {
            this.listBox = listBox;
            this.listBox.Unloaded += OnListBoxUnloaded;
            if (this.listBox.IsLoaded)
            {
                Register();
            }
            else
            {
                this.listBox.Loaded += OnListBoxLoaded;
            }
        }

        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }

        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }

        /// <summary>
        /// Only ListBox targets are handled. Single mode is raised to Extended because a rectangle
        /// can cover several items at once.
        /// </summary>
        static void IsEnabledChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ListBox;
            if (control != null)
            {
                if ((bool)e.NewValue)
                {
                    if (control.SelectionMode == SelectionMode.Single)
                    {
                        control.SelectionMode = SelectionMode.Extended;
                    }
                    attachedControls.Add(control, new DragSelectionHelper(control));
                }
                else
                {
                    DragSelectionHelper value;
                    if (attachedControls.TryGetValue(control, out value))
                    {
                        attachedControls.Remove(control);
                        value.UnRegister();
                    }
                }
            }
        }

        /// <summary>
        /// Breadth-first search of the visual tree, starting with the reference itself, so the
        /// match nearest the root wins; returns null when nothing matches, for example before the
        /// template is applied.
        /// </summary>
        static T FindChild<T>(DependencyObject reference) where T : class
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(reference);
            while (queue.Count > 0)
            {
                var r = queue.Dequeue();
                var t = r as T;
                if (t != null)
                {
                    return t;
                }

                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(r); i++)
                {
                    queue.Enqueue(VisualTreeHelper.GetChild(r, i));
                }
            }
            return default(T);
        }

        /// <summary>
        /// Returns false and wires nothing when no ScrollContentPresenter is found. The Preview
        /// events let this helper see a press before the items handle it, and the adorner goes on
        /// the presenter's own adorner layer so the rectangle is drawn in presenter coordinates.
        /// </summary>
        bool Register()
        {
            scrollContent = FindChild<ScrollContentPresenter>(listBox);
            if (scrollContent != null)
            {
                this.autoScroller = new AutoScroller(listBox);
                this.autoScroller.OffsetChanged += this.OnOffsetChanged;
                this.selectionRect = new SelectionAdorner(scrollContent);
                this.scrollContent.AdornerLayer.Add(this.selectionRect);
                this.selector = new ItemsControlSelector(listBox);
                this.listBox.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                this.listBox.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;
                this.listBox.MouseMove += OnMouseMove;
            }
            return scrollContent != null;
        }

        /// <summary>
        /// Stops the selection first, so the adorner is hidden and the auto-scroll timer is halted,
        /// before the handlers and the adorner are detached.
        /// </summary>
        void UnRegister()
        {
            StopSelection();
            this.listBox.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            this.listBox.PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;
            this.listBox.MouseMove -= OnMouseMove;
            this.listBox.Unloaded -= OnListBoxUnloaded;
            this.scrollContent.AdornerLayer.Remove(this.selectionRect);
            this.autoScroller.UnRegister();
        }

        /// <summary>
        /// A non-null autoScroller shows that Register succeeded, so only then is there wiring to
        /// undo. Removing and then adding OnListBoxReloaded keeps a single subscription even after
        /// repeated unloads, and because that handler is static it does not keep this helper alive.
        /// </summary>
        void OnListBoxUnloaded(object sender, RoutedEventArgs e)
        {
            this.listBox.Unloaded -= OnListBoxUnloaded;
            this.listBox.Loaded -= OnListBoxLoaded;
            attachedControls.Remove(this.listBox);
            if (this.autoScroller != null)
            {
                this.mouseCaptured = false;
                UnRegister();
            }
            this.listBox.Loaded -= OnListBoxReloaded;
            this.listBox.Loaded += OnListBoxReloaded;
        }

        /// <summary>
        /// Builds a fresh helper only if Enabled is still true and the property callback has not
        /// already added one for this control.
        /// </summary>
        static void OnListBoxReloaded(object sender, RoutedEventArgs e)
        {
            var control = (ListBox)sender;
            control.Loaded -= OnListBoxReloaded;
            if (GetEnabled(control) && !attachedControls.ContainsKey(control))
            {
                attachedControls.Add(control, new DragSelectionHelper(control));
            }
        }

        /// <summary>
        /// Stays subscribed, and retries on every Loaded, until a ScrollContentPresenter is found.
        /// </summary>
        void OnListBoxLoaded(object sender, EventArgs e)
        {
            if (Register())
            {
                this.listBox.Loaded -= OnListBoxLoaded;
            }
        }

        /// <summary>
        /// While the view scrolls during a drag, the selector's previous area is shifted by the
        /// same amount so that deselection compares against where the old rectangle now sits.
        /// </summary>
        void OnOffsetChanged(object sender, OffsetChangedEventArgs e)
        {
            this.selector.Scroll(e.HorizontalChange, e.VerticalChange);
            UpdateSelection();
        }

        /// <summary>
        /// Releasing ends the drag but keeps whatever items it selected.
        /// </summary>
        void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.mouseCaptured)
            {
                this.mouseCaptured = false;
                this.scrollContent.ReleaseMouseCapture();
                StopSelection();
            }
        }

        void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseCaptured)
            {
                end = e.GetPosition(scrollContent);
                autoScroller.Update(end);
                UpdateSelection();
            }
        }

        /// <summary>
        /// Only presses strictly inside the presenter start a drag, so a press on the scrollbars
        /// does nothing here; for example, p.X equal to ActualWidth is excluded.
        /// </summary>
        void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var p = e.GetPosition(scrollContent);
            if (0 <= p.X && p.X < scrollContent.ActualWidth && 0 <= p.Y && p.Y < scrollContent.ActualHeight)
            {
                mouseCaptured = TryCaptureMouse(e);
                if (mouseCaptured)
                {
                    StartSelection(p);
                }
            }
        }

        /// <summary>
        /// The press is re-raised as MouseDown on the element under the pointer, so the item still
        /// gets its normal click handling. The drag goes on only if, after that, the ListBox itself
        /// holds capture; otherwise the press is left to whatever took capture. If nothing is hit,
        /// for example on empty space, the presenter captures the mouse directly.
        /// </summary>
        bool TryCaptureMouse(MouseButtonEventArgs e)
        {
            var p = e.GetPosition(this.scrollContent);
            var element = this.scrollContent.InputHitTest(p) as UIElement;
            if (element != null)
            {
                var args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, MouseButton.Left, e.StylusDevice)
                {
                    RoutedEvent = Mouse.MouseDownEvent,
                    Source = e.Source
                };
                element.RaiseEvent(args);
                if (!ReferenceEquals(Mouse.Captured, this.listBox))
                {
                    return false;
                }
            }
            return this.scrollContent.CaptureMouse();
        }

        /// <summary>
        /// Setting AutoScroller.IsEnabled to false also stops its timer and zeroes the gathered
        /// offset.
        /// </summary>
        void StopSelection()
        {
            this.selectionRect.IsEnabled = false;
            this.autoScroller.IsEnabled = false;
        }

        /// <summary>
        /// Without Ctrl or Shift the existing selection is cleared first; with either one, the drag
        /// adds to it. The selector is reset so an earlier drag's area cannot deselect anything,
        /// and the first update uses a zero-size rectangle at the press point.
        /// </summary>
        void StartSelection(Point location)
        {
            listBox.Focus();
            start = end = location;
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0 && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
            {
                this.listBox.SelectedItems.Clear();
            }
            this.selector.Reset();
            UpdateSelection();
            this.selectionRect.IsEnabled = true;
            this.autoScroller.IsEnabled = true;
        }

        /// <summary>
        /// The start point is moved by the scroll offset gathered so far. Example: start (10, 100)
        /// after the content scrolled down 40 pixels becomes (10, 60); with end (50, 20) the
        /// rectangle is x 10, y 20, width 40, height 40. It is then mapped into ListBox
        /// coordinates, because the selector measures items relative to the ListBox.
        /// </summary>
        void UpdateSelection()
        {
            var extra = autoScroller.TranslatePoint(start);
            var x1 = Math.Min(extra.X, end.X);
            var y1 = Math.Min(extra.Y, end.Y);
            var x2 = Math.Abs(end.X - extra.X);
            var y2 = Math.Abs(end.Y - extra.Y);
            var rect = new Rect(x1, y1, x2, y2);
            this.selectionRect.SelectionArea = rect;
            var topLeft = scrollContent.TranslatePoint(rect.TopLeft, listBox);
            var bottomRight = scrollContent.TranslatePoint(rect.BottomRight, listBox);
            selector.UpdateSelection(new Rect(topLeft, bottomRight));
        }

        /// <summary>
        /// Carries one scroll step's change in pixels, or in the ScrollViewer's own units for the
        /// horizontal axis.
        /// </summary>
        sealed class OffsetChangedEventArgs : EventArgs
        {
            readonly double horizontal;
            readonly double vertical;

            internal OffsetChangedEventArgs(double horizontal, double vertical)
            {
                this.horizontal = horizontal;
                this.vertical = vertical;
            }

            public double HorizontalChange { get { return horizontal; } }

            public double VerticalChange { get { return vertical; } }
        }

        /// <summary>
        /// Tracks how far the content has scrolled since the drag began and, while the pointer is
        /// beyond an edge, keeps scrolling one line per timer tick.
        /// </summary>
        sealed class AutoScroller
        {
            readonly ItemsControl itemsControl;
            readonly ScrollViewer scrollViewer;
            readonly ScrollContentPresenter scrollContent;
            readonly DispatcherTimer autoScroll = new DispatcherTimer();
            bool isEnabled;
            Point offset;
            Point mouse;

            public AutoScroller(ItemsControl itemsControl)
            {
                if (itemsControl == null)
                {
                    throw new ArgumentNullException("itemsControl");
                }
                this.itemsControl = itemsControl;
                this.scrollViewer = FindChild<ScrollViewer>(itemsControl);
                this.scrollViewer.ScrollChanged += OnScrollChanged;
                this.scrollContent = FindChild<ScrollContentPresenter>(scrollViewer);
                this.autoScroll.Tick += delegate { PreformScroll(); };
                this.autoScroll.Interval = TimeSpan.FromMilliseconds(GetRepeatRate());
            }

            public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

            /// <summary>
            /// Any change of value stops the repeat timer and zeroes the offset, so each drag
            /// starts measuring from zero.
            /// </summary>
            public bool IsEnabled
            {
                get { return isEnabled; }
                set
                {
                    if (isEnabled != value)
                    {
                        isEnabled = value;
                        autoScroll.IsEnabled = false;
                        offset = new Point();
                    }
                }
            }

            /// <summary>
            /// The interval follows the keyboard repeat speed setting: a speed of 0 gives 400 ms
            /// and a speed of 31 gives 400 - 367 = 33 ms.
            /// </summary>
            static int GetRepeatRate()
            {
                return 400 - (int)(SystemParameters.KeyboardSpeed * 11.838709677419354);
            }

            public Point TranslatePoint(Point point)
            {
                return new Point(point.X - this.offset.X, point.Y - this.offset.Y);
            }

            /// <summary>
            /// Sums the height plus the top and bottom margin of each realized container from
            /// startIndex up to, but not including, endIndex; containers that are not generated add
            /// nothing, and equal indices give 0.
            /// </summary>
            double CalculateOffset(int startIndex, int endIndex)
            {
                double value = 0;
                for (var i = startIndex; i != endIndex; i++)
                {
                    var element = itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as FrameworkElement;
                    if (element != null)
                    {
                        value += element.ActualHeight;
                        value += element.Margin.Top + element.Margin.Bottom;
                    }
                }
                return value;
            }

            public void UnRegister()
            {
                this.scrollViewer.ScrollChanged -= OnScrollChanged;
            }

            /// <summary>
            /// Only counts scrolling while a drag is active. With CanContentScroll the vertical
            /// offsets are item indices, not pixels, so the change is turned into pixels by summing
            /// the heights of the items scrolled past. Example: the offset moves from 3 to 5, so
            /// items 3 and 4 are summed; moving from 5 to 3 sums the same items and negates the
            /// result.
            /// </summary>
            void OnScrollChanged(object sender, ScrollChangedEventArgs e)
            {
                if (IsEnabled)
                {
                    var horizontalChange = e.HorizontalChange;
                    var verticalChange = e.VerticalChange;
                    if (scrollViewer.CanContentScroll)
                    {
                        if (e.VerticalChange < 0)
                        {
                            var from = (int)e.VerticalOffset;
                            var to = (int)(e.VerticalOffset - e.VerticalChange);
                            verticalChange = -CalculateOffset(from, to);
                        }
                        else
                        {
                            var from = (int)(e.VerticalOffset - e.VerticalChange);
                            var to = (int)e.VerticalOffset;
                            verticalChange = CalculateOffset(from, to);
                        }
                    }
                    offset.X += horizontalChange;
                    offset.Y += verticalChange;
                    var handler = OffsetChanged;
                    if (handler != null)
                    {
                        handler(this, new OffsetChangedEventArgs(horizontalChange, verticalChange));
                    }
                }
            }

            /// <summary>
            /// When the timer is idle, the first move past an edge scrolls at once; while the timer
            /// runs, each tick uses the latest stored position.
            /// </summary>
            public void Update(Point mouse)
            {
                this.mouse = mouse;
                if (!autoScroll.IsEnabled)
                {
                    PreformScroll();
                }
            }

            /// <summary>
            /// Scrolls at most one line per axis per call. The timer keeps running only while some
            /// scroll happened, so it stops by itself once the pointer is back inside.
            /// </summary>
            void PreformScroll()
            {
                var scroll = false;
                if (mouse.X > scrollContent.ActualWidth)
                {
                    scrollViewer.LineRight();
                    scroll = true;
                }
                else if (mouse.X < 0)
                {
                    scrollViewer.LineLeft();
                    scroll = true;
                }
                if (mouse.Y > scrollContent.ActualHeight)
                {
                    scrollViewer.LineDown();
                    scroll = true;
                }
                else if (mouse.Y < 0)
                {
                    scrollViewer.LineUp();
                    scroll = true;
                }
                autoScroll.IsEnabled = scroll;
            }
        }

        /// <summary>
        /// Selects the realized containers that touch the current area and deselects those that
        /// touched only the previous area, so items selected before the drag that were never
        /// covered, for example Ctrl-selected ones, keep their state.
        /// </summary>
        sealed class ItemsControlSelector
        {
            readonly ItemsControl itemsControl;
            Rect previousArea;

            public ItemsControlSelector(ItemsControl itemsControl)
            {
                if (itemsControl == null)
                {
                    throw new ArgumentNullException("itemsControl");
                }
                this.itemsControl = itemsControl;
            }

            public void Reset()
            {
                previousArea = new Rect();
            }

            /// <summary>
            /// Moves the remembered area opposite to the content scroll so it stays in the current
            /// coordinate space.
            /// </summary>
            public void Scroll(double x, double y)
            {
                this.previousArea.Offset(-x, -y);
            }

            /// <summary>
            /// Item bounds are taken in ItemsControl coordinates to match the area; virtualized
            /// items without a container are skipped.
            /// </summary>
            public void UpdateSelection(Rect area)
            {
                for (var i = 0; i < itemsControl.Items.Count; i++)
                {
                    FrameworkElement element = itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as FrameworkElement;
                    if (element != null)
                    {
                        var topLeft = element.TranslatePoint(new Point(0, 0), itemsControl);
                        var rect = new Rect(topLeft.X, topLeft.Y, element.ActualWidth, element.ActualHeight);
                        if (rect.IntersectsWith(area))
                        {
                            Selector.SetIsSelected(element, true);
                        }
                        else if (rect.IntersectsWith(previousArea))
                        {
                            Selector.SetIsSelected(element, false);
                        }
                    }
                }
                previousArea = area;
            }
        }

        /// <summary>
        /// Hidden from hit testing so it never takes the mouse away from the ListBox; it redraws
        /// whenever IsEnabled or the area changes and draws only while enabled.
        /// </summary>
        sealed class SelectionAdorner : Adorner
        {
            Rect selectionRect;

            public SelectionAdorner(UIElement parent) : base(parent)
            {
                this.IsHitTestVisible = false;
                this.IsEnabledChanged += delegate { this.InvalidateVisual(); };
            }

            public Rect SelectionArea
            {
                get { return selectionRect; }
                set
                {
                    selectionRect = value;
                    InvalidateVisual();
                }
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                base.OnRender(drawingContext);
                if (this.IsEnabled)
                {
                    // The half-pixel guidelines snap the 1-pixel border to device pixels so it
                    // renders sharp.
                    var xGuideline = new[] { SelectionArea.Left + 0.5, SelectionArea.Right + 0.5 };
                    var yGuideline = new[] { SelectionArea.Top + 0.5, SelectionArea.Bottom + 0.5 };
                    drawingContext.PushGuidelineSet(new GuidelineSet(xGuideline, yGuideline));
                    // The system brush is frozen, so it is cloned before its opacity is set to 0.4
                    // for the translucent fill.
                    var fillBrush = SystemColors.HighlightBrush.Clone();
                    fillBrush.Opacity = 0.4;
                    drawingContext.DrawRectangle(fillBrush, new Pen(SystemColors.HighlightBrush, 1), SelectionArea);
                }
            }
        }
    }
}
