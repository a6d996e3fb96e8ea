/*
 * Int column for the newer report grid: right-aligns the displayed text with a small top and right
 * padding, and marks the column with the type "Int".
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridIntColumnNew : ReportDataGridTextColumnNew
    {
        public ReportDataGridIntColumnNew()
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

           

            // ColumnType is the base class's marker string; this column sets it to "Int".
            ColumnType = "Int";
            
        }
    }
}
