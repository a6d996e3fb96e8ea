using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IxneTor
{
    /// <summary>
    /// A grid that the user drags across the design canvas with the left mouse button. Labels and
    /// group boxes (DraggableLabel) are placed by their MyControlProperties, so the drag moves
    /// their Left and Top (in characters, 7.2 pixels each, in DraftPrint mode); images and bodies
    /// are placed on the canvas, so the drag moves their Canvas.Left and Canvas.Top.
    /// </summary>
    public class MyDraggablePanel : Grid
    {
        private Canvas _canvas;
        private Point _lastPoint;

        public MyDraggablePanel()
        {
            // A transparent background lets the whole panel, not just its content, take the mouse.
            this.Background = System.Windows.Media.Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.ClickCount > 1)
                return;
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is Canvas))
                parent = VisualTreeHelper.GetParent(parent);
            _canvas = parent as Canvas;
            if (_canvas == null)
                return;
            _lastPoint = e.GetPosition(_canvas);
            this.CaptureMouse();
            // The innermost panel takes the drag, not the group box around it.
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_canvas == null || !this.IsMouseCaptured)
                return;
            Point current = e.GetPosition(_canvas);
            MoveBy(current.X - _lastPoint.X, current.Y - _lastPoint.Y);
            _lastPoint = current;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.IsMouseCaptured)
                this.ReleaseMouseCapture();
            _canvas = null;
        }

        private void MoveBy(double dx, double dy)
        {
            MyControlProperties properties = this is DraggableLabel ? this.DataContext as MyControlProperties : null;
            if (properties != null)
            {
                properties.Left += properties.PrintMode == "DraftPrint" ? dx / 7.2 : dx;
                properties.Top += dy;
            }
            else
            {
                double left = Canvas.GetLeft(this), top = Canvas.GetTop(this);
                Canvas.SetLeft(this, (double.IsNaN(left) ? 0 : left) + dx);
                Canvas.SetTop(this, (double.IsNaN(top) ? 0 : top) + dy);
            }
        }
    }

    /// <summary>
    /// Raised by a draggable label, field or group box when its "Delete" menu item is chosen.
    /// </summary>
    public delegate void DeleteLabelContextMenuHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// Raised by a PrintableImage when its "Delete" menu item is chosen.
    /// </summary>
    public delegate void DeleteImageContextMenuHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// The group box drawn around the labels of a GroupBoxPanel.
    /// </summary>
    public class PrintableGroupBox : GroupBox
    {
    }
}
