/*
 * A non-focusable, left-aligned scroll viewer that scrolls only sideways; with vertical scrolling
 * disabled, content is laid out within the viewer's height.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomSVForReports : ScrollViewer
    {
        public CustomSVForReports()
        {
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.Focusable = false;
      
        }
    }
}
