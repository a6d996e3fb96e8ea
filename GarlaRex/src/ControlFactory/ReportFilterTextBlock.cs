/*
 * Text block for filter labels, 20 units high, with a small padding and aligned to the top left.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportFilterTextBlock : TextBlock
    {
        public ReportFilterTextBlock()
        {
            Padding = new Thickness(4, 2, 0, 1);
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Height = 20;
        }
    }
}
