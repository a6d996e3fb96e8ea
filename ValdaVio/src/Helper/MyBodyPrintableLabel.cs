using System.Windows;
using System.Xml.Linq;

namespace ValdaVio.Helper
{
    /// <summary>
    /// A cell of a printed body's column header: the column's caption (or an empty cell) with the
    /// given border lines (left, top, right, bottom), as high as the header row.
    /// </summary>
    public class MyBodyPrintableLabel : MyPrintableLabel
    {
        public MyBodyPrintableLabel(double left, double top, double right, double bottom)
            : base(left, top, right, bottom)
        {
        }

        public MyBodyPrintableLabel(XElement xele, string contentAttribute, double left, double top, double right, double bottom, double height)
            : base(xele, contentAttribute)
        {
            this.BorderThickness = new Thickness(left, top, right, bottom);
            this.ClearValue(System.Windows.Controls.Canvas.LeftProperty);
            this.ClearValue(System.Windows.Controls.Canvas.TopProperty);
            this.ClearValue(FrameworkElement.WidthProperty);
            if (height > 0)
                this.Height = height;
        }
    }
}
