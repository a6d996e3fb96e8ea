/*
 * Quantity column for the newer report grid. It right-aligns the displayed text with a small
 * padding and marks the column with the type "Qty". It also right-aligns the editing text box so
 * that edited values line up with displayed ones.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridQtyColumnNew : ReportDataGridTextColumnNew
    {
        public ReportDataGridQtyColumnNew()
        {   
            Setter appStyleSetter = new Setter();
            appStyleSetter.Property = TextBlock.TextAlignmentProperty;
            appStyleSetter.Value = TextAlignment.Right;

            Setter strStyleSetter = new Setter();
            strStyleSetter.Property = TextBlock.PaddingProperty;
            strStyleSetter.Value = new Thickness(0, 2, 1, 0);

            Style strStyle = new Style(typeof(TextBlock));
            strStyle.Setters.Add(appStyleSetter);
            strStyle.Setters.Add(strStyleSetter);
            ElementStyle = strStyle;

            

            ColumnType = "Qty";

        }

        /// <summary>
        /// Called each time a cell enters edit mode; it adjusts the element the base builds instead
        /// of creating a new one.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // The cast requires the base to build a TextBox; any other element would throw.
            TextBox editTb = (TextBox)base.GenerateEditingElement(cell, dataItem);
            editTb.TextAlignment = TextAlignment.Right;
            // Left padding of 2 here against 0 in the display style.
            editTb.Padding = new Thickness(2, 2, 1, 0);

            return editTb;
        }
    }
}
