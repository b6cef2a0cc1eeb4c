/*
 * Lets the user edit a collection of integer dimming points with the mouse, on a grid from 0 to
 * XMax by 0 to YMax. Pointer positions are mapped to grid values relative to ThisSeries, and grid
 * values are mapped back to pixels to move the system cursor and to place a popup showing "X:Y".
 * Shift-click adds a point made by DimmingPointFactory, Ctrl-click deletes the nearest point, and
 * a plain click selects it. Moving with the left button down drags the selected point, and moving
 * without it previews the nearest point. SelectedDimmingPoint is the shared state: its setter
 * highlights the chart data point, shows the popup and raises PointSelected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Toolkit.WPF.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    ///     DimmingChart
    /// </summary>
    public partial class DimmingChart
    {
        #region Dependency Property

        /// <summary>
        /// Defaults to null. SearchNearPoint then finds nothing, but Shift-click adding, GetOffSetX
        /// and RemoveSelectedPoint dereference it, so it must be set before those run.
        /// </summary>
        public static readonly DependencyProperty DimmingPointsSourceProperty =
            DependencyProperty.Register("DimmingPointsSource", typeof (IDimmingPointColl), typeof (DimmingChart),
                new PropertyMetadata(null));

        public IDimmingPointColl DimmingPointsSource
        {
            get { return (IDimmingPointColl) GetValue(DimmingPointsSourceProperty); }
            set
            {
                // The point limit is checked only in this CLR setter, so a binding or a direct
                // SetValue stores the collection without it. Null is accepted, and a count equal
                // to MaxPoints is allowed.
                if (value != null && value.Count > MaxPoints)
                    throw new InternalBufferOverflowException("Too many points for Dimming Chart!!");

                SetValue(DimmingPointsSourceProperty, value);
            }
        }

        /// <summary>
        /// Raised from the SelectedDimmingPoint setter on every non-null assignment, even of the
        /// same point again. The args carry a null old value and, as the new value, a KeyValuePair
        /// of the point's X and Y rather than the point itself.
        /// </summary>
        public event PropertyChangedCallback PointSelected;

        public static readonly DependencyProperty SelectedDimmingPointProperty =
            DependencyProperty.Register("SelectedDimmingPoint", typeof (IDimmingPoint), typeof (DimmingChart),
                new PropertyMetadata(null));

        public IDimmingPoint SelectedDimmingPoint
        {
            get { return (IDimmingPoint) GetValue(SelectedDimmingPointProperty); }
            set
            {
                // Storing null only clears the value: it raises no event and leaves the earlier
                // chart highlight and popup as they are.
                SetValue(SelectedDimmingPointProperty, value);
                if (value == null) return;
                // Highlights the chart data point at these coordinates and opens the popup there
                // before listeners are told.
                SetPointSelected(value.X, value.Y);
                if (PointSelected != null)
                    PointSelected(this,
                        new DependencyPropertyChangedEventArgs(SelectedDimmingPointProperty, null,
                            new KeyValuePair<int, int>(value.X, value.Y)));
            }
        }

        /// <summary>
        /// Read only by Shift-click in ManipulatePoint to create the point to insert, so it must be
        /// set before that.
        /// </summary>
        public static readonly DependencyProperty DimmingPointFactoryProperty =
            DependencyProperty.Register("DimmingPointFactory", typeof (IDimmingPointFactory), typeof (DimmingChart),
                new PropertyMetadata(null));
        public IDimmingPointFactory DimmingPointFactory
        {
            get { return (IDimmingPointFactory)GetValue(DimmingPointFactoryProperty); }
            set  { SetValue(DimmingPointFactoryProperty, value); }
        }

        /// <summary>
        /// Upper X value of the grid: MousePoint2DimmingValue scales pointer X by it and
        /// DimmingValue2MousePoint divides by it. The constructor sets 255.
        /// </summary>
        public static readonly DependencyProperty XMaxProperty =
            DependencyProperty.Register("XMax", typeof (int), typeof (DimmingChart), new PropertyMetadata(0));

        public int XMax
        {
            get { return (int) GetValue(XMaxProperty); }
            set { SetValue(XMaxProperty, value); }
        }

        /// <summary>
        /// Upper Y value of the grid, used like XMax and also as the flip point for the top-left
        /// pixel origin. The constructor sets 255.
        /// </summary>
        public static readonly DependencyProperty YMaxProperty =
            DependencyProperty.Register("YMax", typeof (int), typeof (DimmingChart), new PropertyMetadata(0));

        public int YMax
        {
            get { return (int) GetValue(YMaxProperty); }
            set { SetValue(YMaxProperty, value); }
        }

        /// <summary>
        /// When true, a plain click moves the system cursor onto the picked point, but only if that
        /// point is at least 5 grid units from the click.
        /// </summary>
        public static readonly DependencyProperty AutoStickMouseWhileClickProperty =
            DependencyProperty.Register("AutoStickMouseWhileClick", typeof (bool), typeof (DimmingChart),
                new PropertyMetadata(false));

        public bool AutoStickMouseWhileClick
        {
            get { return (bool) GetValue(AutoStickMouseWhileClickProperty); }
            set { SetValue(AutoStickMouseWhileClickProperty, value); }
        }

        /// <summary>
        /// When true, hovering into range of a point moves the system cursor onto it.
        /// </summary>
        public static readonly DependencyProperty AutoStickMouseWhileMoveProperty =
            DependencyProperty.Register("AutoStickMouseWhileMove", typeof (bool), typeof (DimmingChart),
                new PropertyMetadata(false));

        public bool AutoStickMouseWhileMove
        {
            get { return (bool) GetValue(AutoStickMouseWhileMoveProperty); }
            set { SetValue(AutoStickMouseWhileMoveProperty, value); }
        }

        /// <summary>
        /// Checked by Ctrl-click deletion and by the RemovePoint handler; RemoveSelectedPoint
        /// itself does not check it.
        /// </summary>
        public static readonly DependencyProperty AllowDeletePointProperty =
            DependencyProperty.Register("AllowDeletePoint", typeof (bool), typeof (DimmingChart),
                new PropertyMetadata(false));

        public bool AllowDeletePoint
        {
            get { return (bool) GetValue(AllowDeletePointProperty); }
            set { SetValue(AllowDeletePointProperty, value); }
        }

        public static readonly DependencyProperty AutoCatchRadiusProperty =
            DependencyProperty.Register("AutoCatchRadius", typeof (double), typeof (DimmingChart),
                new PropertyMetadata(0D));

        /// <summary>
        /// Backed by the property registered as "AutoCatchRadius", so XAML bindings and styles must
        /// use that name. It is the largest grid distance at which a click still picks a point; the
        /// constructor makes it unbounded.
        /// </summary>
        public double MouseClickCatchRadius
        {
            get { return (double) GetValue(AutoCatchRadiusProperty); }
            set { SetValue(AutoCatchRadiusProperty, value); }
        }

        public static readonly DependencyProperty MouseMoveStickRadiusProperty =
            DependencyProperty.Register("MouseMoveStickRadius", typeof (double), typeof (DimmingChart),
                new PropertyMetadata(0D));

        /// <summary>
        /// Largest grid distance at which hovering picks a point. The constructor sets 5, the same
        /// value as the fixed threshold at which MovePoint closes the popup.
        /// </summary>
        public double MouseMoveStickRadius
        {
            get { return (double) GetValue(MouseMoveStickRadiusProperty); }
            set { SetValue(MouseMoveStickRadiusProperty, value); }
        }

        public static readonly DependencyProperty MonotonousProperty =
            DependencyProperty.Register("Monotonous", typeof (bool), typeof (DimmingChart), new PropertyMetadata(false));

        public bool Monotonous
        {
            get { return (bool) GetValue(MonotonousProperty); }
            set { SetValue(MonotonousProperty, value); }
        }

        public static readonly DependencyProperty MaxPointsProperty =
            DependencyProperty.Register("MaxPoints", typeof (int), typeof (DimmingChart), new PropertyMetadata(0));

        public int MaxPoints
        {
            get { return (int) GetValue(MaxPointsProperty); }
            set
            {
                // The new limit is stored before the check. It therefore stays in effect even when
                // the current source already holds more points and the exception is thrown.
                SetValue(MaxPointsProperty, value);
                if (DimmingPointsSource != null && value < DimmingPointsSource.Count)
                    throw new InternalBufferOverflowException("Too many points for Dimming Chart!!");
            }
        }

        #endregion

        private int _leftEdge;
        private int _rightEdge;
        private int _topEdge;
        private int _bottomEdge;
        /// <summary>
        /// Distance from the pointer to the nearest point found by the previous mouse move, or
        /// double.MaxValue when none was in range. MovePoint shows the popup only when a move
        /// brings this distance down.
        /// </summary>
        private double _currentMinRadius;

        public DimmingChart()
        {
            InitializeComponent();
            // The defaults give a 0 to 255 grid, no point limit, a click radius with no bound so
            // any click picks the nearest point, a 5-unit hover radius, and cursor sticking on
            // both click and hover.
            XMax = 255;
            YMax = 255;
            MaxPoints = int.MaxValue;
            AutoStickMouseWhileClick = true;
            MouseClickCatchRadius = double.MaxValue;
            AutoStickMouseWhileMove = true;
            AllowDeletePoint = true;
            MouseMoveStickRadius = 5;
            Monotonous = true;
            SelectedDimmingPoint = null;

            _topEdge = YMax + 1;
            _rightEdge = XMax + 1;
            _bottomEdge = -1;
            _leftEdge = -1;
            // Starts with no point in range, so the first hover that comes within range counts as
            // getting closer.
            _currentMinRadius = double.MaxValue;
        }

        /// <summary>
        ///     remove the selected point if allowed or not selected nothing will be done
        /// </summary>
        public void RemoveSelectedPoint()
        {
            if (SelectedDimmingPoint == null) return;
            // The source collection may refuse the removal (MonotonousDimmingPointCollection keeps
            // its end points). The selection is cleared and the popup closed either way.
            DimmingPointsSource.RemovePoint(SelectedDimmingPoint);
            SelectedDimmingPoint = null;
            PopUpWindow.IsOpen = false;
        }

        /// <summary>
        ///     origin in top-left
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void SetPointSelected(int X, int Y)
        {
            // Highlights the first data point whose Y equals the given Y and whose X equals X unless X
            // is -1, or whose X equals X when Y is -1, then opens the popup there. Earlier highlights
            // are not cleared. With no match the popup shows 0:0.
            var tmpDataPoints = ThisSeries.DataPoints;
            var currentX = 0;
            var currentY = 0;
            foreach (DataPoint dp in tmpDataPoints)
            {
                if (Y == -1)
                {
                    // Chart values are unboxed straight to int, so the series must hold int values
                    // or the cast throws.
                    if ((int) dp.IndependentValue != X) continue;
                    dp.IsSelected = true;
                    currentY = (int) dp.DependentValue;
                    currentX = X;
                    break;
                }
                if ((int) dp.DependentValue != Y || (X != -1 && (int) dp.IndependentValue != X)) continue;
                dp.IsSelected = true;
                currentX = (int) dp.IndependentValue;
                currentY = Y;
                break;
            }
            ShowPopUp(currentX, currentY);
        }

        private void ManipulatePoint(object sender, MouseButtonEventArgs e)
        {
            /*** 1. get Mouse canvas point2D
             * 2. if mouse shift pressed , add one more point on this position
             * 3. if mouse ctrl pressed , delete the nearest point
             * 4. otherwise select the nearest point and auto stick mouse on it
             ***/
            int currentX, currentY;
            // Grid coordinates of the pointer, clamped below at 0 only.
            MousePoint2DimmingValue(out currentX, out currentY);

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                // At the limit, Shift-click is ignored without any feedback.
                if (DimmingPointsSource.Count >= MaxPoints) return;
                // Moves X right past points already at that X, so the new point gets an X of its
                // own.
                currentX = GetOffSetX(currentX);
                var tmpDimmingPoint = DimmingPointFactory.CreateInstance();
                tmpDimmingPoint.X = currentX;
                tmpDimmingPoint.Y = currentY;
                // With MonotonousDimmingPointCollection, AddPoint links the point to its
                // neighbours, and those links can clamp its X and Y, so the selected point may sit
                // away from the click.
                DimmingPointsSource.AddPoint(tmpDimmingPoint);
                SelectedDimmingPoint = tmpDimmingPoint;
                return;
            }

            IDimmingPoint closestPoint;
            double stickRadius;
            //search the nearest point, skipping the first one
            SearchNearPoint(true, MouseClickCatchRadius, currentX, currentY, out closestPoint, out stickRadius);

            if (closestPoint == null) return; //no nearest point found ,return  
            // Ctrl-click selects the point and then deletes it through RemoveSelectedPoint, which
            // clears the selection again.
            if (AllowDeletePoint && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                SelectedDimmingPoint = closestPoint;
                RemoveSelectedPoint();
                return;
            }
            // stickRadius is measured in grid units, not pixels; a click within 5 units of the
            // point leaves the cursor where it is.
            if (AutoStickMouseWhileClick && stickRadius >= 5)
                MoveCursorTo(closestPoint.X, closestPoint.Y); //have a minimal radius
            // Selecting highlights the chart point, opens its popup and raises PointSelected.
            SelectedDimmingPoint = closestPoint;
        }

        /// <summary>
        /// Maps the pointer to grid values with Y flipped so that the bottom edge is 0. Example:
        /// with XMax 255, a series 510 px wide and pointer X 100, the result is 100*255/510 = 50;
        /// with YMax 255, height 255 and pointer Y 0, the result is 255. Convert.ToInt32 rounds
        /// halves to even. Positions right of or above the series give values over XMax or YMax.
        /// With zero size before layout, the division gives an infinity or NaN, which
        /// Convert.ToInt32 rejects with an OverflowException.
        /// </summary>
        private void MousePoint2DimmingValue(out int x, out int y)
        {
            var pos = Mouse.GetPosition(ThisSeries); //the position relative to the series
            var xCount = Math.Abs(XMax);
            var yCount = Math.Abs(YMax);
            var width = ThisSeries.ActualWidth;
            var height = ThisSeries.ActualHeight;
            x = Convert.ToInt32(pos.X*xCount/width);
            if (x < 0) x = 0;
            y = Convert.ToInt32(YMax - yCount*pos.Y/height); //origin in top-left
            if (y < 0) y = 0;
        }

        /// <summary>
        /// Inverse of MousePoint2DimmingValue, without rounding. Example: grid (50, 255) on a 510
        /// by 255 px series with both maxima 255 gives pixel (100, 0), the top of the series.
        /// </summary>
        private void DimmingValue2MousePoint(int dx, int dy, out double x, out double y)
        {
            var xCount = Math.Abs(XMax);
            var yCount = Math.Abs(YMax);
            var width = ThisSeries.ActualWidth;
            var height = ThisSeries.ActualHeight;
            x = width*dx/(double) xCount;
            y = height - height*dy/(double) yCount; //origin in top-left
        }

        private void MovePoint(object sender, MouseEventArgs e)
        {
            // While Shift is held, hover tracking and dragging are skipped, leaving the popup as
            // it is for Shift-click adding.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) return;
            /*** 1. get Mouse canvas point2D
             * 2. if not mouse pressed , search the nearest point within the stick radius and
             *        auto stick mouse on it
             * 3. if mouse pressed , move only the selected point
             ***/
            int currentX, currentY;
            MousePoint2DimmingValue(out currentX, out currentY);

            if (e.LeftButton != MouseButtonState.Pressed) //mouse not pressed ,search the nearest point
            {
                double tmpStickRadius;
                IDimmingPoint closestPoint;
                SearchNearPoint(false, MouseMoveStickRadius, currentX, currentY, out closestPoint, out tmpStickRadius);
                // True only when this move found a point nearer than the previous move did.
                // Approaching from 4 to 3 units triggers it on each step, while staying at the
                // same distance does not. Nothing in range yields double.MaxValue, which is never
                // smaller.
                var isCurrentEnterClosest = tmpStickRadius < _currentMinRadius;
                _currentMinRadius = tmpStickRadius;
                //show select box
                if (closestPoint != null)
                {
                    if (isCurrentEnterClosest) //show when a little radius entered
                    {
                        if (AutoStickMouseWhileMove) //also auto stick the mouse if allow
                            MoveCursorTo(closestPoint.X, closestPoint.Y);
                        ShowPopUp(closestPoint.X, closestPoint.Y);
                    }
                }
                // Closes the popup once the pointer is no longer getting closer and is 5 or more
                // units away. Nothing within MouseMoveStickRadius gives double.MaxValue, so
                // leaving the radius closes it.
                if (!isCurrentEnterClosest && tmpStickRadius >= 5)
                    PopUpWindow.IsOpen = false;
                return;
            }

            // Dragging rewrites the selected point's coordinates directly. With
            // MonotonousUpDimmingPoint, the setters clamp them between its neighbours or ignore
            // them for end points, and the popup shows the values read back afterwards.
            if (SelectedDimmingPoint == null)
                return;
            //reset point value
            SelectedDimmingPoint.X = currentX;
            SelectedDimmingPoint.Y = currentY;
            ShowPopUp(SelectedDimmingPoint.X, SelectedDimmingPoint.Y);
        }

        private void ReleasePoint(object sender, MouseButtonEventArgs e)
        {
        }

        private void MoveCursorTo(int x, int y)
        {
            double desireX, desireY;
            DimmingValue2MousePoint(x, y, out desireX, out desireY);
            // PointToScreen gives physical screen pixels, the unit Cursor.Position uses. It throws
            // if the chart is not shown in a window.
            var point = ThisSeries.PointToScreen(new Point(desireX, desireY));
            System.Windows.Forms.Cursor.Position = new System.Drawing.Point(Convert.ToInt32(point.X),
                Convert.ToInt32(point.Y));
        }

        /// <summary>
        /// Makes a single pass in collection order, where each point whose X equals the current x
        /// bumps x by one. A run of taken X values is therefore skipped only when the points come
        /// in ascending X. Example: points at X 0, 10, 11, 255 and x 10 give 11, then 12.
        /// </summary>
        private int GetOffSetX(int x)
        {
            foreach (IDimmingPoint dimmingPoint in DimmingPointsSource)
            {
                if (dimmingPoint.X >= x && dimmingPoint.X == x)
                    x++;
            }
            return x;
        }

        /// <summary>
        /// Picks the point with the smallest Euclidean grid distance within sRadius, and ties keep
        /// the earlier point. It outputs null and double.MaxValue when the source is null or
        /// nothing is in range. ignoreFirstPoint skips index 0, which in a sorted collection is the
        /// lowest X. Example: for click (10, 10) and points (0, 0), (12, 10), (10, 13) with the
        /// first skipped, the distances are 2 and 3, so the result is (12, 10) with radius 2.
        /// </summary>
        private void SearchNearPoint(bool ignoreFirstPoint, double sRadius, int currentX, int currentY,
            out IDimmingPoint closest, out double minRadius)
        {
            closest = null;
            minRadius = double.MaxValue;
            var index = -1;
            if (DimmingPointsSource == null) return; //can't find


            foreach (IDimmingPoint dimmingPoint in DimmingPointsSource)
            {
                index++;
                if (ignoreFirstPoint && index == 0) continue;
                var radius = Math.Sqrt(Math.Pow(dimmingPoint.X - currentX, 2) +
                                       Math.Pow(dimmingPoint.Y - currentY, 2)); //distance
                if (radius > sRadius) continue;
                if (closest == null || minRadius > radius)
                {
                    minRadius = radius;
                    closest = dimmingPoint;
                }
            }
        }

        /// <summary>
        /// Places the popup 12 px right of and 20 px above the point, and flips it left when it
        /// would pass the series' right edge. When it would pass the top, it moves 20 px below and
        /// also goes left; a negative left position falls back to the right side. Example: for
        /// pixel (500, 10) on a 510 px series with a 40 px block, 512 + 40 overflows, so X becomes
        /// 500 - 40 - 12 = 448, and Y -10 becomes 30.
        /// </summary>
        private void ShowPopUp(int currentX, int currentY)
        {
            double x, y;
            DimmingValue2MousePoint(currentX, currentY, out x, out y);
            var longinOffSetY = -20;
            var longinOffSetX = 12;
            var longinX = x + longinOffSetX;
            var longinY = y + longinOffSetY;
            //reset opacity to show new
            PopUpWindow.Opacity = 0;
            PopUpWindow.IsOpen = true;

            var middleX = x - PopUpBlock.ActualWidth - Math.Abs(longinOffSetX);
            if (longinX + PopUpBlock.ActualWidth >= ThisSeries.ActualWidth)
                longinX = middleX;
            if (longinY <= 0)
            {
                longinY = y - longinOffSetY;
                if (longinX > 0)
                    longinX = middleX;
            }
            if (longinX < 0)
                longinX = x + longinOffSetX;

            PopUpWindow.HorizontalOffset = longinX;
            PopUpWindow.VerticalOffset = longinY;
            PopUpWindow.IsOpen = true;
            PopUpWindow.Opacity = 1;
            PopUpBlock.Text = currentX + ":" + currentY;
        }

        /// <summary>
        /// Hides the popup when the pointer leaves it.
        /// </summary>
        private void PopUpWindow_OnMouseLeave(object sender, MouseEventArgs e)
        {
            PopUpWindow.IsOpen = false;
        }

        private void RemovePoint(object sender, MouseButtonEventArgs e)
        {
            // Removes the current selection only when deletion is allowed and Shift is held.
            if (!AllowDeletePoint || (Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                return; //not allowed to move
            RemoveSelectedPoint();
        }
    }
}
