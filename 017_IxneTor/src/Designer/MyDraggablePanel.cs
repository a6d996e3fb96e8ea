using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxneTor
{
    /// <summary>
    /// A grid that the user drags across the design canvas with the left mouse button. The move
    /// sets Canvas.Left and Canvas.Top, which is where the designer reads an item's place from.
    /// </summary>
    public class MyDraggablePanel : Grid
    {
        private bool _isDragging;
        private Point _startPoint;
        private double _startLeft;
        private double _startTop;

        public MyDraggablePanel()
        {
            // A transparent background lets the whole panel, not just its content, take the mouse.
            this.Background = System.Windows.Media.Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            UIElement canvas = this.Parent as Canvas;
            if (canvas == null)
                return;
            _isDragging = true;
            _startPoint = e.GetPosition(canvas);
            _startLeft = double.IsNaN(Canvas.GetLeft(this)) ? 0 : Canvas.GetLeft(this);
            _startTop = double.IsNaN(Canvas.GetTop(this)) ? 0 : Canvas.GetTop(this);
            this.CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Canvas canvas = this.Parent as Canvas;
            if (!_isDragging || canvas == null)
                return;
            Point current = e.GetPosition(canvas);
            Canvas.SetLeft(this, _startLeft + current.X - _startPoint.X);
            Canvas.SetTop(this, _startTop + current.Y - _startPoint.Y);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (_isDragging)
            {
                _isDragging = false;
                this.ReleaseMouseCapture();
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
