/*
 * Footer row header label that shows the fixed word "Sum" in bold white centered text, shifted 10
 * units to the right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridFooterRowHeaderLabel : TextBlock
    {
        public ReportDataGridFooterRowHeaderLabel()
        {
            Text = "Sum";
            Foreground = Brushes.White;
            TextAlignment = TextAlignment.Center;
            FontSize = 14;
            FontWeight = FontWeights.Bold;
            Margin = new Thickness(10, 0, 0, 0);


           


        }

        
    }
}
