/*
 * Row header label for report grids that shows a bound row number as centered white text. It adds
 * a Content dependency property so that views can bind to it as they would to a Label.
 * Right-clicking makes the label focusable and moves focus to it.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridRowHeaderLabel : TextBlock
    {
        public ReportDataGridRowHeaderLabel()
        {
            // 45 matches the RowHeaderWidth used by the footer grid.
            Width = 45;
            Foreground = Brushes.White;
            TextAlignment = TextAlignment.Center;
            FontSize = 12;

            MouseRightButtonUp += new MouseButtonEventHandler(ReportDataGridRowHeaderLabel_MouseRightButtonUp);
        }

        /// <summary>
        /// Focusable is switched on only here, so the label takes focus only after a right-click.
        /// </summary>
        void ReportDataGridRowHeaderLabel_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((TextBlock)sender).Focusable = true;
            ((TextBlock)sender).Focus();
        }

        // The views bind the row number to Content, as on a Label; it shows as the text.
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ReportDataGridRowHeaderLabel),
            new PropertyMetadata(null, (d, e) => ((TextBlock)d).Text = e.NewValue == null ? string.Empty : e.NewValue.ToString()));
        /// <summary>
        /// The setter goes through SetValue, so the property callback runs and updates Text.
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
    }
}
