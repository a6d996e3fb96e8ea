/*
 * Builds a fixed 30 by 24, left-aligned, non-focusable stack panel with a 10-unit bottom margin.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class ReportStackPanel : StackPanel
    {
        public ReportStackPanel()
        {
            this.Width = 30;
            this.Height = 24;
            this.Focusable = false;
            this.Margin = new Thickness(0, 0, 0, 10);
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        }
    }
}
