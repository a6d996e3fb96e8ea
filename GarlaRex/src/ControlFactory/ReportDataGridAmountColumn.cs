/*
 * Report grid amount column that keeps the base text column setup and replaces the cell style with
 * one that right-aligns each cell and its content and sets the content string format "0.00".
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridAmountColumn : ReportDataGridTextColumn
    {
        public ReportDataGridAmountColumn()
        {
            // The first setter right-aligns the cell inside its column; the second right-aligns
            // the content inside the cell.
            Setter appStyleSetter = new Setter();
            appStyleSetter.Property = FrameworkElement.HorizontalAlignmentProperty;
            appStyleSetter.Value = HorizontalAlignment.Right;

            Setter appStyleSetter1 = new Setter();
            appStyleSetter1.Property = System.Windows.Controls.Control.HorizontalContentAlignmentProperty;
            appStyleSetter1.Value = HorizontalAlignment.Right;

            Setter appStyleSetter2 = new Setter();
            appStyleSetter2.Property = ContentControl.ContentStringFormatProperty;
            // "0.00" fixes two decimal places, so a content of 5 would read "5.00".
            appStyleSetter2.Value = "0.00";

            Style strStyle = new Style(typeof(DataGridCell));
            strStyle.Setters.Add(appStyleSetter);
            strStyle.Setters.Add(appStyleSetter1);
            strStyle.Setters.Add(appStyleSetter2);
            // Assigning CellStyle replaces any cell style set before, including one from the base
            // class.
            CellStyle = strStyle;
        }
    }
}
